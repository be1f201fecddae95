/*
 * Controls the help screen's hint and skip buttons, using counts stored in PlayerPrefs under
 * "hintsLeft" and "skipsLeft". Each time the screen is enabled, Load deselects any selected asset
 * bar item, then updates both buttons' texts, counts and which Inspector-wired click listeners are
 * active. AddHints and AddSkips change the stored counts, refresh the screen and trigger an
 * autosave. ActivateShopFromHere and ReturnShop switch the close button between two sets of
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpScreen : MonoBehaviour
{
    public GameObject ShopScreen;
    public GameObject close;
    public static HelpScreen instance;

    public Button useHintBtn;
    public Button useSkipBtn;

    public static string useHint;
    public static string useSkip;

    public static string getMoreHints;
    public static string getMoreSkips;

    private void Awake()
    {
        // The most recently awakened instance becomes the shared static reference.
        instance = this;
    }

    private void OnEnable()
    {
        if (AssetBar.selected != null)
        {
            AssetBar.selected.GetComponent<AssetBarItem>().Deactivate();
        }
        Load();
    }

    public void Load()
    {
        // The hint button is made non-interactive while either hint component is playing a hint;
        // nothing here makes it interactive again.
        if (HintWithAssets.instance != null && HintWithAssets.instance.playHint)
            useHintBtn.interactable = false;
        else if(HintWihtAssetLIST.instance!=null && HintWihtAssetLIST.instance.playHint)
            useHintBtn.interactable = false;


        CheckHintsLeft();
        CheckSkipsLeft();
    }

    private void CheckHintsLeft()
    {
        // A missing key reads as 0, so a new player sees the "get more" state. With a count above
        // 0, persistent listener 2 runs and 1 and 3 are off; at 0 or below, only listener 1 runs.
        if (PlayerPrefs.GetInt("hintsLeft") > 0)
        {
            useHintBtn.onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
            useHintBtn.onClick.SetPersistentListenerState(2, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            useHintBtn.onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.Off);

            useHintBtn.GetComponentInChildren<Text>(true).text = useHint;

            // The count label is found by child position (child 7, then its child 1), so changing
            // the button's child order breaks this lookup.
            useHintBtn.transform.GetChild(7).transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("hintsLeft").ToString();
        }
        else
        {
            useHintBtn.onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            useHintBtn.onClick.SetPersistentListenerState(2, UnityEngine.Events.UnityEventCallState.Off);
            useHintBtn.onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.Off);

            useHintBtn.GetComponentInChildren<Text>(true).text = getMoreHints;
            useHintBtn.transform.GetChild(7).transform.GetChild(1).GetComponent<Text>().text = "0";
        }

    }


    private void CheckSkipsLeft()
    {
        if (PlayerPrefs.GetInt("skipsLeft") > 0)
        {
            useSkipBtn.onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
            useSkipBtn.onClick.SetPersistentListenerState(2, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            // Unlike the hint button, the skip button has listeners 2 and 3 both on when skips
            // remain.
            useSkipBtn.onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.RuntimeOnly);

            useSkipBtn.GetComponentInChildren<Text>(true).text = useSkip;
            useSkipBtn.transform.GetChild(7).transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("skipsLeft").ToString();
        }
        else
        {
            useSkipBtn.onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            useSkipBtn.onClick.SetPersistentListenerState(2, UnityEngine.Events.UnityEventCallState.Off);
            useSkipBtn.onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.Off);

            useSkipBtn.GetComponentInChildren<Text>(true).text = getMoreSkips;
            useSkipBtn.transform.GetChild(7).transform.GetChild(1).GetComponent<Text>().text = "0";
        }
    }


    public void AddHints(int i)
    {
        int count = PlayerPrefs.GetInt("hintsLeft");
        // The sum is stored unchecked, so a negative argument subtracts; Load then refreshes both
        // buttons before the autosave.
        PlayerPrefs.SetInt("hintsLeft", count + i);
        Load();
        GPlaySkripta.gPlaySkripta.AutoSave();
    }

    public void AddSkips(int i)
    {
        int count = PlayerPrefs.GetInt("skipsLeft");
        PlayerPrefs.SetInt("skipsLeft", count + i);
        Load();
        GPlaySkripta.gPlaySkripta.AutoSave();
    }

    public void ActivateShopFromHere(string location)
    {
        ShopScreen.SetActive(true);
        gameObject.SetActive(false);
        // Listener 0 on the close button is turned off and listeners 3 and 4 are turned on while
        // the shop is open from this screen; ReturnShop turns them back.
        close.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
        close.GetComponent<Button>().onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        close.GetComponent<Button>().onClick.SetPersistentListenerState(4, UnityEngine.Events.UnityEventCallState.RuntimeOnly);

        // The location string is passed on to be counted as where the shop was opened from.
        CommunicationController.communicationController.CountShopOpened(location);

    }
    public void ReturnShop()
    {
        close.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        close.GetComponent<Button>().onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.Off);
        close.GetComponent<Button>().onClick.SetPersistentListenerState(4, UnityEngine.Events.UnityEventCallState.Off);

    }
}
