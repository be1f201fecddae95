/*
 * Bridges the Unity game and the native platform layer in both directions. Outgoing calls take the
 * current Android activity from UnityPlayer and invoke a Java method by its string name, and the
 * iOS entry points are declared as "__Internal" externs. Public methods taking a string argument
 * serve as callbacks that update game state. PlayerPrefs holds the session count, play time,
 * install time and once-only event flags. The interstitial flow shares state across calls:
 * ShowInterstitial stores lastInterstitialLocation, which InterstitialOpened, InterstitialNoFill
 * and CloseNativeAdInUnity read later, while timesCalled and lastInterstitialTime throttle how
 * often an ad is requested.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

//Kontrolér komunikacije sa tačkama kao što je android api i ios
public class CommunicationController : MonoBehaviour {
	
	/// <summary>
	/// Shown by MoreApps, RateApp, Buy_Consumable_InApp and OtherGames in place of the native call
	/// whenever the device reports no network reachability at all.
	/// </summary>
	public GameObject noConnectionScreen;

	//single ton pattern
	public static CommunicationController communicationController;

	//kontrolér komunikacije je mononbehaviour klase staic singelton pattern
	public CommunicationController(){
		// Every construction overwrites the static field, so it refers to the most recently
		// constructed instance, and other scripts reach the bridge through it.
		communicationController = this;
	}

    /// <summary>
    /// Session start as Unix seconds (UTC). Awake sets it, and a resume resets it.
    /// OnApplicationPause subtracts it from the pause time to get the session length.
    /// </summary>
    double startTimeInGame;
    /// <summary>
    /// Unix seconds of the first launch, persisted under "install_time". ConsumableInAppBought also
    /// uses it for its "since install" flags.
    /// </summary>
    long installTime;
    /// <summary>
    /// Total play seconds across sessions, mirrored in the "time_in_game" pref. It only grows when
    /// the app is paused.
    /// </summary>
    int timeInGame;

    //Procedura za inicijalizacija stanjami kakva treba biti aplikacija pre pokretanja
    public void Awake() {
		
		//igrica traje sve vreme dok je igraci ne zavrsi ne da je ugasi zbog toga ovaj controller objekat koji sluzi za komunikaciju 
		//izmedju android api-ja i unity igrice ne bi trebao da se ugasi zato je potrebno uraditi donju operaciju
        UnityEngine.Object.DontDestroyOnLoad(gameObject); 

        // Each Awake counts one session. Because the object survives scene loads, this runs once
        // per launch for this instance. The count is sent as the first purchase parameter.
        int brojSesija = PlayerPrefs.GetInt("broj_sesija");
        brojSesija++;
        PlayerPrefs.SetInt("broj_sesija", brojSesija);

        // Seconds since 1970-01-01, taken from UTC now. The same formula appears in
        // OnApplicationPause and ConsumableInAppBought, so the values can be compared directly.
        startTimeInGame = (System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1)).TotalSeconds;
        Debug.Log("firebase_event - AWAKE Start Time In Game =" + startTimeInGame);
        // The cumulative total is reloaded here so that the next pause adds to it instead of
        // replacing it.
        timeInGame = PlayerPrefs.GetInt("time_in_game");

        installTime = PlayerPrefsX.GetLong("install_time");
        // A stored value of 0 is treated as "no install time yet". The first launch records the
        // current second, and every later launch measures from that value.
        if(installTime == 0)
        {
            installTime = (long)startTimeInGame;
            PlayerPrefsX.SetLong("install_time", installTime);
        }

        Debug.Log("firebase_event - installTime=" + installTime);
        // Whole seconds since install. Example: install at 1,000,000 and start at 1,090,000 gives
        // 90,000.
        int timeFromInstallInSec = (int)(startTimeInGame - installTime);
        

        // 604800 seconds is seven days. The pref flag makes the event fire at most once per
        // install, on the first launch after the threshold.
        if (timeFromInstallInSec > 604800 && PlayerPrefs.GetInt("next_day_login") == 0)
        {
            LogEventUsingFirebase("next_day_login");
            PlayerPrefs.SetInt("next_day_login", 1);
        }

        // 86400 seconds is 24 hours. With the example value of 90,000 this fires now, to both
        // Firebase and AppsFlyer, while the seven-day check above still waits.
        if (timeFromInstallInSec > 86400 && PlayerPrefs.GetInt("next_day_login_24h") == 0)
        {
            LogEventUsingFirebase("next_day_login_24h");
            LogEventUsingAppsflyer("next_day_login_24h");
            PlayerPrefs.SetInt("next_day_login_24h", 1);
        }

    }

    public void SetPricesAgain()
    {
        // Shared pattern for every Android wrapper here: UnityPlayer.currentActivity gives the
        // running Java activity, and Call invokes a public method with that exact name and
        // arguments on it. Renaming the Java method breaks the call at runtime, not at compile
        // time. The using blocks dispose the JNI references.
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("SetPricesAgain");
            }
        }
    }

    public void CountShopOpened(string previousScreen)
    {
        // Position of the current level in the level order. One is added below so the logged
        // parameter counts from 1.
        int id= RasporedNivoa.instance.UzmiIndexPoID(LevelController.currentLevelID);

        // Each of the four known screens logs "shop_imp_all" with the level number plus its own
        // screen event. Any other value logs nothing but is still counted below.
        switch (previousScreen)
        {
                case "level":
                    LogToFirebaseWithLevelParam("shop_imp_all", id+1);
                    LogEventUsingFirebase("shop_imp_level");
                break;
            case "no_hints":
                    LogToFirebaseWithLevelParam("shop_imp_all", id + 1);
                    LogEventUsingFirebase("shop_imp_no_hints");
                break;
            case "no_skips":
                    LogToFirebaseWithLevelParam("shop_imp_all", id + 1);
                    LogEventUsingFirebase("shop_imp_no_skips");
                break;
            case "main_screen":
                    LogToFirebaseWithLevelParam("shop_imp_all", id + 1);
                    LogEventUsingFirebase("shop_imp_main_screen");
                break;
            default:
                break;
        }

        // Counts every shop opening, whatever the screen. The total is sent later as a purchase
        // parameter in ConsumableInAppBought.
        int timesOpenedShop = PlayerPrefs.GetInt("shop_opened_times");
        timesOpenedShop++;
        PlayerPrefs.SetInt("shop_opened_times", timesOpenedShop);

    }

    void Start () {
        // Clears the static flag on start, since a static value can still hold the state from a
        // previous object.
        gameIsPaused = false;
	}
	
	// Update is called once per frame
	void Update () {
    }

    /// <summary>
    /// Static, so other scripts can read it without a reference. Focus changes and pause changes
    /// both write it, and the later event wins.
    /// </summary>
    public static bool gameIsPaused;
    /// <summary>
    /// True until the first OnApplicationPause call. That call skips the resume branch because
    /// Awake has already set up the session timer.
    /// </summary>
    bool start = true;

    void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus counts as paused, and regaining focus clears the flag.
        gameIsPaused = !hasFocus;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Mirrors the pause state, then either banks the session time (on pause) or restarts the
        // timer (on resume).
        gameIsPaused = pauseStatus;

        if (pauseStatus)
        {
            // Session length is pause time minus startTimeInGame. Example: start at 1000 and pause
            // at 1300 adds 300 to timeInGame.
            double newCurrentTime = (System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1)).TotalSeconds;
            double allTimeInGame = newCurrentTime - startTimeInGame;

            // The cast drops fractional seconds, so each pause loses less than one second of
            // tracked time.
            int ii = (int)allTimeInGame;

            timeInGame = timeInGame + ii;

            PlayerPrefs.SetInt("time_in_game", timeInGame);

            // Runs only when the balance is under 200 and no gift coins were ever collected.
            // GiftScreenOnStart sets "coinsCollected" to 1, which stops this from running
            // afterwards.
            if (PlayerPrefsX.GetLong("coins") < 200 && PlayerPrefs.GetInt("coinsCollected") == 0)
            {
                // Hands the fixed id, text and delay of 0 seconds to the native scheduler without
                // changing them.
                SqueduleNotif(1007, "aaa", 0);
            }
        
        }
        else
        {
            // On resume, a new session segment starts from now. The total is reloaded from prefs,
            // which the pause branch just wrote.
            if (!start)
            {
                startTimeInGame = (System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1)).TotalSeconds;
                timeInGame = PlayerPrefs.GetInt("time_in_game");
            }
        }

        // Cleared after every call, so only the very first callback is treated as the launch.
        start = false;
    }

    public void ShowLeaderboard()
    {
        // Delegates to the Google Play script with board index 0.
        GPlaySkripta.gPlaySkripta.ShowLeaderBoard(0);
    }




    public void GameSceneReady()
    {
        NativeAdsManager.secoundTime = true; //ovo se poziva samo u igrici, a ako je prvi put pozvano brojac se krece od 0
        // Asks for the next native ad to be loaded every time the game scene is ready. The
        // one-second Invoke calls from the interstitial callbacks reach this method by name, so
        // renaming it breaks those calls.
        NativeAdsManager.nativeAdsManager.LoadNextNative();
        BackQuitGame.enabledDialog = true;
        // Notifies the activity last, after the Unity-side flags are set.
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("GameSceneReady");
            }
        }
    }


    public void GiftScreenOnStart(string arg)
    {
        // Both flags are reset first so that values from an earlier call do not carry over.
        coinsGift = false;
        hintsGift = false;

        Debug.Log("<><><><><><><><><><>GIFT_SCREEN_LOG - IGRICA POCINJE SA GIFT SCREENOM " + arg);

        // The leading character picks the hint reward: "1" gives 3, "2" gives 4 and "3" gives 5.
        // Example: "2_coins" gives 4 hints and, through the suffix check below, 200 coins.
        if (arg.StartsWith("1"))
        {
            PlayerPrefsController.instance.AddHints(3);

            // Tells the native side to store churnNotif as 0 once the gift screen is disabled.
            // Each call adds another listener, and none are removed here.
            giftScreenOnStart.onDisable.AddListener(delegate { SaveIntPrefAS("churnNotif", 0); });

            numOfHintsText.text = "3";

            hintsGift = true;
        }
        else if (arg.StartsWith("2"))
        {
            PlayerPrefsController.instance.AddHints(4);

            giftScreenOnStart.onDisable.AddListener(delegate { SaveIntPrefAS("churnNotif", 0); });

            numOfHintsText.text = "4";

            hintsGift = true;
        }
        else if (arg.StartsWith("3"))
        {
            PlayerPrefsController.instance.AddHints(5);

            giftScreenOnStart.onDisable.AddListener(delegate { SaveIntPrefAS("churnNotif", 0); });

            numOfHintsText.text = "5";

            hintsGift = true;
        }
        else
        {
            hintsGift = false;
        }

        // The "_coins" suffix is checked separately from the prefix, so an argument can grant
        // coins, hints, both or neither.
        if (arg.EndsWith("_coins"))
        {
            // The flag is also read by OnApplicationPause, where it stops the low-balance
            // notification.
            PlayerPrefs.SetInt("coinsCollected", 1); //oznacava da je dobio coins
            coinsGift = true;
            PlayerPrefsController.instance.CoinsPlus(200);

            giftScreenOnStart.onDisable.AddListener(delegate { SaveIntPrefAS("giftCoins", 0); });
        }
        else
            coinsGift = false;

        
        // Raised on every call, even when neither reward matched.
        onChurnNoifEnter.Invoke();
    }

    public void SaveIntPrefAS(string key, int value)
    {

        // Stores the value through the activity's SaveInt method, not in PlayerPrefs, so the
        // native side keeps it.
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("SaveInt", key, value);
            }
        }
    }

    public void MoreApps()
    {
        Debug.Log("Go to more apps from communication");

        // Only a full lack of network is detected. A connection that exists but is not working
        // still goes to the native call.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);

            Debug.Log("NO_CONNECTION MoreApps");
        }
        else
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("MoreApps");
                }
            }
            // The click is logged only after the native call has returned without throwing.
            LogEventUsingFirebase("btn_more_games");
        }
    }

    public void PrivacyPolicy()
    {
        Debug.Log("PrivacyPolicy from communication");
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("PrivacyPolicy");
            }
        }
    }

    public void SqueduleNotif(int notifID, string notifText, int seconds)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The id, text and delay in seconds are passed through unchanged. The id is the
                // only value UnSqueduleNotif needs to cancel the same notification.
                activity.Call("SqueduleNotif", notifID, notifText, seconds);
            }
        }
    }

    public void UnSqueduleNotif(int notifID)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("UnSqueduleNotif",  notifID);
            }
        }
    }

    public void DefaultShare()
    {
        // Each share method sends fixed text and logs its own Firebase event after the native
        // call.
        string text = "Text for default share";
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("DefaultShare", text);
            }
        }
        LogEventUsingFirebase("shop_share_Default");
    }

    public void FacebookShare()
    {
        string text = "Text for FB share";
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("FacebookShare", text);
            }
        }
        LogEventUsingFirebase("shop_FB_share");
    }

    public void TwitterShare()
    {
        string text = "Text for Twitter share";
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("TwitterShare", text);
            }
        }
        LogEventUsingFirebase("shop_Twitter_share");
    }

    public void InstagramShare()
    {
        string text = "Text for Instagram share";
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("InstagramShare", text);
            }
        }
        LogEventUsingFirebase("shop_Instagram_share");
    }

    public void VisitCompanyPage()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // These follow and visit calls pass an empty string as their argument and each
                // logs a click event. VisitGamePage and FollowOnVkGame both log "btn_ask_us".
                activity.Call("VisitCompanyPage", string.Empty);
            }
        }
        LogEventUsingFirebase("shop_FB_company_like");
    }

    public void VisitGamePage()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("VisitGamePage", string.Empty);
            }
        }
        LogEventUsingFirebase("btn_ask_us");
    }

    public void FollowOnTwitter()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("CallFollowOnTwitter", string.Empty);
            }
        }
        LogEventUsingFirebase("shop_Twitter_follow");
    }

    public void FollowOnViber()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("CallSubscribeViber", string.Empty);
            }
        }
        LogEventUsingFirebase("shop_Viber_follow");
    }

    public void FollowOnVk()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("CallFollowVK", string.Empty);
            }
        }
        LogEventUsingFirebase("shop_VK_like");
    }

    public void FollowOnVkGame()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("CallFollowGameVK", string.Empty);
            }
        }
        LogEventUsingFirebase("btn_ask_us");
    }

    public void FollowOnLine()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("CallFollowLine", string.Empty);
            }
        }
        LogEventUsingFirebase("shop_Line_like");
    }

    public void FollowOnInstagram()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("CallFollowInstagram", string.Empty);
            }
        }
        LogEventUsingFirebase("shop_Instagram_follow");
    }

    public void FollowOnTelegram()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("CallFollowTelegram", string.Empty);
            }
        }
        LogEventUsingFirebase("shop_Telegram_like");
    }

    public void CallGoogleInvite()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("CallGoogleInvite", string.Empty);
            }
        }
    }

    public void FriendOnGoogleInvited(string s)
    {
        LogEventUsingFirebase("shop_Google_invite");
        Debug.Log("POTVRDA ZA GOOGLE SHARE");
        // The confirmation is logged, then passed to the helper that records the reward for the
        // invite.
        CheckExternalAppsHalper.instance.ConfirmGoogleFriendsInvited();
    }



    /// <summary>
    /// Last location passed to PlayVideoAds.
    /// </summary>
    string videoAdsLastLocation;
    /// <summary>
    /// Written by ShowInterstitial before any early return. The later callbacks compare it with
    /// "NEXT_LEVEL" to choose what happens next.
    /// </summary>
    string lastInterstitialLocation;
    /// <summary>
    /// Time of the last shown interstitial. Its default is DateTime.MinValue, so the elapsed-time
    /// check passes on the first request.
    /// </summary>
    DateTime lastInterstitialTime;
    /// <summary>
    /// Number of interstitial requests since the last shown ad or native ad. Shown ads reset it to
    /// 0.
    /// </summary>
    int timesCalled = 0;

    public void PlayVideoAds(string videoLocation)
    {
        // The location is recorded before the native call, so it is set even if that call throws.
        videoAdsLastLocation = videoLocation;


        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("PlayVideoAds", videoLocation);
            }
        }
    }

    public void CheckVideoAds()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("CheckVideoAds");
            }
        }
    }

    public void VideoAdsChecked(string available)
    {
        // Only the exact string "true" marks videos as ready. Any other value, including "True",
        // marks them as not ready.
        if (available.Equals("true"))
        {
            VideoController.VideoAdsAreReady = true;
        }
        else
        {
            VideoController.VideoAdsAreReady = false;
        }

    }

    public void HandleNoAdsLoaded()
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("HandleNoAdsLoaded");
            }
        }
    }

    public void VideoPlayBackStared(string arg)
    {
    }

    public void VideoPlayBackClosed(string arg)
    {
        // Only "false" reports an unfinished ad. A normal finish arrives through VideoAdFinished,
        // so other values are ignored here.
        if (arg == "false")
        {
            VideoController.videoController.VideoAdFinished(false);
        }
    }

    /// <summary>
    /// Pozva se kada se videoAds u potpunosti odgleda
    /// </summary>
    /// <param name="watched"></param>
    public void VideoAdFinished(string watched)
    {
        // Only "true" counts as a full watch. Other values do nothing.
        if (watched == "true")
        {
            VideoController.videoController.VideoAdFinished(true);
        }


    }

    public void ShowInterstitial(string interstitialLocation)
    {
        // These defaults are overwritten in both branches below.
        int interstitialOnTime = 90;
        int interstitialOnLevel = 0;

        // Players past the configured level use the regular interval and level gap. Earlier
        // players use the values set for the first levels.
        if (PlayerPrefs.GetInt("progress") > RasporedNivoa.InterstitialPosleLvl)
        {
            Debug.Log("REMOTE_CONFIG progres je veci od " + RasporedNivoa.InterstitialPosleLvl + " vreme=" + RasporedNivoa.InterstitialNaVreme + " lvl=" + RasporedNivoa.InterstitialNaNivo);
            interstitialOnTime = RasporedNivoa.InterstitialNaVreme;
            interstitialOnLevel = RasporedNivoa.InterstitialNaNivo;
        }
        else
        {
            Debug.Log("REMOTE_CONFIG progres je <= od " + RasporedNivoa.InterstitialPosleLvl + " vreme=" + RasporedNivoa.InterstitialNaVremeFirstLvls + " lvl=" + RasporedNivoa.InterstitialNaNivoFirstLvls);
            interstitialOnTime = RasporedNivoa.InterstitialNaVremeFirstLvls;
            interstitialOnLevel = RasporedNivoa.InterstitialNaNivoFirstLvls;
        }

        // Stored before every early return, so the later callbacks always see the location of the
        // latest request.
        lastInterstitialLocation = interstitialLocation;

        //ovde se proverava da li je pokazano ikada rejting tako da ako nije a uso je u start pokazuje se 
        if (interstitialLocation.Equals("START") && PlayerPrefs.GetInt("progress") > 5 && !PlayerPrefs.HasKey("rate_showed"))
        {
            // Marked before the dialog is shown, so the rating prompt appears at most once per
            // install. This return happens before the counter increment, so the rating prompt does
            // not count as a request.
            PlayerPrefs.SetInt("rate_showed", 1);
            rateYesNo.SetActive(true);
            return;
        }

        // Counts this request toward the interstitialOnLevel gap.
        timesCalled++;

        // After a hint video, one interstitial is skipped and the flag is cleared. The "false"
        // path still runs the usual continuation.
        if (VideoController.hintVideoWatched)
        {
            VideoController.hintVideoWatched = false;
            InterstitialOpened("false");
            return;
        }

        // Throttle: a request is refused if less than interstitialOnTime seconds have passed or
        // too few requests have built up. Example: with a gap of 3, the first and second requests
        // are refused and the third goes through once the time has passed. "START" requests ignore
        // both limits.
        if((DateTime.Now - lastInterstitialTime).TotalSeconds < interstitialOnTime || timesCalled < interstitialOnLevel)
        {
            if (!interstitialLocation.Equals("START"))
            {
                InterstitialOpened("false");
                return;
            }
        }

        Debug.Log("interstitial_log - pozvano  ShowInterstitial lastInterstitialLocation=" + lastInterstitialLocation);

        // Reached only when no check above returned early. The native side answers through
        // InterstitialOpened or InterstitialNoFill.
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("ShowInterstitial", interstitialLocation);
            }
        }
    }

    public void InterstitialOpened(string s)
    {
        //ovde je odradjeno da se prikaze interstitial. Dok se igrica pokrene
        if (s.StartsWith("t"))
        {
            // A shown ad restarts both throttles, so the time and count gaps are measured from
            // this ad.
            lastInterstitialTime = DateTime.Now;

            timesCalled = 0;
        }

        Debug.Log("interstitial_log - pozvano iz next levela  " + lastInterstitialLocation + " sa parametrom " + s + " lastInterstitialLocation=" + lastInterstitialLocation);

        // The interstitial controller is notified for both outcomes.
        InterstitialController.interstitialController.InterstitialOpened();

        // With "false" after a NEXT_LEVEL request, the next-level event fires at once. With
        // "true", this method triggers no continuation.
        if (lastInterstitialLocation.Equals("NEXT_LEVEL"))
        {
            if (s.StartsWith("f"))
            {
                Debug.Log("interstitial_log - uso u petlju ==NEXT_LEVEL  " + lastInterstitialLocation);
                InterstitialController.interstitialController.onNextLevelInterstitial.Invoke();
            }
           
        }
        else
        {
            // For other locations, an ad that was not shown re-runs GameSceneReady after one
            // second, using Invoke with the method name.
            if (s.StartsWith("f")) Invoke("GameSceneReady", 1.0f);
        }

    }

    public void InterstitialNoFill()
    {
        Debug.Log("interstitial_log - pozvano iz next levela  InterstitialNoFill " + lastInterstitialLocation);

        // No fill is treated like a refused ad: the controller is told first, then the flow
        // continues.
        InterstitialController.interstitialController.InterstitialNoFill();

        if (lastInterstitialLocation.Equals("NEXT_LEVEL"))
        {
            Debug.Log("interstitial_log - uso u petlju ==NEXT_LEVEL  " + lastInterstitialLocation);
            InterstitialController.interstitialController.onNextLevelInterstitial.Invoke();
            // The location is cleared after use, so a later callback does not fire the next-level
            // event again.
            lastInterstitialLocation = string.Empty;
        }
        else
        {
            // Same delayed GameSceneReady call as the "false" path of InterstitialOpened.
            Invoke("GameSceneReady", 1.0f);
        }
    }


    public void ShowNativeAdInUnity(string nativeAdType)
    {
        //glavna metoda za prikazivanje nativa pozivana iz AS, 
        //da bi se pokazao nativ potrebno je da prvo bude uceitan i da se NativeAdsManager.nativeAdsManager.ShowNativeInterstitial() pozove
        //u suprotnom se ucitava sledeci i kad se ucita ce se pokazati bez posebnog poziva
        timesCalled = 0;
        Debug.Log("native_type UNITY Poziva ShowNativeAdInUnity *** sa parametrom " + nativeAdType + " lastInterstitialLocation=" + lastInterstitialLocation);

        // Shows the ad if it is already loaded. Otherwise LoadNextNative is called, and the ad is
        // shown once loading finishes.
        if (NativeAdsManager.nativeAdsManager.IsAdLoaded())
        {
            Debug.Log("native_type UNITY 1 JESTE UCITAN OGLAS Poziva ShowNativeInterstitial *** ");
            NativeAdsManager.nativeAdsManager.ShowNativeInterstitial();
        }
        else
        {
            Debug.Log("native_type UNITY 2 NIJE UCITAN OGLAS Poziva LoadNextNative *** ");
            NativeAdsManager.nativeAdsManager.LoadNextNative();
        }
    }

    public void CloseNativeAdInUnity(string arg)
    {
        // Hides the native ad first. Then the event fires only if the last interstitial request
        // came from NEXT_LEVEL.
        NativeInterstitialAdController.nativeInterstitialAdController.ActiveNativeAd(false);
        Debug.Log("native_type UNITY - pozvano CloseNativeAdInUnity " + lastInterstitialLocation);
        if (lastInterstitialLocation.Equals("NEXT_LEVEL"))
        {
            Debug.Log("native_type UNITY - uso u petlju ==NEXT_LEVEL  " + lastInterstitialLocation);
            InterstitialController.interstitialController.onNextLevelInterstitial.Invoke();
        }
    }


    public void NativeInterstitialAdClosed(string argument)
    {
        Debug.Log("native_type UNITY - pozvano NativeInterstitialAdClosed " + argument + " iz unity ka AS");


        // The argument is only written to the log. The activity method is called with no
        // arguments.
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("NativeInterstitialClosed");
            }
        }
    }

    public void NativeInterstitialClicked()
    {
        Debug.Log("native_type UNITY - pozvano NativeInterstitialClicked iz unity ka AS");

        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("NativeInterstitialClicked");
            }
        }
    }


    /// <summary>
    /// The analytics wrappers below pass their arguments to identically named activity methods. The
    /// argument types must match the Java signatures, or the lookup fails at runtime.
    /// </summary>
    public void LogEventUsingAppsflyer(string eventText)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("LogEventUsingAppsflyer", eventText);
            }
        }
    }


    public void LogEventUsingFlurryLevelStart(int idNivoa, bool restarted)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("LogEventUsingFlurryLevelStart", idNivoa, restarted);
            }
        }
    }

    public void LogEventUsingFlurryEndLevel(int idNivoa, bool hintUsed, bool skipUsed, bool askUsUsed, float vreme)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("LogEventUsingFlurryEndLevel", idNivoa, hintUsed, skipUsed, askUsUsed, vreme);
            }
        }
    }

    public void LogEventUsingFirebase(string eventText)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("LogEventUsingFirebase", eventText);
            }
        }
    }

    /// <summary>
    /// The string array is sent as a single argument. ConsumableInAppBought builds it with a fixed
    /// order of nine values.
    /// </summary>
    public void LogPurchasedToFirebase(string title, string[] param)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("LogPurchasedToFirebase", title, param);
            }
        }
    }

    public void LogToFirebaseWithLevelParam(string title, int param)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("LogToFirebaseWithLevelParam", title, param);
            }
        }
    }

    public void LogToFirebaseCoinsSpended(string title, string param)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("LogToFirebaseCoinsSpended", title, param);
            }
        }
    }

    /// <summary>
    /// The result is not returned here. PercentCalculationDone is the matching callback in this
    /// class that receives a percentage.
    /// </summary>
    public void GetLevelScores(string levelID)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("GetLevelScores", levelID);
            }
        }
    }

    public void InsertUserScoreToFirebase(string levelID, int score)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("InsertUserScoreToFirebase", levelID, score);
            }
        }
    }

    public void PercentCalculationDone(string percent)
    {
        // Any value starting with "-" is replaced by "30". Example: "-1" shows as "30%" and "45"
        // shows as "45%".
        if (percent.StartsWith("-"))
        {
            percent = "30";
        }
        Debug.Log("firebase_database primljen procenat u UNITY " + percent);

        LevelController.percentText = percent + "%";
    }

    /// <summary>
    /// Coin count of the special offer, set by PaketSpecialCena. In Buy_Consumable_InApp, "8500"
    /// picks the 8500 event and any other value, including the initial "0", picks the 20000 event.
    /// </summary>
    public static string specialOfferCoins = "0";

    public void ShowToastMessage(string text)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("ToastMessage", text);
            }
        }
    }

    public bool WasChartBoostActive()
    {
        var wasActive = false;
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Call<bool> returns the Java method's boolean result through JNI.
                wasActive = activity.Call<bool>("WasChartBoostActive");
            }
        }
        return wasActive;
    }


    public void OpenAppleSystemRateDialog()
    {
        // Calls the "__Internal" native entry point directly, without the Android bridge.
        _OpenAppleSystemRateDialog();
    }

    public void RateApp()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);
            Debug.Log("NO_CONNECTION RateApp");
        }
        else
        {
            // Set before the native rating call. Nothing in this class clears it.
            waitRateGame = true;

            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("RateApp");
                }
            }
        }
    }

    public void RegisterForLocalNotifications()
    {

    }

    public string ReturnAdmobAppID()
    {
        string id = string.Empty;
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Call<string> returns the Java string. The empty-string default is only seen if
                // this assignment does not run.
                id = activity.Call<string>("ReturnAdmobAppID");
            }
        }

        return id;
    }

    public string ReturnNativeInterstitialID_ULAZ()
    {
        string id = string.Empty;
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                id = activity.Call<string>("ReturnNativeInterstitialID_ULAZ");
            }
        }

        return id;
    }

    

    public string ReturnNativeInterstitialID_END_LVL()
    {
        string id = string.Empty;
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                id = activity.Call<string>("ReturnNativeInterstitial_END_LVL");
            }
        }

        return id;
    }

    /// <summary>
    /// Sends the loaded state to the activity method NativeFullScreenLoaded.
    /// </summary>
    public void SetNativeAdLoaded(bool loaded)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("NativeFullScreenLoaded", loaded);
            }
        }
    }

    /// <summary>
    /// The externs below bind to functions linked into the native binary through "__Internal". Each
    /// EntryPoint string must match an exported symbol, or a call fails when it is made.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "_SetPricesAgain")]
    private static extern void _SetPricesAgain();

    [DllImport("__Internal", EntryPoint = "_GameSceneReady")]
    private static extern void _GameSceneReady();

    [DllImport("__Internal", EntryPoint = "_MoreApps")]
    private static extern void _MoreApps();

    [DllImport("__Internal", EntryPoint = "_PrivacyPolicy")]
    private static extern void _PrivacyPolicy();


    [DllImport("__Internal", EntryPoint = "_DefaultShare")]
    private static extern void _DefaultShare(string textForshare);

    [DllImport("__Internal", EntryPoint = "_FacebookShare")]
    private static extern void _FacebookShare(string textForshare);

    [DllImport("__Internal", EntryPoint = "_TwitterShare")]
    private static extern void _TwitterShare(string textForshare);

    [DllImport("__Internal", EntryPoint = "_InstagramShare")]
    private static extern void _InstagramShare(string textForshare);

    [DllImport("__Internal", EntryPoint = "_VisitCompanyPage")]
    private static extern void _VisitCompanyPage();

    [DllImport("__Internal", EntryPoint = "_VisitGamePage")]
    private static extern void _VisitGamePage();

    [DllImport("__Internal", EntryPoint = "_FollowOnTwitter")]
    private static extern void _FollowOnTwitter();

    [DllImport("__Internal", EntryPoint = "_FollowOnViber")]
    private static extern void _FollowOnViber();



    [DllImport("__Internal", EntryPoint = "_FollowOnVk")]
    private static extern void _FollowOnVk();

    [DllImport("__Internal", EntryPoint = "_FollowOnVkGame")]
    private static extern void _FollowOnVkGame();

    [DllImport("__Internal", EntryPoint = "_FollowOnInstagram")]
    private static extern void _FollowOnInstagram();



    [DllImport("__Internal", EntryPoint = "_FollowOnTelegram")]
    private static extern void _FollowOnTelegram();


    [DllImport("__Internal", EntryPoint = "_PlayVideoAds")]
    private static extern void _PlayVideoAds(string videoLocation);

    [DllImport("__Internal", EntryPoint = "_ShowInterstitial")]
    private static extern void _ShowInterstitial(string interstitialLocation);

    [DllImport("__Internal", EntryPoint = "_NativeInterstitialAdClosed")]
    private static extern void _NativeInterstitialAdClosed(string argument);




    [DllImport("__Internal", EntryPoint = "_LogEventUsingFlurryLevelStart")]
    private static extern void _LogEventUsingFlurryLevelStart(int idNivoa, bool restarted);

    [DllImport("__Internal", EntryPoint = "_LogEventUsingFlurryEndLevel")]
    private static extern void _LogEventUsingFlurryEndLevel(int idNivoa, bool hintUsed, bool skipUsed, bool askUsUsed, float vreme);

    [DllImport("__Internal", EntryPoint = "_LogEventUsingFirebase")]
    private static extern void _LogEventUsingFirebase(string eventText);

    [DllImport("__Internal", EntryPoint = "_LogPurchasedToFirebase")]
    private static extern void _LogPurchasedToFirebase(string title, string[] param);

    [DllImport("__Internal", EntryPoint = "_LogToFirebaseWithLevelParam")]
    private static extern void _LogToFirebaseWithLevelParam(string title, int param);

    [DllImport("__Internal", EntryPoint = "_LogToFirebaseCoinsSpended")]
    private static extern void _LogToFirebaseCoinsSpended(string title, string param);

    [DllImport("__Internal", EntryPoint = "_GetLevelScores")]
    private static extern void _GetLevelScores(string levelID);

    [DllImport("__Internal", EntryPoint = "_InsertUserScoreToFirebase")]
    private static extern void _InsertUserScoreToFirebase(string levelID, int score);

    [DllImport("__Internal", EntryPoint = "_ShowToastMessage")]
    private static extern void _ShowToastMessage(string text);

    [DllImport("__Internal", EntryPoint = "_OpenAppleSystemRateDialog")]
    private static extern void _OpenAppleSystemRateDialog();

    [DllImport("__Internal", EntryPoint = "_RateApp")]
    private static extern void _RateApp();

    [DllImport("__Internal", EntryPoint = "_RegisterForLocalNotifications")]
    private static extern void _RegisterForLocalNotifications();

    [DllImport("__Internal", EntryPoint = "_Buy_Consumable_InApp")]
    private static extern void _Buy_Consumable_InApp(string in_app_id);

    public void Buy_Consumable_InApp(string in_app_id)
    {
        // Checks reachability before logging or buying, so no click event is logged while offline.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);
            Debug.Log("NO_CONNECTION shopInApp");
        }
        else
        {
            Debug.Log("InApp pokrece se kupovina coins id=" + in_app_id);
            // Logs a click event for each known package id. Unknown ids log nothing here but are
            // still passed to BuyCoins.
            switch (in_app_id)
            {
                case "paket1":
                    LogEventUsingFirebase("Inapp_3000_coins_1_99_click");
                    break;
                case "paket2":
                    LogEventUsingFirebase("Inapp_8500_coins_4_99_click");
                    break;
                case "paket3":
                    LogEventUsingFirebase("Inapp_20000_coins_9_99_click");
                    break;
                case "paketSpecial":
                    // The special package logs one of two events, based on the coin count last
                    // received in PaketSpecialCena.
                    if (specialOfferCoins.Equals("8500"))
                        LogEventUsingFirebase("Inapp_8500_coins_3_99_special_click");
                    else
                        LogEventUsingFirebase("Inapp_20000_coins_5_99_special_click");
                    break;
            }

            /*pokreni consumable iap handler*/
            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // Sends the package id to the activity's BuyCoins method. ConsumableInAppBought
                // handles a successful purchase later.
                using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("BuyCoins", in_app_id);
                }
            }
        }
    }



    public void ConsumableInAppBought(string in_app_id)
    {
        Debug.Log("InApp uspesna kupovina coins id=" + in_app_id);

        // Read before CoinsPlus, so the logged balance is the balance before the purchase.
        string balance = PlayerPrefsX.GetLong("coins").ToString();
        
        // A special variant credits the same amount as its regular package. Example:
        // "paket3_special" adds 20000 coins, the same as "paket3".
        switch (in_app_id)
        {
            case "paket1":
                PlayerPrefsController.instance.CoinsPlus(3000);
                     // The amount label is found by child position, fourth child then fifth
                     // grandchild, so changing the panel hierarchy breaks this lookup.
                     AfterBuy.transform.GetChild(3).GetChild(4).GetComponent<Text>().text = "3000";
                break;
            case "paket2":
            case "paket2_special":
                PlayerPrefsController.instance.CoinsPlus(8500);
                     AfterBuy.transform.GetChild(3).GetChild(4).GetComponent<Text>().text = "8500";
                break;
            case "paket3":
            case "paket3_special":
                PlayerPrefsController.instance.CoinsPlus(20000);
                   AfterBuy.transform.GetChild(3).GetChild(4).GetComponent<Text>().text = "20000";
                break;
            // An unknown id adds no coins and sets no label, but the flow still shows the panel
            // and logs the purchase below.
            default:
                Debug.LogError("GRESKA ConsumableInAppBought");
                break;
        }

        // The panel is activated after the label text has been set.
        AfterBuy.SetActive(true);

        string prodID = in_app_id;

        // Fixed parameter order: sessions, lastPlayed plus one, pre-purchase balance, play
        // seconds, shop opens, the "zemlja" pref, then Yes/No for under 43200, 86400 and 604800
        // seconds since install. Example: 50000 seconds after install gives No, Yes, Yes.
        string[] param = {   PlayerPrefs.GetInt("broj_sesija").ToString(),
                            (PlayerPrefs.GetInt("lastPlayed")+1).ToString(),
                            balance,
                            ((float)PlayerPrefs.GetInt("time_in_game")).ToString(),
                            PlayerPrefs.GetInt("shop_opened_times").ToString(),
                            PlayerPrefs.GetString("zemlja"),
                            (int)(((System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1)).TotalSeconds) - installTime)<43200 ? "Yes" : "No",
                            (int)(((System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1)).TotalSeconds) - installTime) < 86400 ? "Yes" : "No",
                            (int)(((System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1)).TotalSeconds) - installTime) < 604800  ? "Yes" : "No"
                                    };

        LogPurchasedToFirebase(prodID, param);
    }

    public void Paket1Cena(string cena)
    {
        // Every label in the array gets the same price string, so the same price can appear on
        // several screens. An empty array changes nothing.
        foreach (Text paket in paket1cenaText)
        {
            paket.text = cena;
        }

        Debug.Log("inapp UNITY - cena za paket 1 " + cena);
    }

    public void Paket2Cena(string cena)
    {
        foreach (Text paket in paket2cenaText)
        {
            paket.text = cena;
        }

        Debug.Log("inapp UNITY - cena za paket 2 " + cena);
    }

    public void Paket3Cena(string cena)
    {
        foreach (Text paket in paket3cenaText)
        {
            paket.text = cena;
        }

        Debug.Log("inapp UNITY - cena za paket 3 " + cena);
    }

    public void PaketSpecialCena(string cena)
    {
        Debug.Log("PaketSpecialCena primljena cena string " + cena);

        // Expects at least three "_" separated parts: price, old price, coin count. Example:
        // "3.99_7.99_8500". Fewer than three parts throw IndexOutOfRangeException before any label
        // changes.
        string[] cene = cena.Split('_');

        string cenaStr = cene[0];
        string staraCenaStr = cene[1];
        string brojCoinaStr = cene[2];

        // Stored statically so that Buy_Consumable_InApp can choose the special-offer event later.
        specialOfferCoins = brojCoinaStr;

        foreach (Text paketCena in paketSpecialCenaText)
        {
            paketCena.text = cenaStr;
        }

        foreach (Text paketStaraCena in paketSpecialStaraCenaText)
        {
            paketStaraCena.text = staraCenaStr;
        }

        foreach (Text paketCoina in paketSpecialBrojCoinaText)
        {
            paketCoina.text = brojCoinaStr;
        }

        Debug.Log("inapp UNITY - cena za paket special " + cena);
    }

    /// <summary>
    /// Panel shown after a purchase. ConsumableInAppBought writes the amount into a nested child of
    /// it by position.
    /// </summary>
    public GameObject AfterBuy;

    /// <summary>
    /// Label arrays filled by the PaketNCena callbacks. Each array can hold several labels that
    /// show the same price.
    /// </summary>
    public Text[] paket1cenaText;
    public Text[] paket2cenaText;
    public Text[] paket3cenaText;
    public Text[] paketSpecialCenaText;
    public Text[] paketSpecialStaraCenaText;
    public Text[] paketSpecialBrojCoinaText;



    public void LoadFromGPService()
    {
        Debug.Log("pozvano LoadFromGPService iz CommController");

        GPlaySkripta.gPlaySkripta._LoadFromCloud();
    }

    public void SaveOnGPService()
    {
        // Saves to the cloud only when signed in. Otherwise it calls LogujSe(true) and does not
        // save on this call.
        if (GPlaySkripta.prijavljenNaGoogle)
        {
            GPlaySkripta.gPlaySkripta._SaveToCloud();
        }
        else
        {

            GPlaySkripta.gPlaySkripta.LogujSe(true);
        }
    }

    public void OtherGames(string para)
    {
        Debug.Log("Go to other games on gp");

        // Same offline handling as MoreApps, but the parameter is passed on to the activity.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);
            Debug.Log("NO_CONNECTION finish");
        }
        else
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("OtherGames", para);
                }
            }
        }
    }

    public void CallToastMsgNoMoreHints(string x)
    {
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The argument goes to the activity method ToastMsgHint, not ToastMessage.
                activity.Call("ToastMsgHint", x);
            }
        }
    }


    public UnityEngine.Events.UnityEvent onChurnNoifEnter;//od Gift screena do churn notifa

    /// <summary>
    /// Its onDisable event collects the listeners that GiftScreenOnStart adds to reset native
    /// prefs.
    /// </summary>
    public OnStart giftScreenOnStart;

    public Text numOfHintsText;

    /// <summary>
    /// Set by GiftScreenOnStart for the gift that matched. Both flags are reset at the start of
    /// each call.
    /// </summary>
    public bool coinsGift;
    public bool hintsGift;

    /// <summary>
    /// Activated at most once, from ShowInterstitial, and guarded by the "rate_showed" pref.
    /// </summary>
    public GameObject rateYesNo;

    /// <summary>
    /// Set to true in RateApp just before the native rating call.
    /// </summary>
    public bool waitRateGame;
}
