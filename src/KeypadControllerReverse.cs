/*
 * Runs a code keypad where some digit keys start with a hidden face and enter as "?" in the
 * display until revealed. ToFront opens it and enables the key colliders. Each AddTextSteamPunk
 * press hides one dash object and appends to both the shown text and realInput. Once enough
 * presses arrive, checkResult compares realInput with passCode: a match fires onCorrect after a
 * second and closes the keypad, a mismatch locks input for a second and then clears it. Hidden
 * digits are revealed by delayed coroutines that swap in the sprite stored at the same list index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class KeypadControllerReverse : MonoBehaviour {
	public UnityEvent onCorrect;
	public string passCode;
	public TextMesh codeTxtField;
	public GameObject[] crticeZaSteamPunk;
	
	/// <summary>
	/// The digits actually typed, while codeTxtField may show "?" in their place.
	/// </summary>
	private string realInput;
	/// <summary>
	/// Presses that complete a code. It is halved when dash objects exist because each entry is two
	/// characters, e.g. passCode " 3 5 9" of length 6 needs 3 presses.
	/// </summary>
	private int numbersInResult;
	private int numbersEntered;
	/// <summary>
	/// Parallel to realSprite: hidden digit i is revealed with realSprite[i], so both lists must
	/// lose the same index together.
	/// </summary>
	private List<string> hidenNumbers;
	public List<Sprite> realSprite;

	void Start () {
		hidenNumbers = new List<string>();
		// Stored with a leading space to match the two-character strings keys pass to
		// AddTextSteamPunk.
		hidenNumbers.Add(" 1");
		hidenNumbers.Add(" 2");
		hidenNumbers.Add(" 4");
		hidenNumbers.Add(" 6");
		hidenNumbers.Add(" 7");
		hidenNumbers.Add(" 8");
		hidenNumbers.Add(" 0");
		DisableButtons();
		numbersEntered = 0;
		numbersInResult = passCode.Length;
		if (crticeZaSteamPunk.Length > 0) {
			numbersInResult = passCode.Length / 2;
		}
	}

	public void SetPassCode(string code) {
		passCode = code;
		// Halves for the dash layout, as Start does.
		numbersInResult = passCode.Length;
		if (crticeZaSteamPunk.Length > 0) {
			numbersInResult = passCode.Length / 2;
		}
	}

	public string GetPassCode() {
		return passCode;
	}

	public void RemoveHidenNumber(string s) {
		// The four RemoveHidenNumber variants differ only in delay: 1, 2.4, 3.8 and 5.2 seconds.
		StartCoroutine(RemoveHidenNumDeley(s, 1f));
	}

	public void RemoveHidenNumberAfter(string s) {
		StartCoroutine(RemoveHidenNumDeley(s, 2.4f));
	}

	public void RemoveHidenNumberAfterTwo(string s) {
		StartCoroutine(RemoveHidenNumDeley(s, 3.8f));
	}

	public void RemoveHidenNumberAfterThree(string s) {
		StartCoroutine(RemoveHidenNumDeley(s, 5.2f));
	}


	/// <summary>
	/// Finds the key under the first child by its bare digit name, sets its real sprite, and
	/// removes index i from both lists so later indices stay aligned. A digit that is not hidden,
	/// or is already revealed, changes nothing.
	/// </summary>
	IEnumerator RemoveHidenNumDeley(string s,float delay) {
		yield return new WaitForSeconds(delay);
		Transform gumb = transform.GetChild(0);
		
		for (int i = 0; i < hidenNumbers.Count; i++) {
			if (hidenNumbers[i].Equals(" " + s)) {
				hidenNumbers.RemoveAt(i);
				gumb.Find(s).GetComponent<SpriteRenderer>().sprite = realSprite[i];
				realSprite.RemoveAt(i);
				break;
			}
		}
	}

	public void AddTextSteamPunk(string s) {
		// The press count picks the next dash to hide, in order.
		crticeZaSteamPunk[numbersEntered].SetActive(false);
		numbersEntered++;
		// " ?" is two characters like " 3", so the two-character backspaces stay aligned with
		// realInput.
		codeTxtField.text += hidenNumbers.Contains(s) ? " ?" : s;
		realInput += s;
		Debug.Log(s);
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_BUTTON);
		// Only the counter resets here; text and realInput stay until Delete runs after a wrong
		// code.
		if (numbersEntered >= numbersInResult) {
			checkResult();
			numbersEntered = 0;
		}
	}

	public void EnableButtons() {
		Transform gumb = transform.GetChild(0);
		BoxCollider[] poljeGumbici = gumb.transform.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider b in poljeGumbici) {
			b.enabled = true;
		}
	}

	public void DisableButtons() {
		Transform gumb = transform.GetChild(0);
		BoxCollider[] poljeGumbici = gumb.transform.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider b in poljeGumbici) {
			b.enabled = false;
		}
	}

	/// <summary>
	/// Blocks background touch for 0.8 s and turns off the keypad's own collider so taps reach the
	/// keys.
	/// </summary>
	public void ToFront() {
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
		BackgroundController.instance.DisableTouchFor(0.8f);
		GetComponent<Collider>().enabled = false;
		EnableButtons();
		GetComponent<Animator>().SetBool("Front", true);
	}

	public void checkResult() {
		Debug.Log(realInput);
		Debug.Log(passCode.ToString());
		if (realInput.Equals(passCode)) {
			Debug.Log("Tacno");
			StartCoroutine(onCorrectDelay());
			ForceClose();
		} else {
			StartCoroutine(DeleteWithDelay());
		}
	}

	IEnumerator onCorrectDelay() {
		// The hint button locks at once, while the sound and event come after one second.
		HintWithAssets.instance.SetHintBtnInteractive(false);
		yield return new WaitForSeconds(1f);
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
		onCorrect.Invoke();
	}

	/// <summary>
	/// The keypad's own collider stays off afterwards because the keypad is still open; only the
	/// keys and the background are re-enabled.
	/// </summary>
	IEnumerator DeleteWithDelay() {
		GetComponent<Collider>().enabled = false;
		DisableButtons();
		BackgroundController.instance.DisableTouch();
		yield return new WaitForSeconds(1f);
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_WRONG_CODE);
		Delete();
		EnableButtons();
		BackgroundController.instance.EnableTouch();
	}

	void ForceClose() {
		GetComponent<Collider>().enabled = false;
		DisableButtons();
		BackgroundController.instance.DisableTouch();
		StartCoroutine(ForceCloseDelay());
	}

	IEnumerator ForceCloseDelay() {
		yield return new WaitForSeconds(1f);
		GetComponent<Animator>().SetBool("Front", false);
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Re-enables the keypad's own collider so it can be tapped to open again.
	/// </summary>
	public void Close() {
		GetComponent<Collider>().enabled = true;
		DisableButtons();
		GetComponent<Animator>().SetBool("Front", false);
	}

	public void Delete() {
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_BUTTON);
		foreach (GameObject go in crticeZaSteamPunk) {
			go.SetActive(true);
		}
		numbersEntered = 0;
		realInput = string.Empty;
		codeTxtField.text = string.Empty;
	}

	public void BackSpace() {
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_BUTTON);
		// Removes one character, for layouts whose entries are single characters.
		if (numbersEntered > 0) {
			numbersEntered--;
			codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - 1);
			realInput = realInput.Substring(0, realInput.Length - 1);
		}
	}

	/// <summary>
	/// Removes the two-character entry and shows its dash again.
	/// </summary>
	public void BackSpaceSteamPunk() {
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STEAMPUNK_KEYPAD_BUTTON);
		if (numbersEntered > 0) {
			numbersEntered--;
			crticeZaSteamPunk[numbersEntered].SetActive(true);
			codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - 2);
			realInput = realInput.Substring(0, realInput.Length - 2);
		}
	}

	public void SteamPunkClear() {
		if (numbersEntered > 0) {
			foreach (GameObject go in crticeZaSteamPunk) {
				go.SetActive(true);
			}
			// Removes every entry of this attempt, e.g. 2 presses trim 4 characters from both
			// strings. Unlike the other clears, it plays no sound.
			codeTxtField.text = codeTxtField.text.Substring(0, codeTxtField.text.Length - numbersEntered *2);
			realInput = realInput.Substring(0, realInput.Length - numbersEntered * 2);
			numbersEntered = 0;
		}
	}

	public void HintDelete() {
		// Cancels pending hidden-digit reveals and wrong-code resets before clearing, and gives
		// back the keys and background touch that a cancelled reset had locked.
		CancelInvoke();
		StopAllCoroutines();
		foreach (GameObject go in crticeZaSteamPunk) {
			go.SetActive(true);
		}
		numbersEntered = 0;
		realInput = string.Empty;
		codeTxtField.text = string.Empty;
		EnableButtons();
		BackgroundController.instance.EnableTouch();
	}

	public void ActivateNextStepDoneSteamPunk() {
		Transform gumb = transform.GetChild(0);
		// Odd indices hold the digit after each space, e.g. " 3 5" reads '3' and '5', and it
		// enables listener 1 on each matching key.
		for (int i = 1; i < passCode.Length; i += 2) {
			gumb.Find(passCode[i].ToString()).GetComponent<ObjectClickEvents>().ActivateListenerOnClick(1);
		}
	}
}
