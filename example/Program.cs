/*
 * Runs the ad plugin once against the stub bridge: the player's current activity is set first
 * because init reads it back, then the calls follow in a game's order, and the JavaVM results are
 * printed last.
 */
using System;
using UnityEngine;

// The start: does the Unity player's part, then makes a game's calls.
// Arguments: APPID GAMEOBJECT INTERSTITIAL_UNIT AD360_UNIT
public class Program {

	public static void Main(string[] args){
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		player.SetStatic("currentActivity", new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity"));

		// Set before init so that init also builds and loads the MoPub banner.
		MopubAirpush.bannerad = true;
		MopubAirpush.init(int.Parse(args[0]), args[1]);
		MopubAirpush.loadinterstitial(args[2]);
		MopubAirpush.loadinstertitial();
		MopubAirpush.create360ad(args[3]);
		MopubAirpush.showbanner();
		for (int i = 0; i < 3; i++) {
			MopubAirpush.rateus();
		}
		MopubAirpush.remove360ad();

		Console.WriteLine("AttachCurrentThread: " + JavaVM.AttachCurrentThread());
		Console.WriteLine("GetEnv: " + JavaVM.GetEnv(0x10006));
		Console.WriteLine("DetachCurrentThread: " + JavaVM.DetachCurrentThread());
		Console.WriteLine("DestroyJavaVM: " + JavaVM.DestroyJavaVM());
	}
}
