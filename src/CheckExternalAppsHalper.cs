/*
 * Chooses which social like or share action to offer next, shows its text and icon on the hint and
 * skip buttons, and saves completed actions in preferences under "lajkovanoSharovano".
 * GetCheckedApp builds the pending list from installed app entries, and LoadLinksAndLikes rebuilds
 * it and displays the first item. GoToLike runs that first action, and OnApplicationPause marks it
 * done when the player returns after being away long enough. The installed flags come from
 * CheckExternalApps, so its Init must run before this list is built. Each action is a UnityEvent
 * wired in Start to a CommunicationController call.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CheckExternalAppsHalper : MonoBehaviour
{
    public static CheckExternalAppsHalper instance;

    public Button btnForHints, btnForSkips;
    /// <summary>
    /// Set by GoToLike and cleared on the first qualifying return, so only a trip started from the
    /// button can mark an action done.
    /// </summary>
    bool likeStarted;
    public string[] texts;
    /// <summary>
    /// Keys of completed actions, loaded from preferences by GetCheckedApp; null until that first
    /// runs.
    /// </summary>
    List<string> likedShared;

    /// <summary>
    /// Pending actions in app list order; element 0 is the one shown and run.
    /// </summary>
    [HideInInspector]
    public List<UnityEvent> likeShareAction;
    [HideInInspector]
	public UnityEvent visitFacebookEVT;
    [HideInInspector]
	public UnityEvent shareFacebookEVT, visitInstagramEVT, shareInstagramEVT, visitTwitterEVT, shareTwitterEVT, visitViberEVT,
    visitTelegramEVT, visitVKEVT, visitLineEVT, googleShareEVT, defaultEVT;


    public List<string> tekstovi = new List<string>();
    public List<Sprite> socialImage = new List<Sprite>();

    /// <summary>
    /// Minimum time away, in seconds, for a return to count as completed; set to 2 in Awake.
    /// </summary>
    float sekundeVanAplikacije;
    /// <summary>
    /// DateTime tick count saved when the app is paused.
    /// </summary>
    long goToLikeTime;

    private void Awake()
    {
        instance = this;
        sekundeVanAplikacije = 2;
    }
    // Start is called before the first frame update
    void Start()
    {
		// Each event is bound once here. GetCheckedApp and the pause check compare against these
		// same fields, so the fields must not be replaced after Start.
		visitFacebookEVT.AddListener(VisitFacebook);
		shareFacebookEVT.AddListener(ShareFacebook);

		visitInstagramEVT.AddListener(VisitInstagram);
		shareInstagramEVT.AddListener(ShareInstagram);

		visitTwitterEVT.AddListener(VisitTwitter);
		shareTwitterEVT.AddListener(ShareTwitter);

		visitViberEVT.AddListener(VisitViber);

        visitTelegramEVT.AddListener(VisitTelegram);

        visitVKEVT.AddListener(VisitVK);

        visitLineEVT.AddListener(VisitLine);

        googleShareEVT.AddListener(GoogleShare);

        defaultEVT.AddListener(DefaultShare);
    }

    public void GetCheckedApp()
    {
        // Reads the saved keys fresh on each call, so the list reflects what was last written.
        likedShared = new List<string>(PlayerPrefsX.GetStringArray("lajkovanoSharovano"));

        likeShareAction = new List<UnityEvent>();
        // Company apps map to visit actions and plain apps to share actions. Each is added only if
        // installed and its key is not yet saved. Apps with no branch here, such as KAKAO_TALK or
        // Youtube, add nothing.
        for (int i = 0; i < CheckExternalApps._instanca.extApps.Length; i++)
        {
            if (CheckExternalApps._instanca.extApps[i].installed)
            {
                if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.Facebook)
                {
                    if (!likedShared.Contains("ShareFacebook"))
                    {
                        likeShareAction.Add(shareFacebookEVT);
                    }
                }
                else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.FacebookKompanija)
                {
                    if (!likedShared.Contains("VisitFacebook"))
                    {
                        likeShareAction.Add(visitFacebookEVT);
                    }
                }
                else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.Instagram)
                {
                    if (!likedShared.Contains("ShareInstagram"))
                    {
                        likeShareAction.Add(shareInstagramEVT);
                    }
                }
                else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.InstagramKompanija)
                {
                    if (!likedShared.Contains("VisitInstagram"))
                    {
                        likeShareAction.Add(visitInstagramEVT);
                    }
                }
                else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.Twitter)
                {
                    if (!likedShared.Contains("ShareTwitter"))
                    {
                        likeShareAction.Add(shareTwitterEVT);
                    }
                }
                else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.TwitterKompanija)
                {
                    if (!likedShared.Contains("VisitTwitter"))
                    {
                        likeShareAction.Add(visitTwitterEVT);
                    }
                }
                else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.Viber)
                {
                    if (!likedShared.Contains("VisitViber"))
                    {
                        likeShareAction.Add(visitViberEVT);
                    }
                }
                else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.Telegram)
                {
					if (!likedShared.Contains("VisitTelegram"))
					{
						likeShareAction.Add(visitTelegramEVT);
					}
				}
        		else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.VK)
        		{
        			if (!likedShared.Contains("VisitVK"))
        			{
        				likeShareAction.Add(visitVKEVT);
        			}
        		}
        		else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.Line)
        		{
        			if (!likedShared.Contains("VisitLine"))
        			{
        				likeShareAction.Add(visitLineEVT);
        			}
        		}
        		else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.Google)
        		{
        			if (!likedShared.Contains("GoogleShare"))
        			{
        				likeShareAction.Add(googleShareEVT);
        			}
        		}
                else if (CheckExternalApps._instanca.extApps[i].appName == CheckExternalApps.appList.DefaultShare)
                {
                    if (!likedShared.Contains("DefaultShare"))
                    {
                        likeShareAction.Add(defaultEVT);
                    }
                }
            }
        }
        // defaultEVT is always appended last, so the list is never empty and element 0 always
        // exists. It can appear twice when a DefaultShare entry is also pending, and it stays on
        // offer even after "DefaultShare" is saved.
        likeShareAction.Add(defaultEVT);
    }

    void OnApplicationPause(bool pause)
    {
        // On pause only the time is stored; the check happens on the following resume.
        if (pause)
        {
            goToLikeTime = DateTime.Now.Ticks;
        }
        else
        {
            if (likeStarted)
            {
                // There are 10,000,000 ticks per second, so with sekundeVanAplikacije at 2 the
                // player must be away more than 20,000,000 ticks. A shorter trip leaves
                // likeStarted set for the next resume.
                if ((DateTime.Now.Ticks - goToLikeTime) > sekundeVanAplikacije * 10000000)
                {

                    likeStarted = false;

                    // The first pending action is taken as the one GoToLike started.
                    // googleShareEVT has no branch here; it is confirmed only through
                    // ConfirmGoogleFriendsInvited.
                    if (likeShareAction[0].Equals(visitFacebookEVT))
                    {
                        likedShared.Add("VisitFacebook");
                    }
                    else if (likeShareAction[0].Equals(shareFacebookEVT))
                    {
                        likedShared.Add("ShareFacebook");
                    }
                    else if (likeShareAction[0].Equals(visitInstagramEVT))
                    {
                        likedShared.Add("VisitInstagram");
                    }
                    else if (likeShareAction[0].Equals(shareInstagramEVT))
                    {
                        likedShared.Add("ShareInstagram");
                    }
                    else if (likeShareAction[0].Equals(visitTwitterEVT))
                    {
                        likedShared.Add("VisitTwitter");
                    }
                    else if (likeShareAction[0].Equals(shareTwitterEVT))
                    {
                        likedShared.Add("ShareTwitter");
                    }
                    else if (likeShareAction[0].Equals(visitViberEVT))
                    {
                        likedShared.Add("VisitViber");
                    }
                    else if (likeShareAction[0].Equals(visitVKEVT))
                    {
                        likedShared.Add("VisitVK");
                    }
                    else if (likeShareAction[0].Equals(visitTelegramEVT))
                    {
                        likedShared.Add("VisitTelegram");
                    }
                    else if (likeShareAction[0].Equals(visitLineEVT))
                    {
                        likedShared.Add("VisitLine");
                    }
                    else if (likeShareAction[0].Equals(defaultEVT))
                    {
                        likedShared.Add("DefaultShare");
                    }

                    // Save before reloading, because GetCheckedApp re-reads the keys from
                    // preferences; otherwise the finished action would be offered again.
                    PlayerPrefsX.SetStringArray("lajkovanoSharovano", likedShared.ToArray());
                    LoadLinksAndLikes();
                }
            }
        }
    }

    public void CheckInternetAndLoad()
    {
        LoadLinksAndLikes();
    }

    /// <summary>
    /// socialIndex picks entries in texts and socialImage, so both need at least 12 items in this
    /// order: Facebook visit, Facebook share, Twitter visit, Twitter share, Instagram visit,
    /// Instagram share, Google, Viber, VK, Telegram, Line, default.
    /// </summary>
    void LoadLinksAndLikes()
    {
        GetCheckedApp();
        int socialIndex = -1;
        if (likeShareAction[0].Equals(visitFacebookEVT))
        {
        	socialIndex = 0;
        }
        else if (likeShareAction[0].Equals(shareFacebookEVT))
        {
            socialIndex = 1;
        }
        else if (likeShareAction[0].Equals(visitTwitterEVT))
        {
        	socialIndex = 2;
        }
        else if (likeShareAction[0].Equals(shareTwitterEVT))
        {
            socialIndex = 3;
        }
        else if (likeShareAction[0].Equals(visitInstagramEVT))
        {
        	socialIndex = 4;
        }
        else if (likeShareAction[0].Equals(shareInstagramEVT))
        {
            socialIndex = 5;
        }
        else if (likeShareAction[0].Equals(googleShareEVT))
        {
        	socialIndex = 6;
        }
        else if (likeShareAction[0].Equals(visitViberEVT))
        {
        	socialIndex = 7;
        }
        else if (likeShareAction[0].Equals(visitVKEVT))
        {
        	socialIndex = 8;
        }
        else if (likeShareAction[0].Equals(visitTelegramEVT))
        {
        	socialIndex = 9;
        }
        else if (likeShareAction[0].Equals(visitLineEVT))
        {
        	socialIndex = 10;
        }
        else if (likeShareAction[0].Equals(defaultEVT))
        {
            socialIndex = 11;
        }

        // Both buttons' parents must hold a Text at child index 2. The icon sits at child 3 under
        // the hint button's parent and child 4 under the skip button's parent.
        btnForHints.transform.parent.transform.GetChild(2).GetComponent<Text>().text = texts[socialIndex];
        btnForSkips.transform.parent.transform.GetChild(2).GetComponent<Text>().text = texts[socialIndex];

        btnForHints.transform.parent.transform.GetChild(3).GetComponent<Image>().sprite = socialImage[socialIndex];
        btnForSkips.transform.parent.transform.GetChild(4).GetComponent<Image>().sprite = socialImage[socialIndex];
    }

    /// <summary>
    /// Needs LoadLinksAndLikes to have run first so that likeShareAction is filled.
    /// </summary>
    public void GoToLike()
    {
        Debug.Log("log_event go to like ");
        likeStarted = true;
        likeShareAction[0].Invoke();
    }

    /// <summary>
    /// Google invites are not marked by the pause timing, so the invite flow confirms them here and
    /// the display moves to the next pending action.
    /// </summary>
    public void ConfirmGoogleFriendsInvited()
    {
        likedShared.Add("GoogleShare");
        PlayerPrefsX.SetStringArray("lajkovanoSharovano", likedShared.ToArray());
        LoadLinksAndLikes();
    }

    /// <summary>
    /// These handlers only forward to the matching CommunicationController method.
    /// </summary>
    public void VisitFacebook()
    {
        CommunicationController.communicationController.VisitCompanyPage();
    }

    void VisitInstagram()
    {
        CommunicationController.communicationController.FollowOnInstagram();
    }

    void VisitTwitter()
    {
        CommunicationController.communicationController.FollowOnTwitter();
    }

    void VisitViber()
    {
        CommunicationController.communicationController.FollowOnViber();
    }

    void VisitVK()
    {
        CommunicationController.communicationController.FollowOnVk();
    }

    void VisitTelegram()
    {
        CommunicationController.communicationController.FollowOnTelegram();
    }

    void ShareFacebook()
    {
        CommunicationController.communicationController.FacebookShare();
    }

    void ShareInstagram()
    {
        CommunicationController.communicationController.InstagramShare();
    }

    void ShareTwitter()
    {
        CommunicationController.communicationController.TwitterShare();
    }

    public void VisitLine()
    {
        CommunicationController.communicationController.FollowOnLine();
    }

    public void GoogleShare()
    {
        CommunicationController.communicationController.CallGoogleInvite();
    }

    void DefaultShare()
    {
        CommunicationController.communicationController.DefaultShare();
    }
}
