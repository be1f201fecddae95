using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Code keypad with two layouts: digital (one char per key) and steampunk (two chars per key, one
/// placeholder object per entered key). Wrong entries reset after a delay; a correct one fires
/// onCorrect and closes the pad.
/// </summary>
public class KeypadController : MonoBehaviour
{
    public UnityEvent onCorrect;
    public UnityEvent onWrong;
    public string passCode;
    public TextMesh codeTxtField;
    /// <summary>
    /// Steampunk placeholders, one per key press; a non-empty array switches Start into steampunk
    /// mode where each key adds two characters.
    /// </summary>
    public GameObject[] crticeZaSteamPunk;

    //maxNumPlaces - za digitalni KeyPadovii
    private static int maxNumPlaces;

    //maxNumPlaces - za steampunk KeyPad
    private static int maxNumPlacesSteamPunk;

    /// <summary>
    /// Number of key presses that completes an entry; reaching it triggers checkResult.
    /// </summary>
    private int numbersInResult;
    /// <summary>
    /// Key presses since the last check or clear; indexes crticeZaSteamPunk, so it must stay below
    /// that array's length in steampunk mode.
    /// </summary>
    private int numbersEntered;
    float delay;
    private string cur;

    void Start()
    {
        maxNumPlacesSteamPunk = 8;
        delay = 1.3f;
        // Buttons start without colliders; ToFront turns them on when the pad is opened.
        DisableButtons();

        numbersEntered = 0;
        numbersInResult = passCode.Length;
        if (crticeZaSteamPunk.Length > 0)
        {
            // Steampunk keys append two characters, so a passCode of length 8 completes after 4
            // presses.
            numbersInResult = passCode.Length / 2;
        }
    }

    /// <summary>
    /// Seta pass code
    /// </summary>
    /// <param name="code"></param>
    public void SetPassCode(string code)
    {
        passCode = code;
        // Steampunk keys append two characters, so the press count is halved there, as in Start.
        numbersInResult = passCode.Length;
        if (crticeZaSteamPunk.Length > 0)
        {
            numbersInResult = passCode.Length / 2;
        }
    }

    /// <summary>
    /// Vraqa passCode
    /// </summary>
    /// <returns></returns>
    public string GetPassCode()
    {
        return passCode;
    }

    /// <summary>
    /// Ubaci broj koji je pritisnut u txtField
    /// </summary>
    /// <param name="s"></param>
    public void addTxt(string s)
    {
        // The press is counted before the check so the final digit completes the entry.
        numbersEntered++;
        codeTxtField.text += s;

        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_BUTTON);

        if (numbersEntered >= numbersInResult)
        {
            // Text comparison is exact, so checking happens once the count is reached, even if
            // earlier digits already differ.
            checkResult("digital");
            numbersEntered = 0;
        }
    }

    public void AddTextSteamPunk(string s)
    {
        // Hides the placeholder at the current index before incrementing; more presses than
        // placeholders would index past the array.
        crticeZaSteamPunk[numbersEntered].SetActive(false);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_BUTTON);
        numbersEntered++;
        codeTxtField.text += s;
        if (numbersEntered >= numbersInResult)
        {
            checkResult("steampunk");
            numbersEntered = 0;
        }
    }

    /// <summary>
    /// Funkcija koja prebacuje Kayboard izmedju
    /// aktivne i neaktivne faze, ovde se
    /// ukljucuju / iskljucuju i Collideri.
    /// </summary>
    public void ToFront()
    {
        Debug.Log("otvara se keypad");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
        BackgroundController.instance.DisableTouchFor(0.8f);
        // Disables the pad's own collider while it is in front so a tap on the closed pad does not
        // reopen it; CloseDelay turns it back on.
        GetComponent<Collider>().enabled = false;
        //enableButtons
        EnableButtons();
        GetComponent<Animator>().SetBool("Front",true);
    }

    /// <summary>
    /// Ukljucuje dugmice (digitalne i steampunk)
    /// </summary>
    public void EnableButtons()
    {
        Transform t = this.transform.GetChild(0); //za steampunk je buttons
        BoxCollider[] bc = t.transform.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider bcol in bc)
        {
            bcol.enabled = true;
        }
    }

    /// <summary>
    /// Iskljucuje dugmice (digitalne i steampunk)
    /// </summary>
    public void DisableButtons()
    {
        Transform t = this.transform.GetChild(0); //za steampunk je buttons
        BoxCollider[] bc = t.transform.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider bcol in bc)
        {
            bcol.enabled = false;
        }
    }

    /// <summary>
    /// Poziva se posle svakog pritiska na dugme da proveri da li je
    /// kod tacan. Ogranicava na onoliko mesta koliko treba kod da ima
    /// </summary>
    /// <param name="d"></param>
    public void checkResult(string d)
    {
        // Compares the whole field, so any text left from a previous entry makes the check fail.
        if (codeTxtField.text.Equals(passCode))
        {
            StartCoroutine(onCorrectDelay());
            // Buttons and touch lock at once, before onCorrectDelay fires, so no further keys land
            // during the delay.
            ForceClose();
        }
        else
        {
            cur = d;
            StartCoroutine(DeleteWithDelay());
        }
    }

    /// <summary>
    /// Poziva se kada je uneseni kod netacan.
    /// </summary>
    /// <returns></returns>
    IEnumerator DeleteWithDelay()
    {
        // Input stays locked for the delay so the wrong code remains visible before Delete clears
        // it.
        GetComponent<Collider>().enabled = false;
        DisableButtons();
        BackgroundController.instance.DisableTouch();

        yield return new WaitForSeconds(delay);

        if (cur == "steampunk")
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_WRONG_CODE); 
        }
        else
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_WRONG_CODE);
        }

        // Clearing happens before onWrong so listeners see an empty field and a zero count.
        Delete();
        Debug.Log("WRONG <<< ZVUK");
        onWrong.Invoke();
        EnableButtons();
        BackgroundController.instance.EnableTouch();

    }


    /// <summary>
    /// Poziva se kada je uneseni kod tacan.
    /// </summary>
    /// <returns></returns>
    IEnumerator onCorrectDelay()
    {
        yield return new WaitForSeconds(delay);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT); 
        // Stops the silhouette sounds after the success sound.
        SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.SILHOUETTE].StopSound();
        SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.SILHOUETTE_STEPS].StopSound();

        GetComponent<Collider>().enabled = false;
        Debug.Log("CORRECT <<< ZVUK");
        onCorrect.Invoke();
    }

    /// <summary>
    /// Ukljucuje (potrebno) koroutine koraje prisiljavaju
    /// Keyboard da se zatvori posle kasnjenja
    /// </summary>
    void ForceClose()
    {
        GetComponent<Collider>().enabled = false;
        //unable to Touch Background
        DisableButtons();
        BackgroundController.instance.DisableTouch();
        StartCoroutine(ForceCloseDelay());
    }

    /// <summary>
    /// Koroutine koja omogucava da se Keyboard
    /// zatvara posle kasnjenja.
    /// </summary>
    /// <returns></returns>
    IEnumerator ForceCloseDelay()
    {
        //tacan kod uneta se saceka kasnjenje pa se brise kod i Close animacija
        yield return new WaitForSeconds(delay);
        Delete();
        // Delete runs before the close animation so the pad reopens empty.
        GetComponent<Animator>().SetBool("Front", false);
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Funkcija koja se poziva u dugmetu za Close,
    /// omogucava da se Keyboard zatvara 0.8 sekundi.
    /// </summary>
    public void Close()
    {
        BackgroundController.instance.DisableTouchFor(0.8f);
        // CloseDelay re-enables the pad collider after 0.8 s, matching the touch lock and the
        // close animation.
        Invoke("CloseDelay",0.8f);
        DisableButtons();
        GetComponent<Animator>().SetBool("Front", false);
     }

    /// <summary>
    /// Ukljucuje Collidere, tek kada se Key
    /// joad zatvori.
    /// </summary>
    void CloseDelay()
    {
        // While a hint is playing the collider stays off, so the player cannot reopen the pad.
        if (!HintWithAssets.instance.playHint)
        {
            GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Brise sve iz txtField
    /// </summary>
    public void Delete()
    {
        foreach (GameObject g in this.crticeZaSteamPunk)
        {
            g.SetActive(true);
        }
        numbersEntered = 0;
        codeTxtField.text = string.Empty;
    }

    /// <summary>
    /// Brise Poslednji uneseni broj iz txtField
    /// </summary>
    public void BackSpace()
    {
        if (HintWithAssets.instance != null && !HintWithAssets.instance.playHint)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_BUTTON);
        }
        if (numbersEntered > 0)
        {
            numbersEntered--;
            // Each digital key adds one character, so one is removed; the count guard keeps
            // Substring from getting a negative length.
            codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - 1);
        }
    }


    /// <summary>
    /// Brise Poslednji uneseni broj iz txtField
    /// </summary>
    public void BackSpaceSteamPunk()
    {
        if (HintWithAssets.instance != null && !HintWithAssets.instance.playHint)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_BUTTON);
        }

        if (numbersEntered > 0)
        {
            numbersEntered--;

            crticeZaSteamPunk[numbersEntered].SetActive(true);
            // Steampunk keys add two characters each, so two are removed together with restoring
            // that press's placeholder.
            codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - 2);
        }
        
    }

    /// <summary>
    /// Brise sve brojeve koje su uneti od prethodnog enterovanja,
    /// a NE pokusava Clear.
    /// </summary>
    public void Clear()
    {
        if (HintWithAssets.instance != null && !HintWithAssets.instance.playHint)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_BUTTON);
        }
        if (numbersEntered > 0)
        {
            //Clearujemo samo cifre koje su unete od prethodnog Enter-a.
            codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - numbersEntered);
            numbersEntered = 0;
        }
    }

    /// <summary>
    /// Brise sve brojeve koji su uneti od prethodnog enterovanja
    /// i aktivira spomenute brojeve. Prozvedi se na KeyPadu za steampunk.
    /// </summary>
    public void SteamPunkClear()
    {
        if(HintWithAssets.instance != null &&!HintWithAssets.instance.playHint)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_BUTTON);
        }

        if (numbersEntered > 0)
        {
            //Clearujemo samo cifre koje su unete od prethodnog Enter-a.
            foreach (var s in crticeZaSteamPunk)
            {
                s.SetActive(true);
            }
            // Two characters per press, so 3 presses remove 6 characters from the end.
            codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - (numbersEntered * 2));
            numbersEntered = 0;
        }
    }

    /// <summary>
    /// Aktivira sledeci Step when Done, za deo gde 
    /// treba uneti SteamPunk kod.
    /// </summary>
    public void ActivateNextStepDoneSteamPunk()
    {
        Transform t = this.transform.GetChild(0); //za steampunk je buttons
        // Odd indices take the second character of each two-character pair; that character names
        // the child button object to activate.
        for (int i = 1; i < passCode.Length; i += 2)
        {
            t.Find(passCode[i].ToString()).GetComponent<ObjectClickEvents>().ActivateListenerOnClick(1);
        }
    }

    /// <summary>
    /// Aktivira sledeci Step when Done, za deo gde 
    /// treba uneti Digitalni kod.
    /// </summary>
    public void ActivateNextStepDoneDigital()
    {
        Transform t = this.transform.GetChild(0); //za steampunk je buttons
        Debug.Log(t.name);
        for (int i = 0; i < passCode.Length; i ++)
        {
            Debug.Log(t.Find(passCode[i].ToString()));
            // Find returns null when there is no child named after the character, so a code
            // character without a matching button would throw here.
            if (t.Find(passCode[i].ToString()).GetComponent<ObjectClickEvents>() != null)
            {
                t.Find(passCode[i].ToString()).GetComponent<ObjectClickEvents>().ActivateListenerOnClick(1);
            }
        }
    }
}
