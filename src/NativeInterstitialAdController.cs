/*
 * Shows the native interstitial from the texts and images that NativeAdsManager provides. Taps are
 * detected by raycasting from HudCamera on press and release. A tap on an ad element is reported
 * to CommunicationController after 1.5 s, and the close button or Escape reports a close; both
 * paths hide this object and ask NativeAdsManager for the next ad. If GiftScreen is active when
 * this object is enabled, the object adds itself to that screen's activeDialogs and switches
 * itself off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NativeInterstitialAdController : MonoBehaviour
{
    public static NativeInterstitialAdController nativeInterstitialAdController;
    public Image nativeAdImage;
    public Image nativeAdIcon;

    public static string tapToContinue;
    public Text xCloseButtonText;
    public Text nativeAdTitle;
    public Text nativeAdSocialContext;
    public Text nativeAdCallToActionTxt;

    public GameObject nativeAdCallToActionBtn;
    public GameObject adChoissesGameObject;

    public Camera HudCamera;
    public GameObject GiftScreen;

    private bool back;
    string raycastHitObjectName = string.Empty;
    public Button bgColiderBtn;

    public NativeInterstitialAdController()
	{
        nativeInterstitialAdController = this;
	}

    void Start()
    {
        // GameObject.Find only returns active objects, so if GiftScreen is inactive at Start this
        // stays null and the deferral in OnEnable never happens.
        GiftScreen = GameObject.Find("GiftScreen");

        nativeAdImage.preserveAspect = true;
        nativeAdIcon.preserveAspect = true;

        xCloseButtonText.transform.GetComponent<Button>().onClick.AddListener(delegate () { CloseNativeAd(); });
        bgColiderBtn.onClick.AddListener(delegate () { DoNothing(); });
    }

    private void OnEnable()
    {
        if (GiftScreen != null && GiftScreen.activeSelf)
        {
            GiftScreen.GetComponent<OnStart>().activeDialogs.Add(this.gameObject);
            // Deactivating here runs OnDisable, which sets BackButton.listenEscape back to true.
            this.gameObject.SetActive(false);
        }
        else
        {
            xCloseButtonText.text = tapToContinue;
            // Escape handling moves to this object while the ad is up, and OnDisable gives it
            // back. Escape only closes the ad once backBtn has run 0.8 s later.
            BackButton.listenEscape = false;
            back = false;
            Invoke("backBtn",0.8f);              
        }
    }

    void backBtn()
    {
        back = true;
    }
    private void OnDisable()
    {
        BackButton.listenEscape = true;
    }

    void DoNothing()
    {
        Debug.LogError("----> DoNothing called from NativeInterstitialAdController");
    }

    // Update is called once per frame
    void Update()
    {
        // A tap counts only if press and release hit objects with the same name. Because names are
        // compared, two objects sharing a name also match, and two misses compare equal as empty
        // strings.
        if (Input.GetMouseButtonDown(0))
        {
            raycastHitObjectName = RaycastFunct2DCamera(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (raycastHitObjectName == RaycastFunct2DCamera(Input.mousePosition))
            {
                ObjectClicked(raycastHitObjectName);
            }
        }

        if (Input.GetKeyUp(KeyCode.Escape)){
            if(back){
                CloseNativeAd();
                back=false;
            }
        }

    }

    private string RaycastFunct2DCamera(Vector3 tach)
    {
        RaycastHit hit;
        Ray ray = HudCamera.ScreenPointToRay(tach + Vector3.forward * 4.71f);
        // Hits only colliders within 30 units along the ray; the result is the hit transform's
        // name, or empty when nothing is hit.
        if (Physics.Raycast(ray, out hit, 30f))
        {
            return hit.transform.name;
        }
        else
        {
            return string.Empty;
        }
    }

    private void ObjectClicked(string clickedObjectName)
    {
        if (clickedObjectName == nativeAdImage.gameObject.name
            || clickedObjectName == nativeAdIcon.gameObject.name
            || clickedObjectName == nativeAdCallToActionBtn.gameObject.name
            ||  clickedObjectName == nativeAdTitle.gameObject.name
            || clickedObjectName == nativeAdSocialContext.gameObject.name)
        {
            // Restarting the coroutine means repeated taps within 1.5 s give a single click
            // report.
            StopCoroutine("CallNativeAdClickedWithDelay");
            StartCoroutine("CallNativeAdClickedWithDelay");
        }
        else if (clickedObjectName == "close_button")
        {
            xCloseButtonText.transform.GetComponent<Button>().onClick.Invoke();
        }
    }

    public void ActiveNativeAd(bool activate)
    {
        if (activate)
        {
            xCloseButtonText.text = tapToContinue;
            nativeAdTitle.text = NativeAdsManager.NativeAdTitle;
            nativeAdSocialContext.text = NativeAdsManager.NativeAdSocialContext;
            nativeAdCallToActionTxt.text = NativeAdsManager.NativeAdCallToAction;

            // The texts are filled at once, but the object turns on 0.02 s later.
            Invoke("SetThisActive", 0.02f);
        }
        else
        {
            this.gameObject.SetActive(false);
            // Every hide through this branch schedules loading the next ad.
            NativeAdsManager.nativeAdsManager.LoadNextNative();
        }
    }

    public void SetThisActive()
    {
        this.gameObject.SetActive(true);
    }

    private void NativeAdClicked()
    {
		CommunicationController.communicationController.NativeInterstitialClicked();

        ActiveNativeAd(false);
    }


    IEnumerator CallNativeAdClickedWithDelay()
    {
        yield return new WaitForSeconds(1.5f);
        NativeAdClicked();
    }

    public void NativeAdCTAClicked()
    {
        Debug.LogError("----> NativeAdCTAClicked");

        CommunicationController.communicationController.NativeInterstitialClicked();

        ActiveNativeAd(false);
    }

    public void CloseNativeAd()
    {
		CommunicationController.communicationController.NativeInterstitialAdClosed("arg");


        ActiveNativeAd(false);
       
    }

    public void SetImageIcon(Texture2D tex)
    {
        // The sprite covers the whole texture with a centered pivot at 100 pixels per unit.
        nativeAdIcon.sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100.0f);
    }

    public void SetNativeImage(Texture2D tex)
    {
        nativeAdImage.sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100.0f);
    }
}
