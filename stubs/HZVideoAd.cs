// Stand-in for the Heyzap video ad service, which can't be reached here: a fetched video is kept
// per tag until it is shown.
using System;
using System.Collections.Generic;

namespace Heyzap {

	public class HZVideoAd {

		static List<string> loaded = new List<string>();

		public static void fetch(string tag){
			if (!loaded.Contains(tag)) {
				loaded.Add(tag);
			}
		}

		public static bool isAvailable(string tag){
			return loaded.Contains(tag);
		}

		public static void show(string tag){
			Console.WriteLine("HZVideoAd.show(" + tag + ")");
			loaded.Remove(tag);
		}
	}
}
