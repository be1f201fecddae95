/*
 * Routes rewarded-video requests to CommunicationController by location and turns the result into
 * UnityEvents, from one instance kept across scene loads. PlayVideoAdsString picks a path per
 * location name, logs Firebase start events and calls PlayVideoAds, which records the location in
 * a static field. VideoAdFinished reads that field to log the matching done events and raise the
 * watched or closed event. Readiness is the static VideoAdsAreReady flag, read after asking
 * CommunicationController to check.
 */
using UnityEngine.Events;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class VideoController : MonoBehaviour
{

	public enum VideoLocationType
	{
		COIN_VIDEO,
		SPIN_VIDEO,
		HINT_VIDEO,
	}

    public static VideoController videoController = null;
    public UnityEvent onSpinVideoWatched;
    public UnityEvent onSpinVideoClosed;
    public UnityEvent onCoinsVideoWatched;
    public UnityEvent onNoSpinVideo;

    public UnityEvent onHintVideoWatched;
    public UnityEvent onHintVideoClosed;
    public UnityEvent onNoHintVideo;

	public Button acceptWatchVideoBTN;
	public static bool VideoAdsAreReady;
    /// <summary>
    /// Holds only the latest requested location, so if two requests overlap, the finish callback is
    /// applied to the later one.
    /// </summary>
    public static VideoController.VideoLocationType lastVideoLocationInvokeType;
    public static bool hintVideoWatched;
    private int editorTestVideoAvailability = 1;
    private int editorAvailabilityReseter = 1;
    private int editorTestVideoWatched = 1;

    public VideoController()
	{
        videoController = this;
	}

    private void Awake()
    {
        Object.DontDestroyOnLoad(this.gameObject);
    }

    public bool AreVideoAdsReady()
    {
        // Returns the flag right after asking for a check; the spin path instead waits 0.1 s
        // before reading it.
        CommunicationController.communicationController.CheckVideoAds();
        Debug.Log("ARE VIDEO ADS READY = " + VideoAdsAreReady);
        return VideoAdsAreReady;
    }

    public void CheckAdSpinner()
    {
        // Raises onNoSpinVideo whenever the flag is false right after the check.
        if (!AreVideoAdsReady())
        {
			onNoSpinVideo.Invoke();
        }
    }

    public void PlayVideoAdsString(string videoLocationType)
    {
		// Location names are compared case-sensitively, and a string other than COINS, SPIN or
		// HINT does nothing. The coins path checks neither connectivity nor readiness.
		if(videoLocationType.Equals("COINS"))
		{			
			CommunicationController.communicationController.LogEventUsingFirebase("rewarded_all_start");
			CommunicationController.communicationController.LogEventUsingFirebase("rw_shop_start");		
			PlayVideoAds(VideoController.VideoLocationType.COIN_VIDEO);
		}
		else if(videoLocationType.Equals("SPIN"))
		{

            if(Application.internetReachability == NetworkReachability.NotReachable) {
                onNoSpinVideo.Invoke();
                return;
            }

            StartCoroutine(CheckVideoAdsPlaySpinVideo());
			
		}
        else if (videoLocationType.Equals("HINT"))
        {

            // A hint video needs both connectivity and ready ads; otherwise onNoHintVideo is
            // raised.
            if (Application.internetReachability == NetworkReachability.NotReachable || !AreVideoAdsReady()) {
                onNoHintVideo.Invoke();
                return;
            }

            CommunicationController.communicationController.LogEventUsingFirebase("rewarded_all_start");
            CommunicationController.communicationController.LogEventUsingFirebase("rw_hint_start");
            PlayVideoAds(VideoController.VideoLocationType.HINT_VIDEO);

        }
    }

    IEnumerator CheckVideoAdsPlaySpinVideo()
    {
	
		AreVideoAdsReady();

        yield return new WaitForSeconds(0.1f);

        // Read 0.1 s after the check was requested, rather than from the call's return value.
        if (!VideoAdsAreReady)
			{
				onNoSpinVideo.Invoke();
				yield return null;
            }
            else
            {
				CommunicationController.communicationController.LogEventUsingFirebase("rewarded_all_start");
				CommunicationController.communicationController.LogEventUsingFirebase("rw_spin_again_start");

				PlayVideoAds(VideoController.VideoLocationType.SPIN_VIDEO);

			}

    }

    public void PlayVideoAdsAccepted(string videoLocationType)
    {
        // Stores 1 under the ad key before playing, whatever the outcome.
        PlayerPrefs.SetInt("ad", 1);
        PlayVideoAdsString(videoLocationType);
    }


    public void PlayVideoAds(VideoController.VideoLocationType videoLocationType)
    {
        // Recorded before playing, because VideoAdFinished relies on it to pick the reward.
        lastVideoLocationInvokeType = videoLocationType;

        CommunicationController.communicationController.PlayVideoAds(ReturnVideoLocationTypeToString(lastVideoLocationInvokeType));        
    }

    public void VideoAdFinished(bool watched)
    {

        if (watched)
        {
            Debug.LogError("Video watched by user");

            if (lastVideoLocationInvokeType == VideoController.VideoLocationType.COIN_VIDEO)
            {
				CommunicationController.communicationController.LogEventUsingFirebase("rewarded_all_done");
				CommunicationController.communicationController.LogEventUsingFirebase("rw_shop_done");

				Debug.Log("video watched by user coins video");
                onCoinsVideoWatched.Invoke();

            }
            else if (lastVideoLocationInvokeType == VideoController.VideoLocationType.SPIN_VIDEO)
            {
				CommunicationController.communicationController.LogEventUsingFirebase("rewarded_all_done");
				CommunicationController.communicationController.LogEventUsingFirebase("rw_spin_again_done");

				onSpinVideoWatched.Invoke();
                Debug.Log("video watched by user spin video");
            }

            // A separate if rather than else-if. The location holds one value, so at most one
            // reward branch runs.
            if(lastVideoLocationInvokeType == VideoController.VideoLocationType.HINT_VIDEO)
            {
                hintVideoWatched = true;
                CommunicationController.communicationController.LogEventUsingFirebase("rewarded_all_done");
                CommunicationController.communicationController.LogEventUsingFirebase("rw_hint_done");

                Debug.Log("video watched by user coins video");
                onHintVideoWatched.Invoke();
            }

        }
        else
        {
            // hintVideoWatched becomes true on this path too, for every location, and a closed
            // coin video raises no event.
            hintVideoWatched = true;
            if(lastVideoLocationInvokeType == VideoController.VideoLocationType.SPIN_VIDEO)
            {
                onSpinVideoClosed.Invoke();
            }else if (lastVideoLocationInvokeType == VideoController.VideoLocationType.HINT_VIDEO)
            {
                onHintVideoClosed.Invoke();
            }

            Debug.LogError("Video not watched by user");
        }
    }


    /// <summary>
    /// Lowercase enum name; for example, SPIN_VIDEO becomes spin_video.
    /// </summary>
    private string ReturnVideoLocationTypeToString(VideoLocationType location)
    {
        return System.Enum.GetName(location.GetType(), location).ToLower();
    }
}
