// Stand-in for Unity's Android bridge and all that it reaches on the Java side (the Unity player,
// the MoPub and Airpush SDKs, the plugin's Java classes), none of which runs here: each Java call
// is written to standard output as one line, and statics set on a class are kept to be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject {

		protected string className;

		protected AndroidJavaObject(){
		}

		public AndroidJavaObject(string className, params object[] args){
			this.className = className;
			Console.WriteLine("new " + className + "(" + Join(args) + ")");
		}

		// A runnable handed on runs at once, as the activity's runOnUiThread runs it.
		public void Call(string methodName, params object[] args){
			CallStatic(methodName, args);
			foreach (object arg in args) {
				AndroidJavaRunnable runnable = arg as AndroidJavaRunnable;
				if (runnable != null) {
					runnable();
				}
			}
		}

		public void CallStatic(string methodName, params object[] args){
			Console.WriteLine(className + "." + methodName + "(" + Join(args) + ")");
		}

		public void Set<T>(string fieldName, T value){
			Console.WriteLine(className + "." + fieldName + " = " + Show(value));
		}

		static string Join(object[] args){
			return string.Join(", ", Array.ConvertAll<object, string>(args, Show));
		}

		static string Show(object value){
			AndroidJavaObject javaObject = value as AndroidJavaObject;
			return javaObject != null ? javaObject.className : Convert.ToString(value);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {

		static Dictionary<string, object> statics = new Dictionary<string, object>();

		public AndroidJavaClass(string className){
			this.className = className;
		}

		public T GetStatic<T>(string fieldName){
			object value;
			return statics.TryGetValue(className + "." + fieldName, out value) ? (T)value : default(T);
		}

		public void SetStatic<T>(string fieldName, T value){
			Set(fieldName, value);
			statics[className + "." + fieldName] = value;
		}
	}

	public class Debug {

		public static void LogError(object message){
			Console.Error.WriteLine(message);
		}
	}
}
