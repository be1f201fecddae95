/*
 * Runs a keypad puzzle: ToFront brings the keypad forward and turns on its button colliders, each
 * addTxt call appends a character to the display, and once four characters have been entered
 * checkResult compares the whole display text with every entry of passCode. On a match it waits
 * delay seconds, fires onCorrect and slides the keypad back. On a miss it locks the buttons and
 * background touch for the same delay, plays a wrong-code sound and clears the display.
 * numbersEntered counts only the characters typed since the last clear, and BackSpace and Clear
 * use it to trim the display.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Events;
public class KeypadMorePass : MonoBehaviour
{
    public HintWithAssets hintScript;
    public UnityEvent onCorrect;
    public string[] passCode;
    public TextMesh codeTxtField;
    /// <summary>
    /// Code length that triggers a check; Start sets it to 4, so the fourth key press always runs
    /// checkResult.
    /// </summary>
    private int numbersInResult;
    private int numbersEntered;
    /// <summary>
    /// Seconds that both outcomes wait before acting; Start sets it to 1.3.
    /// </summary>
    private float delay;

    void Start()
    {
   
        delay = 1.3f;
        DisableButtons();
        numbersEntered = 0;
        numbersInResult = 4;
    }

    public void addTxt(string s)
    {
        numbersEntered++;
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_BUTTON);
        codeTxtField.text = codeTxtField.text + s;
        // The counter is reset right after the check, so typing can continue at once, while the
        // display text is cleared later by the delayed coroutines.
        if (numbersEntered >= numbersInResult)
        {
            checkResult();
            numbersEntered = 0;
        }
    }

    public void ToFront()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
        // Turns off the keypad's own collider so clicks reach the buttons instead of re-triggering
        // ToFront.
        this.GetComponent<Collider>().enabled = false;
        EnableButtons();
        this.GetComponent<Animator>().SetBool("Front", true);

    }

    public void EnableButtons()
    {
        Transform buttons = this.transform.GetChild(0);
        BoxCollider[] buttonList = buttons.transform.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider b in buttonList)
        {
            b.enabled = true;
        }
    }

    public void DisableButtons()
    {
        Transform buttons = this.transform.GetChild(0);
        BoxCollider[] buttonList = buttons.transform.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider b in buttonList)
        {
            b.enabled = false;
        }
    }

    /// <summary>
    /// Clear plays the keypad sound and trims the typed digits; afterwards only the BoxCollider
    /// equal to c stays enabled.
    /// </summary>
    public void ClearAndDisableBtnsExcept(Collider c)
    {
        Clear();
        Transform buttons = this.transform.GetChild(0);
        BoxCollider[] buttonList = buttons.transform.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider b in buttonList)
        {
            b.enabled = c == b;
        }
    }

    /// <summary>
    /// Compares the entire display string, so any text already in codeTxtField before typing began
    /// takes part in the comparison.
    /// </summary>
    public void checkResult()
    {
        foreach (string s in passCode)
        {

            if (codeTxtField.text.Equals(s))
            {
                Debug.Log("Tacno");
                StartCoroutine(onCorrectDelay());
                ForceClose();
                return;

            }
        }

        StartCoroutine(DeleteWithDelay());
        return;
    }

    IEnumerator DeleteWithDelay()
    {
        // Buttons and background touch stay locked for the whole delay, so the wrong code remains
        // visible and no input arrives until the display is cleared.
        this.GetComponent<Collider>().enabled = false;
        DisableButtons();
        BackgroundController.instance.DisableTouch();
        yield return new WaitForSeconds(delay);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_WRONG_CODE);
        Delete();
        EnableButtons();
        BackgroundController.instance.EnableTouch();
    }

    IEnumerator onCorrectDelay()
    {
        yield return new WaitForSeconds(delay);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        this.GetComponent<Collider>().enabled = false;
        onCorrect.Invoke();
    }

    /// <summary>
    /// Runs alongside onCorrectDelay; both wait the same delay, so the display clears and the
    /// keypad slides back as onCorrect fires.
    /// </summary>
    void ForceClose()
    {
        this.GetComponent<Collider>().enabled = false;
        DisableButtons();
        BackgroundController.instance.DisableTouch();
        StartCoroutine(ForceCloseDelay());


    }

    IEnumerator ForceCloseDelay()
    {
        yield return new WaitForSeconds(delay);
        Delete();
        this.GetComponent<Animator>().SetBool("Front", false);

        yield return new WaitForSeconds(1f);
    }


    public void Close()
    {
        // Re-enables the keypad's own collider so a later click can bring it forward again through
        // ToFront.
        this.GetComponent<Collider>().enabled = true;
        DisableButtons();
        this.GetComponent<Animator>().SetBool("Front", false);
    }

    public void Delete()
    {
        numbersEntered = 0;
        codeTxtField.text = string.Empty;
    }

    public void BackSpace()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_BUTTON);
        // Guarded by the counter, so text that was on the display before typing started cannot be
        // erased. For example, with "12" typed over an empty field, two presses empty it and a
        // third does nothing.
        if (numbersEntered > 0)
        {
            numbersEntered--;
            codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - 1);

        }
    }

    public void Clear()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_BUTTON);
        if (numbersEntered > 0)
        {
            // Removes only the last numbersEntered characters. For example, with a display of "12"
            // and a counter of 2, Substring(0, 0) leaves an empty string.
            codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - (numbersEntered));
            numbersEntered = 0;
        }
    }

    public void ActivateHintEventActions()
    {
        // Each ObjectClickEvents found under this object gets the handler, so a click on any of
        // them advances the hint by one step.
        ObjectClickEvents[] oEvs = gameObject.GetComponentsInChildren<ObjectClickEvents>();
        foreach (var click in oEvs)
        {
            click.onClick.AddListener(HandleUnityAction);
        }

    }

    void HandleUnityAction()
    {
        hintScript.SetNextStepDone();

    }


}
