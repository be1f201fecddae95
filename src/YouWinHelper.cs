/*
 * Shows either the continue button or the free-hint button on the win screen, depending on
 * connectivity and rewarded video availability. Continue is the default; free hint replaces it
 * only when the network is reachable and VideoController reports ready ads.
 */
using UnityEngine;

public class YouWinHelper : MonoBehaviour {

	public static YouWinHelper instance;

    public GameObject freeHint;
    public GameObject continueBtn;


	/// <summary>
	/// The singleton is assigned in the constructor, not in Awake.
	/// </summary>
	public YouWinHelper(){
		instance = this;
        Debug.Log("NO CONNECTION");
	}

    public void CheckAd()
    {
        continueBtn.SetActive(true);
        freeHint.SetActive(false);
        Debug.Log("NO AD");
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("NO CONNECTION");
            continueBtn.SetActive(true);
            freeHint.SetActive(false);
        }
        else
        {
            Debug.Log("CONNECTION");
            if (VideoController.videoController.AreVideoAdsReady())
            {
                continueBtn.SetActive(false);
                freeHint.SetActive(true);
                Debug.Log("AD");
            }
            else
            {
                continueBtn.SetActive(true);
                freeHint.SetActive(false);
                Debug.Log("NO AD");
            }
        }
    }
}
