/*
 * Drives Android ad views and a rating prompt from Unity through AndroidJavaObject calls, keeping
 * every Java object in static fields shared by all methods. init must run first: it configures
 * Airpush, caches the current activity, creates the listener bound to a Unity GameObject name,
 * reports an app open, and may build a second banner. Later methods post their Java work to the
 * activity's UI thread through runOnUiThread. rateus alternates the rating prompt with Heyzap
 * video ads.
 */
using Heyzap;
using UnityEngine;


public class MopubAirpush {

	public static AndroidJavaObject instertitial = null;
	public static AndroidJavaObject banner = null;
	public static AndroidJavaObject banner2 = null;
	public static AndroidJavaObject activity = null;
	public static AndroidJavaObject rate = null;
	public static AndroidJavaObject mopublistener = null;
	public static AndroidJavaObject relativetop = null;
	/// <summary>
	/// Set only at the end of init, and checked by init, remove360ad and loadinterstitial.
	/// </summary>
	public static bool isInitialized = false;
	/// <summary>
	/// Counts rateus calls and decides when the prompt and the video ad appear.
	/// </summary>
	public static int rates = 0;

    /// <summary>
    /// Read when the UI-thread runnable runs, not when init is called.
    /// </summary>
    public static bool bannerad = false;

	public static void init(int id,string gameobjectname){
	
		if (isInitialized) {
			return;
		}


        setAirpush(id);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass nc=new AndroidJavaClass("com.mopub.mobileads.mybannerad");
		nc.SetStatic<AndroidJavaObject> ("act", activity);
		mopublistener = new AndroidJavaObject ("com.unity.ad.MopubListener");
		mopublistener.CallStatic ("setGameObject", gameobjectname);

		AndroidJavaObject conversionTracker = new AndroidJavaObject("com.mopub.mobileads.MoPubConversionTracker");
		conversionTracker.Call ("reportAppOpen", activity);

        // banner2 is only created if bannerad is true at the moment this runnable executes.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate { if(bannerad){
            banner2 = new AndroidJavaObject("com.mopub.mobileads.MoPubView", new object[] { activity });

            banner2.Call("setAdUnitId", "YOUR_MOPUB_BANNER_AD_UNIT_ID");
            banner2.Call("setBannerAdListener", mopublistener);
            mopublistener.CallStatic("bannerekle", activity,banner2);
            banner2.Call("loadAd");
            }
          }));

        Debug.LogError ("bitti");

		isInitialized = true;

	}

	public static void rateus(){
		// Uses the count before incrementing, so calls 1, 4 and 7 show the prompt.
		if (rates % 3 == 0) {

			// rateus can run without init, so it fetches the activity itself.
			if (activity == null) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				activity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			}
			if (rate == null) {
				rate = new AndroidJavaObject ("com.unity.ad.rateus", new object[] { activity });
			}

			activity.Call ("runOnUiThread", new AndroidJavaRunnable (delegate {

				rate.Call ("startrate");
			}));


		}

		rates++;


		// Uses the count after incrementing, so calls 3, 6 and 9 show a video if one is ready.
		if(rates % 3 == 0 && HZVideoAd.isAvailable("default")){
			HZVideoAd.show ("default");
		}
		// Fetches on every call, so a video can be ready by the next third call.
		HZVideoAd.fetch ("default");
	}

	public static void create360ad(string id){
		// Keeps a single 360 banner, and later ids are ignored.
		if (banner != null) {
			return;
		}
		// Needs activity set beforehand by init or rateus.
		activity.Call ("runOnUiThread", new AndroidJavaRunnable (delegate {
			// Checked again here, where banner is set, for a call made before an earlier one ran.
			if (banner != null) {
				return;
			}
			banner = new AndroidJavaObject ("com.mopub.mobileads.MoPubView", new object[]{ activity });
			banner.Call ("setAdUnitId", id);
			// Writes a Java field named is360ad on the view.
			banner.Set<bool> ("is360ad", true);
			banner.Call ("setBannerAdListener", mopublistener);
			banner.Call("setAutorefreshEnabled",true);
			banner.Call ("loadAd");
		}));
	}

	static void setAirpush(int id){
		AndroidJavaObject config = new AndroidJavaObject ("com.pjkqywd.fvzygjg128243.AdConfig");
		config.CallStatic ("setAppId", id);
		config.CallStatic ("setApiKey","YOUR_AIRPUSH_API_KEY");
		config.CallStatic ("setTestMode", false);
	}

	/// <summary>
	/// Reloads the existing interstitial, so loadinterstitial must have run first.
	/// </summary>
	public static void loadinstertitial(){
		activity.Call ("runOnUiThread", new AndroidJavaRunnable (delegate {
			instertitial.Call ("load");
		}));
	}

    public static void showbanner()
    {
        activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
        {
            if (banner != null)
            {
                banner.Call("loadAd");
			}
            if (banner2 != null)
            {
                banner2.Call("loadAd");
            }
        }));
    }

	/// <summary>
	/// Does not clear banner, so create360ad still returns early afterward.
	/// </summary>
	public static void remove360ad(){

		if (!isInitialized) {
			return;
		}
	
		AndroidJavaClass ad=new AndroidJavaClass ("com.pjkqywd.fvzygjg128243.AirpushMopub360Banner");
		ad.CallStatic ("remove360BannerAd", activity);

		AndroidJavaClass cd=new AndroidJavaClass ("com.mopub.mobileads.mybannerad");
		cd.CallStatic ("removebanner", activity);

	}

    /// <summary>
    /// Builds a new interstitial on each call and replaces the previous one.
    /// </summary>
    public static void loadinterstitial(string id){
		if (!isInitialized) {
			return;
		}
		activity.Call ("runOnUiThread", new AndroidJavaRunnable (delegate {
			instertitial = new AndroidJavaObject ("com.mopub.mobileads.MoPubInterstitial", new object[]{ activity, id});
			instertitial.Call ("setInterstitialAdListener", mopublistener);
			instertitial.Call ("load");
		}));
	}


   
  
}
