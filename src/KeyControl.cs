/*
 * A code keypad. Presses append characters to a TextMesh, and once the expected number of entries
 * is in, checkResult compares the text with passCode. A match calls onCorrect after delay seconds
 * and closes the pad. A miss locks the pad, the buttons and background touch for delay seconds,
 * then clears and unlocks them. When crticeZaSteamPunk has objects, each entry hides one of them
 * and counts as two characters, so the entry count is half the code length; the buttons are
 * BoxColliders under the first child and stay off until ToFront.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class KeyControl : MonoBehaviour {
    public UnityEvent onCorrect;
    public string passCode;
    public TextMesh codeTxtField;
    public GameObject[] crticeZaSteamPunk;
    int numbersInResult;
    int numbersEntered;
    float delay;

    // Use this for initialization
    void Start () {

        delay = 1.3f;
        DisableButtons();
        numbersEntered = 0;
        numbersInResult = passCode.Length;
        // Steampunk entries are two characters each, so a 6-character code needs 3 entries.
        if (crticeZaSteamPunk.Length > 0)
        {
            numbersInResult = passCode.Length/2;
        }
		
	}


    /// <summary>
    /// Halves the length in steampunk mode, as Start does.
    /// </summary>
    public void SetPassCode(string code)
    {
        
        passCode = code;
        numbersInResult = passCode.Length;
        if (crticeZaSteamPunk.Length > 0)
        {
            numbersInResult = passCode.Length/2;
        }
    }

    public string GetPassCode()
    {
        return passCode;
    }
	 
	/// <summary>
	/// After the last expected entry the text is checked and the count reset; the text itself is
	/// cleared later by Delete.
	/// </summary>
	public void addTxt (string s){
        
        
        numbersEntered++;
        codeTxtField.text += s;
        if (numbersEntered >= numbersInResult)
        {
            checkResult();
            
            numbersEntered = 0;
        }
    }

    public void AddTextSteamPunk(string s)
    {
        // Hides the indicator at the current entry position before counting it, so
        // BackSpaceSteamPunk can show that same one again.
        crticeZaSteamPunk[numbersEntered].SetActive(false);
        numbersEntered++;
        codeTxtField.text += s;
        if (numbersEntered >= numbersInResult)
        {
            checkResult();
           
            numbersEntered = 0;
        }
    }

    public void ToFront(){
		EnableButtons ();
		GetComponent<Animator>().SetBool("Front", true);
	}

	public void EnableButtons(){
		// Needs at least one child; the BoxColliders under it are the keypad buttons.
		Transform child = this.transform.GetChild(0);

		BoxCollider[] boxColliders = child.transform.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider c in boxColliders){
			c.enabled = true;
		}
	}

	public void DisableButtons(){
		Transform child = this.transform.GetChild(0);

		BoxCollider[] boxColliders = child.transform.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider c in boxColliders){
			c.enabled = false;
		}
	}
		

	public void checkResult(){
		// Compares the whole typed text, so in steampunk mode passCode holds both characters of
		// every entry.
		if (codeTxtField.text.Equals (passCode)) {
			Debug.Log ("Tacno");
            StartCoroutine(onCorrectDelay());
            ForceClose();

        } else {
            StartCoroutine(DeleteWithDelay());
        }
	}

    IEnumerator DeleteWithDelay()
    {
        // Blocks all input during the delay so the wrong code stays visible and nothing can be
        // typed over it.
        GetComponent<Collider>().enabled = false;
        DisableButtons();
        BackgroundController.instance.DisableTouch();
        yield return new WaitForSeconds(delay);
        this.Delete();        
        GetComponent<Collider>().enabled = true;
        EnableButtons();
        BackgroundController.instance.EnableTouch();
    }

    IEnumerator onCorrectDelay()
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Collider>().enabled = false;
        onCorrect.Invoke();
    }

    /// <summary>
    /// Locks input at once; ForceCloseDelay clears the text and plays the closing animation after
    /// delay seconds.
    /// </summary>
    void ForceClose()
    {
        GetComponent<Collider>().enabled = false;
        DisableButtons();
        BackgroundController.instance.DisableTouch();
        StartCoroutine(ForceCloseDelay());
    }

    IEnumerator ForceCloseDelay()
    {
        yield return new WaitForSeconds(delay);
        Delete();
        GetComponent<Animator>().SetBool("Front", false);          
        yield return new WaitForSeconds(1f);
    }

    public void Close()
    {
        Delete();
        DisableButtons();
        GetComponent<Animator>().SetBool("Front", false);
        
    }

	/// <summary>
	/// Shows all steampunk indicators again and resets both the count and the text.
	/// </summary>
	public void Delete(){
        foreach (GameObject gameObject in crticeZaSteamPunk)
        {
            gameObject.SetActive(true);
        }
        numbersEntered = 0;
		codeTxtField.text = string.Empty;

	}

	public void BackSpace(){
		if (numbersEntered > 0) {
            numbersEntered--;
            // Removes one character per entry; the count guard keeps this from running with no
            // entries.
            codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - 1);
		}
	}

    public void BackSpaceSteamPunk()
    {
        if (numbersEntered > 0)
        {
            numbersEntered--;
            crticeZaSteamPunk[numbersEntered].SetActive(true);
            // Removes the two characters of the last steampunk entry, matching the indicator shown
            // again above.
            codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - 2);
        }
    }
}
