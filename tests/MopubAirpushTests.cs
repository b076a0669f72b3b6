/*
 * Checks the MopubAirpush plugin by matching the lines its Java calls print through the stub
 * bridge. Before each test the constructor resets the plugin's public statics and sets the current
 * activity. Tests run their calls inside Capture, so setup calls made outside it, such as init,
 * leave no trace in the asserted text.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// One class: its tests run one at a time over the shared statics and output.
public class MopubAirpushTests {

	public MopubAirpushTests(){
		// Sets each public field to its type's default, so flags like isInitialized and bannerad
		// left by an earlier test don't carry over.
		foreach (FieldInfo field in typeof(MopubAirpush).GetFields()) {
			field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		}
		// The stub keeps statics across instances, and the plugin reads this activity back and
		// prints it as Activity.
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").SetStatic("currentActivity", new AndroidJavaObject("Activity"));
	}

	static string Capture(Action calls){
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Only output written between these two swaps is returned, so each block's Java calls are
		// asserted on alone.
		Console.SetOut(output);
		calls();
		Console.SetOut(console);
		return output.ToString();
	}

	[Fact]
	public void InitSetsUpOnceAndBuildsTheBannerOnlyWhenAsked(){
		string output = Capture(delegate { MopubAirpush.init(4711, "AdManager"); });
		Assert.Contains("AdConfig.setAppId(4711)", output);
		Assert.Contains("setGameObject(AdManager)", output);
		Assert.Contains("mybannerad.act = Activity", output);
		Assert.Contains("reportAppOpen(Activity)", output);
		Assert.DoesNotContain("MoPubView", output);

		MopubAirpush.bannerad = true;
		// With the flag already set, a second init prints nothing, even though bannerad is now
		// true.
		Assert.Equal("", Capture(delegate { MopubAirpush.init(4711, "AdManager"); }));

		MopubAirpush.isInitialized = false;
		output = Capture(delegate { MopubAirpush.init(4711, "AdManager"); });
		Assert.Contains("bannerekle(Activity, com.mopub.mobileads.MoPubView)", output);
		Assert.EndsWith("MoPubView.loadAd()\n", output);
	}

	[Fact]
	public void RateusPromptsOnCalls1And4And7AndShowsAVideoOn3And6(){
		string seen = "";
		// Seven calls cover two full cycles: a prompt on calls 1, 4 and 7, a video on 3 and 6, and
		// nothing on 2 and 5.
		for (int call = 1; call <= 7; call++) {
			string output = Capture(MopubAirpush.rateus);
			if (output.Contains("startrate()")) {
				seen += " prompt" + call;
			}
			if (output.Contains("HZVideoAd.show(default)")) {
				seen += " video" + call;
			}
		}
		Assert.Equal(" prompt1 video3 prompt4 video6 prompt7", seen);
	}

	[Fact]
	public void Create360adKeepsOneBanner(){
		MopubAirpush.init(4711, "AdManager");
		string output = Capture(delegate {
			MopubAirpush.create360ad("pano-y");
			MopubAirpush.create360ad("pano-z");
		});
		Assert.Contains("setAdUnitId(pano-y)", output);
		Assert.Contains("is360ad = True", output);
		Assert.Contains("setAutorefreshEnabled(True)", output);
		// The second id never reaches Java, so only the first 360 banner exists.
		Assert.DoesNotContain("pano-z", output);
	}

	[Fact]
	public void InterstitialAndRemovalWaitForInit(){
		Assert.Equal("", Capture(delegate {
			MopubAirpush.loadinterstitial("inter-x");
			MopubAirpush.remove360ad();
		}));

		MopubAirpush.init(4711, "AdManager");
		string output = Capture(delegate { MopubAirpush.loadinterstitial("inter-x"); });
		Assert.Contains("MoPubInterstitial(Activity, inter-x)", output);
		Assert.EndsWith("MoPubInterstitial.load()\n", output);
		Assert.EndsWith("MoPubInterstitial.load()\n", Capture(MopubAirpush.loadinstertitial));

		output = Capture(MopubAirpush.remove360ad);
		Assert.Contains("remove360BannerAd(Activity)", output);
		Assert.Contains("mybannerad.removebanner(Activity)", output);
	}

	[Fact]
	public void ShowbannerLoadsBothBannersAgain(){
		MopubAirpush.bannerad = true;
		MopubAirpush.init(4711, "AdManager");
		MopubAirpush.create360ad("pano-y");
		string load = "com.mopub.mobileads.MoPubView.loadAd()\n";
		// Both banners print as MoPubView, so the last two lines are one loadAd for each.
		Assert.EndsWith("\n" + load + load, Capture(MopubAirpush.showbanner));
	}

	// The VM can't be made again once destroyed, so this one test takes the whole sequence.
	[Fact]
	public void JavaVMAttachesDetachesAndIsDestroyed(){
		int[] status = new int[9];
		// A new thread starts detached, so GetEnv reads -2 before the attach and again after the
		// detach, while 0x7fff gives -3 even when attached.
		Thread thread = new Thread(delegate () {
			status[0] = JavaVM.GetEnv(0x10006);
			status[1] = JavaVM.AttachCurrentThread();
			status[2] = JavaVM.GetEnv(0x10006);
			status[3] = JavaVM.GetEnv(0x7fff);
			status[4] = JavaVM.DetachCurrentThread();
			status[5] = JavaVM.GetEnv(0x10006);
			status[6] = JavaVM.AttachCurrentThreadAsDaemon();
			status[7] = JavaVM.GetEnv(0x10006);
			JavaVM.DetachCurrentThread();
		});
		thread.Start();
		thread.Join();
		// Destroy runs on the main thread after the worker has detached, and GetEnv afterwards
		// gives -1.
		status[8] = JavaVM.DestroyJavaVM();
		Assert.Equal(new int[] { -2, 0, 0, -3, 0, -2, 0, 0, 0 }, status);
		Assert.Equal(-1, JavaVM.GetEnv(0x10006));
	}
}
