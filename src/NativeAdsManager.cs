/*
 * Loads native ads through the Google Mobile Ads SDK and binds them to the
 * NativeInterstitialAdController UI. The SDK callbacks only store the ad and raise flags. Update
 * then, on the main thread, copies the texts into static fields, sets images for a first-time ad,
 * registers the UI objects and reports readiness to CommunicationController. When secoundTime is
 * true, the end-level ad unit is used and images are deferred: a worker thread queues a closure,
 * RunThread runs it from ShowNativeInterstitial or ListenThreadEnd, and the ad is shown once
 * threadFinished is set. Failed loads retry after 3 s, and LoadNextNative requests again after 5
 * s.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine.Events;
using System.Threading;

public class NativeAdsManager : MonoBehaviour
{
    public static NativeAdsManager nativeAdsManager = null;

    private UnifiedNativeAd nativeAd;
    /// <summary>
    /// Raised by the load callback and consumed by Update, which clears it so each loaded ad is
    /// processed once.
    /// </summary>
    private bool unifiedNativeAdLoaded;
    /// <summary>
    /// True only after Update has registered every checked UI object for the current ad; IsAdLoaded
    /// returns it.
    /// </summary>
    private bool unifiedNativeAdFullyLoaded;
    List<Texture2D> textures;
    Texture2D icon;
    /// <summary>
    /// Work queued for the main thread. RunThread drains it, and the load callback replaces the
    /// list on each ad.
    /// </summary>
    private List<System.Action> functionsToRunInMainThread;
    private string appId;
    private string nativeId;
    private string nativeIdEndLvl;
    private AdLoader adLoader;
    /// <summary>
    /// When true, requests switch to the end-level unit and the load callback defers image loading
    /// to the queued closure.
    /// </summary>
    public static bool secoundTime;
    public static string NativeAdTitle = string.Empty;
    public static string NativeAdCallToAction = string.Empty;
    public static string NativeAdSocialContext = string.Empty;
    public static string NativeAdChoisesUrl = string.Empty;
    private static UnifiedNativeAdEventArgs unifiedNativeAdEventArgs;
    private bool ulaz = true;
    /// <summary>
    /// Cleared on each load and set at the end of the queued image closure; ShowNativeInterstitial
    /// and ListenThreadEnd wait on it.
    /// </summary>
    private bool threadFinished;
    private bool retryNativeAdRequest;
    System.Threading.Thread workerThread;

    public NativeAdsManager()
    {
        nativeAdsManager = this;
    }

    private void Awake()
    {
        Object.DontDestroyOnLoad(this.gameObject);
        functionsToRunInMainThread = new List<System.Action>();
     
    }

    void Start()
    {
        InitAdMob();
       

    }

    public void InitAdMob()
    {
        appId = CommunicationController.communicationController.ReturnAdmobAppID();
        nativeId = CommunicationController.communicationController.ReturnNativeInterstitialID_ULAZ();
        nativeIdEndLvl = CommunicationController.communicationController.ReturnNativeInterstitialID_END_LVL();

      

        unifiedNativeAdLoaded = false;
        unifiedNativeAdFullyLoaded = false;

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);
        RequestNativeAd();
        ulaz = false;
    }
    public void RequestNativeAd()
    {

        unifiedNativeAdLoaded = false;
        unifiedNativeAdFullyLoaded = false;

        // The assignment sticks: after one request with secoundTime true, nativeId holds the
        // end-level unit for every later request.
        nativeId = secoundTime ? nativeIdEndLvl : nativeId;
        CommunicationController.communicationController.SetNativeAdLoaded(false);
        // Clearing the old images means a new ad without an icon leaves icon null, so SetIconImage
        // hides the icon object.
        icon = null;
        textures = null;
        Debug.Log("native_type UNITY - RequestNativeAd secoundTime = "+ secoundTime+", nativeId = "+nativeId);

        // Each request builds a new loader, so the handlers below are attached to that loader
        // only.
        adLoader = new AdLoader.Builder(nativeId)
      .ForUnifiedNativeAd()
      .Build();

        Debug.Log("native_type Unity--> KOMUNIKACIJA AWAKE RequestNativeAd ");
        
        adLoader.OnUnifiedNativeAdLoaded += this.HandleUnifiedNativeAdLoaded;
        // Called when an ad request failed to load.
        adLoader.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        adLoader.LoadAd(new AdRequest.Builder().Build());
    }

    // Update is called once per frame
    void Update()
    {
        // A failed load only raises this flag; the retry is scheduled here on the main thread.
        // Any pending retry is cancelled first, so repeated failures keep a single retry three
        // seconds out.
        if (retryNativeAdRequest)
        {
            retryNativeAdRequest = false;
            CancelInvoke("RequestNativeAd");
            Invoke("RequestNativeAd", 3f);
        }
   
        if (unifiedNativeAdLoaded)
        {           
			unifiedNativeAdLoaded = false;
            // An ad has arrived, so a retry scheduled by an earlier failure is no longer wanted.
            CancelInvoke("RequestNativeAd");

            Debug.Log("native_type Unity--> POCEO UPDATE");
            SetNativeAdTitle(nativeAd.GetHeadlineText());
            SetNativeAdSocialContext(nativeAd.GetBodyText());
            SetNativeAdCallToActionTitle(nativeAd.GetCallToActionText());
            Debug.Log("native_type Unity--> prvi deo update gotov");
            // A first-time ad gets its textures here in the same frame; a second-time ad gets them
            // from the queued closure instead.
            if (!secoundTime)
            {
                if (nativeAd != null)
                {
                    textures = nativeAd.GetImageTextures();
                }

                if (nativeAd != null)
                {
                    try
                    {
                        // If fetching the icon throws, icon stays null and SetIconImage hides the
                        // icon object.
                        icon = nativeAd.GetIconTexture();
                    }
                    catch (System.Exception)
                    {
                        Debug.Log("Error setting icon, catching null exception");
                    }
                }

                SetIconImage();
                SetlargeImage();
            }

            // Registrations run in order, and any false result ends this frame's work early: the
            // fully-loaded flag stays false and CommunicationController is not told the ad is
            // loaded. Because the load flag was already cleared, this ad is not processed again.
            if (!nativeAd.RegisterCallToActionGameObject(NativeInterstitialAdController.nativeInterstitialAdController.nativeAdCallToActionBtn.gameObject))
            {
                return;
            }
			Debug.Log("native_type Unity--> Registrovan cta");
            if (!nativeAd.RegisterIconImageGameObject(NativeInterstitialAdController.nativeInterstitialAdController.nativeAdIcon.gameObject))
            {
                return;
            }
			Debug.Log("native_type Unity--> Registrovana ikonica");
            if (!nativeAd.RegisterAdChoicesLogoGameObject(NativeInterstitialAdController.nativeInterstitialAdController.adChoissesGameObject.gameObject))
            {
                return;
            }
			Debug.Log("native_type Unity--> Registrovan adchoises");
            List<GameObject> objectToBeRegistered = new List<GameObject>();
            objectToBeRegistered.Add(NativeInterstitialAdController.nativeInterstitialAdController.nativeAdImage.gameObject);

            // The result of this registration does not gate the steps that follow.
            nativeAd.RegisterImageGameObjects(objectToBeRegistered);
            if (!nativeAd.RegisterBodyTextGameObject(NativeInterstitialAdController.nativeInterstitialAdController.nativeAdSocialContext.gameObject))
            {
                return;
            }
            if (!nativeAd.RegisterHeadlineTextGameObject(NativeInterstitialAdController.nativeInterstitialAdController.nativeAdTitle.gameObject))
            {
                return;
            }
            // Reached only when all checked registrations succeeded.
            CommunicationController.communicationController.SetNativeAdLoaded(true);
            unifiedNativeAdFullyLoaded = true; 

            Debug.Log("native_type Unity--> UPDATE GOTOV");
        }
    }

    public void ShowNativeInterstitial()
    {
        Debug.Log("native_type Unity--> ShowNativeInterstitial start");
        // RunThread runs any queued closure now. If the worker thread has already queued the image
        // loader, this sets threadFinished before the check below.
        if (secoundTime)
        {
            Debug.Log("native_type Unity--> NIJE PRVI PUT I POKRECE SE THREAD");
            RunThread();

        }
        // A first-time ad is shown at once, since its images were set in Update. A second-time ad
        // waits for the image closure, for example when the worker thread had not yet queued it.
        if (!threadFinished && secoundTime)
        {
            Debug.Log("native_type Unity--> threadFinished = FALSE aktivira se LISTENER THREAD FINISHED");
            StartCoroutine(ListenThreadEnd());
        }
        else
        {
            Debug.Log("native_type Unity--> threadFinished = THRUE prikazuje se reklama");
            NativeInterstitialAdController.nativeInterstitialAdController.ActiveNativeAd(true);
        }       

    }

    /// <summary>
    /// Drains the queued texture work once per frame until threadFinished is true; it has no timeout.
    /// </summary>
    private IEnumerator ListenThreadEnd()
    {
        while (!threadFinished)
        {
            Debug.Log("native_type Unity--> SLUSAC THREAD FINISHED = FALSE");
            RunThread();
            yield return null;
        }
        Debug.Log("native_type Unity--> SLUSAC THREAD FINISHED, PRIKAZUJE SE REKLAMA");
        NativeInterstitialAdController.nativeInterstitialAdController.ActiveNativeAd(true);
        yield break;
    }


	/// <summary>
	/// This setter and the two below fill static fields that ActiveNativeAd copies into the Text
	/// components when the ad is shown.
	/// </summary>
	public void SetNativeAdTitle( string nativeAdTitle)
	{

        NativeAdTitle = nativeAdTitle;

        Debug.Log("native_type Unity--> NATIVE_AD_UNITY  SetNativeAdTitle --> " + NativeAdTitle);


    }

	public void SetNativeAdCallToActionTitle( string nativeAdCallToAction)
	{

        NativeAdCallToAction = nativeAdCallToAction;

        Debug.Log("native_type Unity--> NATIVE_AD_UNITY  SetNativeAdCallToActionTitle --> " + NativeAdCallToAction);


    }

	public void SetNativeAdSocialContext( string nativeAdSocialContext)
	{

        NativeAdSocialContext = nativeAdSocialContext;

        Debug.Log("native_type Unity--> NATIVE_AD_UNITY  SetNativeAdSocialContext --> " + NativeAdSocialContext);


    }

	private void SetIconImage()
	{	 
		if(icon != null) 
		{
			NativeInterstitialAdController.nativeInterstitialAdController.SetImageIcon(icon);
            NativeInterstitialAdController.nativeInterstitialAdController.nativeAdIcon.gameObject.SetActive(true);
            Debug.Log("native_type setovana ikonica");
        }
		else
		{
            NativeInterstitialAdController.nativeInterstitialAdController.nativeAdIcon.gameObject.SetActive(false);
            Debug.Log("native_type ikonica = null");
		}		
	}

	/// <summary>
	/// Uses only the first texture. With none, SetNativeImage is not called and the image keeps its
	/// previous sprite.
	/// </summary>
	private void SetlargeImage()
	{

		if(textures != null && textures.Count > 0)
		{
			NativeInterstitialAdController.nativeInterstitialAdController.SetNativeImage(textures[0]);
            Debug.Log("native_type setovana velika slika");
		}
		else
		{
			Debug.Log("native_type velika slika lose ucitana");
		}
		
	}


    private void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("*** native_type Unity--> HandleOnAdFailedToLoad ");
		// Clearing both flags keeps IsAdLoaded false until a later load completes registration.
		unifiedNativeAdLoaded = false;
        unifiedNativeAdFullyLoaded = false;

        // The retry is scheduled from Update on the main thread.
        retryNativeAdRequest = true;
    }

    private void HandleUnifiedNativeAdLoaded(object sender, UnifiedNativeAdEventArgs e)
    {
        // A successful load drops a retry raised by an earlier failure; Update cancels a scheduled one.
        retryNativeAdRequest = false;
        Debug.Log("*** native_type Unity--> HandleUnifiedNativeAdLoaded start");

        nativeAd = e.nativeAd;
        Debug.Log("*** native_type Unity--> HandleUnifiedNativeAdLoaded preuzet objekat");
        unifiedNativeAdLoaded = true;
        threadFinished = false;
        // A new list drops any closure still queued for an earlier ad.
        functionsToRunInMainThread = new List<System.Action>();
        if (secoundTime)
        {
            // The new thread only queues loadImages; the texture calls inside it run later, when
            // RunThread is called.
            StartThreadedFunction(() => QueueNativeAdImageLoad(e));
        }

    }

    public void LoadNextNative()
    {
        // Reports not loaded and restarts a 5-second wait; calling again inside the wait restarts
        // it rather than adding a second request.
        CommunicationController.communicationController.SetNativeAdLoaded(false);
        StopCoroutine("LoadNextNativeAdCoroutine");
        StartCoroutine("LoadNextNativeAdCoroutine");
    }

    IEnumerator LoadNextNativeAdCoroutine()
    {
        yield return new WaitForSeconds(5);
        nativeAdsManager.RequestNativeAd();
    }

    private void SetAdLoaded(bool b)
    {

    }

    public bool IsAdLoaded()
    {
		return unifiedNativeAdFullyLoaded;
    }


  
    /// <summary>
    /// Runs queued closures on the calling thread, oldest first. Each is removed before it runs, so
    /// a closure that throws leaves the later ones queued.
    /// </summary>
    public void RunThread()
    {
        while (functionsToRunInMainThread.Count > 0)
        {
        
            Debug.Log("*** native_type Unity--> functionsToRunInMainThread.Count=" + functionsToRunInMainThread.Count);
            System.Action nextFunctionToRun = functionsToRunInMainThread[0];    
            functionsToRunInMainThread.RemoveAt(0);
            nextFunctionToRun();
        }
    }


    /// <summary>
    /// workerThread is assigned only by StartThreadedFunction, so these calls need a thread already
    /// started for a second-time ad.
    /// </summary>
    public void StartGettingImageTexture()
    {
        workerThread.Resume();
    }

    public void StopGettingImageTexture()
    {
        workerThread.Suspend();
    }

    private void QueueNativeAdImageLoad(UnifiedNativeAdEventArgs e)
    {
        System.Action loadImages = () =>
        {
            Debug.Log("******************* native_type Unity--> NIT POCELA SA IZVRSAVANJEM - bFunction");
            //do the slow stuff
            if (nativeAd != null)
            {
                // Reads the nativeAd field when the closure runs, not the ad carried in e, so a
                // newer ad loaded before RunThread is the one used.
                textures = nativeAd.GetImageTextures();
                Debug.Log("native_type preuzeta velika slika");
            }

            

            //get the icon from the native ad
            if (nativeAd != null)
            {
                try
                {
                    icon = nativeAd.GetIconTexture();
                    Debug.Log("native_type preuzeta ikonica");
                }
                catch (System.Exception)
                {
                    Debug.Log("native_type Error setting icon, catching null exception");
                }
            }

            SetIconImage();
            SetlargeImage();
         
            // Set only after both image setters have run, which lets ListenThreadEnd show the ad.
            threadFinished = true;
            Debug.Log("******************* native_type Unity--> NIT ZAVRSILA SA IZVRSAVANJEM - bFunction");
        };
        QueueMainThreadFunction(loadImages);
    }


    public void QueueMainThreadFunction(System.Action someFunction)
    {
        functionsToRunInMainThread.Add(someFunction);
    }

    public void StartThreadedFunction(System.Action action)
    {
        // Each call starts a new thread and replaces workerThread, so earlier threads can no
        // longer be reached through it.
        workerThread = new System.Threading.Thread(action.Invoke);
        workerThread.Start();
    }

    public void StopThread()
    {
        // Any exception from Abort, including when no thread was ever started, is logged and
        // swallowed.
        try {
            workerThread.Abort();
        }
		catch(System.Exception)
		{
			Debug.Log("native_type Unity--> StopThread GRESKA");
		}
    }
}
