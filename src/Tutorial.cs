/*
 * Steps through a list of dialog events: the first fires on start, and each later one fires when
 * the static clickOnBackground flag is set and the click delay has passed. After the last one,
 * onAllFinishedDialogs fires and the object turns itself off. Localized strings held in static
 * fields are copied into the Text fields at start and every frame. Enabling shows a LevelUI child
 * after a short wait, and disabling hides it.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {

    public static Tutorial instance;
    public UnityEvent onAllFinishedDialogs;
    public UnityEvent[] dialogs;
    /// <summary>
    /// Index of the dialog fired last; set to 0 in Start and not reset when the object is
    /// re-enabled.
    /// </summary>
    private int index;

    /// <summary>
    /// Set by Delay 0.3 s after enabling or advancing, so quick taps do not skip dialogs.
    /// </summary>
    private bool canClick;

    /// <summary>
    /// When set, no dialog fires on start and enabling does not show the LevelUI child.
    /// </summary>
    public bool gym;

    public static string dialog1;
    public static string dialog2;
    public static string dialog3;
    public static string dialog4;
    public static string dialog5;
    public static string dialog6;
    public static string dialog7;
    public static string dialog8;
    public static string dialog9;
    public static string dialog10;
    public static string dialog11;
    public static string dialog12;
    public static string dialog13;

    public Text txt1;
    public Text txt2;
    public Text txt3;
    public Text txt4;
    public Text txt5;
    public Text txt6;
    public Text txt7;
    public Text txt8;
    public Text txt9;
    public Text txt10;
    public Text txt11;
    public Text txt12;
    public Text txt13;

    public static string tapToContinue;
    public Text tapToContinueText;

    /// <summary>
    /// Set from outside this class; a click made while canClick is false stays pending and is taken
    /// once the delay ends.
    /// </summary>
    public static bool clickOnBackground;

    void Start()
    {
        instance = this;
        GetComponent<Canvas>().worldCamera = Camera.main;
        clickOnBackground = false;
        if (!gym)
        {
            dialogs[0].Invoke();
        }
        index = 0;

        if(tapToContinueText != null)
        {
            tapToContinueText.text = tapToContinue;
        }
        if (txt1 != null)
        {
            txt1.text = dialog1;
        }
        if (txt2 != null)
        {
            txt2.text = dialog2;
        }
        if (txt3 != null)
        {
            txt3.text = dialog3;
        }
        if (txt4 != null)
        {
            txt4.text = dialog4;
        }
        if (txt5 != null)
        {
            txt5.text = dialog5;
        }
        if (txt6 != null)
        {
            txt6.text = dialog6;
        }
        if (txt7 != null)
        {
            txt7.text = dialog7;
        }
        if (txt8 != null)
        {
            txt8.text = dialog8;
        }
        if (txt9 != null)
        {
            txt9.text = dialog9;
        }
        if (txt10 != null)
        {
            txt10.text = dialog10;
        }
        if (txt11 != null)
        {
            txt11.text = dialog11;
        }
        if (txt12 != null)
        {
            txt12.text = dialog12;
        }
        if (txt13 != null)
        {
            txt13.text = dialog13;
        }
    }

    void OnEnable()
    {
        if(!gym)
        {
            // In gym mode, neither the LevelUI child nor the click delay is scheduled here.
            Invoke("OnEnableF", 0.02f);
        }
    }

    private void OnEnableF()
    {
        LevelController.instance.LevelUI.transform.GetChild(7).gameObject.SetActive(true);
        Invoke("Delay", 0.3f);
    }

    void OnDisable()
    {
        canClick = false;
        LevelController.instance.LevelUI.transform.GetChild(7).gameObject.SetActive(false);
        // Drops a pending OnEnableF or Delay, so canClick stays false until the next enable.
        CancelInvoke();
    }

	// Update is called once per frame
	void Update ()
    {
        if (tapToContinueText != null)
        {
            tapToContinueText.text = tapToContinue;
        }
        if (txt1 != null)
        {
            txt1.text = dialog1;
        }
        if (txt2 != null)
        {
            txt2.text = dialog2;
        }
        if (txt3 != null)
        {
            txt3.text = dialog3;
        }
        if (txt4 != null)
        {
            txt4.text = dialog4;
        }
        if (txt5 != null)
        {
            txt5.text = dialog5;
        }
        if (txt6 != null)
        {
            txt6.text = dialog6;
        }
        if (txt7 != null)
        {
            txt7.text = dialog7;
        }
        if (txt8 != null)
        {
            txt8.text = dialog8;
        }
        if (txt9 != null)
        {
            txt9.text = dialog9;
        }
        if (txt10 != null)
        {
            txt10.text = dialog10;
        }
        if (txt11 != null)
        {
            txt11.text = dialog11;
        }
        if (txt12 != null)
        {
            txt12.text = dialog12;
        }
        if (txt13 != null)
        {
            txt13.text = dialog13;
        }

        if (clickOnBackground && canClick)
        {
            clickOnBackground = false;
            index++;
            // With three dialogs, the third accepted click makes index 3 and ends the sequence.
            if (index < dialogs.Length)
            {
                canClick = false;
                Invoke("Delay", 0.3f);
                dialogs[index].Invoke();
            }
            else
            {
                onAllFinishedDialogs.Invoke();
                gameObject.SetActive(false);
            }
        }

        // Keeps zoom off every frame while the parent object has that clone name.
        if (transform.parent.gameObject.name == "2(Clone)")
        {
            TouchController.zoomEnabled = false;
        }
    }

    void Delay()
    {
        canClick = true;
    }

    public void DisableListenerOnAllFinishedDialogs(int index)
    {
        // Turns off the persistent listener at the given position of onAllFinishedDialogs.
        onAllFinishedDialogs.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    public void OnDisableHint()
    {
        // Ends the sequence at once, skipping any remaining dialogs.
        onAllFinishedDialogs.Invoke();
        gameObject.SetActive(false);
    }

}
