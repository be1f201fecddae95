/*
 * Bundles small actions meant to be wired to events. It fires inspector events on enable and
 * disable and can skip one enable event. It keeps the object pinned to a destination transform
 * every frame and moves it to targets now or after a delay. It also freezes and resumes time,
 * toggles the tutorial, level camera and zoom, and decides at level start between the tutorial
 * hint and the level's start actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class OnEnableOnDisable : MonoBehaviour {
	public UnityEvent onEnableEvent;
	public UnityEvent onDisableEvent;
	private bool once1;
	private bool once2;
	/// <summary>
	/// Skips the next enable event once and clears itself on that enable.
	/// </summary>
	public bool disableOnce;
	/// <summary>
	/// Update copies this transform's position every frame so the object follows a moving target.
	/// Null leaves it in place.
	/// </summary>
	private Transform destination;
	/// <summary>
	/// Set by SetPositionOneSound so that SetPosition no longer schedules its delayed sound.
	/// </summary>
	private bool once;
	private bool turnOffTutorial;

	private string current;


	private void OnEnable() {
		if (!disableOnce) {
			onEnableEvent.Invoke();
		}
		disableOnce = false;
	}

	private void OnDisable() {
		onDisableEvent.Invoke();
	}

	public void DisableOnce() {
		disableOnce = true;
	}

	public void CheckTutorial() {
		Debug.Log("Check");
		if (HintWithAssets.instance != null) {
			// A saved score of -1 for this level means it has not been played, so the tutorial
			// branch runs only on a first visit. Points are kept by play-order index.
			if (HintWithAssets.instance.tutorial && PlayerPrefsX.GetIntArray("points")[RasporedNivoa.instance.UzmiIndexPoID(HintWithAssets.instance.gameObject.GetComponent<Level>().id)] == -1) {
				Debug.Log(HintWithAssets.instance.gameObject.name);
				// On a first visit with the tutorial on, levels "2" and "63" run their start
				// actions, level "3" does nothing once step 0 is done, and other levels play the
				// hint.
				if (HintWithAssets.instance.gameObject.name == "2(Clone)" || HintWithAssets.instance.gameObject.name == "63(Clone)") {
					HintWithAssets.instance.doAtTheStart.Invoke();
				} else if (HintWithAssets.instance.gameObject.name == "3(Clone)" && HintWithAssets.instance.stepsDone[0]) {
					Debug.Log("GIFT SCREEN");
				} else {
					HintWithAssets.instance.PlayHint();
				}
				return;
			}
			// Level "2" runs its start actions only in the first-visit tutorial branch.
			if (HintWithAssets.instance.gameObject.name == "2(Clone)") {
				return;
			}
			HintWithAssets.instance.doAtTheStart.Invoke();
		}
	}

	private void Update() {
		RefreshPosition();
	}

	public void ActivateListenerOnEnable(int index) {
		onEnableEvent.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
	}

	public void DeactivateListenerOnEnable(int index) {
		onEnableEvent.SetPersistentListenerState(index, UnityEventCallState.Off);
	}

	public void SetPositionByName(string name) {
		// GameObject.Find only finds active objects. If nothing matches, position and destination
		// stay unchanged.
		GameObject tmp = GameObject.Find(name);
		if (tmp != null) {
			transform.position = tmp.transform.position;
			gameObject.SetActive(true);
			destination = tmp.transform;
		}
	}

	public void SetPosition(Transform position) {
		if (!once) {
			Invoke("delaySound", 0.2f);
		}
		// Toggling off and on around the move fires onDisableEvent and then onEnableEvent, unless
		// DisableOnce was called.
		gameObject.SetActive(false);
		transform.position = position.position;
		gameObject.SetActive(true);
		destination = position;
	}

	public void SetPositionOneSound(Transform position) {
		Invoke("delaySound", 0.2f);
		once = true;
		gameObject.SetActive(false);
		transform.position = position.position;
		gameObject.SetActive(true);
		destination = position;
	}

	public void SetPositionLastOne(Transform position) {
		Invoke("delaySound", 0.2f);
		gameObject.SetActive(false);
		transform.position = position.position;
		gameObject.SetActive(true);
		destination = position;
	}

	private void delaySound() {
	}

	public void SetPositionDelay(Transform position) {
		// Hides the sprite until SetPos moves it, so the object never shows at its old spot. The
		// variants differ only in delay: 1, 0.25, 2.3 and 4 seconds.
		transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		gameObject.SetActive(true);
		StartCoroutine(SetPos(position, 1.0f));
	}

	public void SetPositionDelay22(Transform position) {
		transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		gameObject.SetActive(true);
		StartCoroutine(SetPos(position, 0.25f));
	}

	public void SetPositionDelay36(Transform position) {
		transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		gameObject.SetActive(true);
		StartCoroutine(SetPos(position, 2.3f));
	}

	public void SetPositionDelay16(Transform position) {
		transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		gameObject.SetActive(true);
		StartCoroutine(SetPos(position, 4f));
	}

	public void PositionOnNextLevelDeley(float f) {
		transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		gameObject.SetActive(true);
		// The target is the toNextLvl object of the parent's Level.
		StartCoroutine(SetPos(transform.parent.GetComponent<Level>().toNextLvl.transform, f));
	}

	IEnumerator SetPos(Transform position, float delay) {
		yield return new WaitForSeconds(delay);
		transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		transform.position = position.position;
		destination = position;
	}

	public void RefreshPosition() {
		if (destination != null) {
			transform.position = destination.position;
		}
	}

	public void StopTime(float after) {
		StartCoroutine(StopTimeDeley(after));
	}

	public void StartTime() {
		// Also cancels any pending SetPos or StopTimeDeley on this object before restoring normal
		// speed.
		StopAllCoroutines();
		Time.timeScale = 1.0f;
	}

	IEnumerator StopTimeDeley(float after) {
		yield return new WaitForSeconds(after);
		// With timeScale 0, any coroutine waiting on WaitForSeconds stalls until StartTime
		// restores it.
		Time.timeScale = 0;
	}

	public void EnableLevelCamera(bool b) {
		if (Level.levelCamera != null) {
			Level.levelCamera.gameObject.SetActive(b);
			Level.levelCamera.enabled = b;
		}
	}

	public void SetShopToDefault() {
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log("No internet access");
		}
	}

	public void SetCreditsToDefault() {
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
	}

	public void TurnOffTutorial() {
		if (Tutorial.instance != null && Tutorial.instance.gameObject.activeInHierarchy) {
			// Records that this component hid the tutorial, so TurnOnTutorial shows it again only
			// in that case.
			turnOffTutorial = true;
			Tutorial.instance.gameObject.SetActive(false);
		}
	}

	public void TurnOnTutorial() {
		if (turnOffTutorial) {
			turnOffTutorial = false;
			Tutorial.instance.gameObject.SetActive(true);
		}
	}

	public void CheckLevel() {
		Invoke("delay", 0.5f);
	}

	private void delay() {
		// After 0.5 s, enables zoom only if the arrow timer is running, the door is closed, and no
		// hint is playing or tutorial is on (or there is no hint object).
		if (ArrowToHelp.instance != null && ArrowToHelp.instance.startTimer && !Level.doorOpened && (HintWithAssets.instance == null || (!HintWithAssets.instance.playHint && !HintWithAssets.instance.tutorial))) {
			TouchController.instance.SetZoomEnabled(true);
			Debug.Log("SET ZOOM TRUE<<<<3");
		}
	}

	public void NoInternetShop() {
		transform.position = new Vector3(-2.185f, transform.position.y, transform.position.z);
	}

	public void RateGameCheck() {
	}

	private void OnApplicationPause(bool pauseStatus) {
		// If the app pauses while RateScreen waits for a rating, the current level is restored and
		// this screen hidden.
		if (pauseStatus && gameObject.name == "RateScreen" && CommunicationController.communicationController.waitRateGame) {
			PlayerPrefsController.instance.SetLevel();
			PlayerPrefsController.instance.currentLevel.gameObject.SetActive(true);
			gameObject.SetActive(false);
			CommunicationController.communicationController.waitRateGame = false;
		}
	}


	public void FromWhere(string where) {
		gameObject.SetActive(true);
		// Records where the screen was opened from. OnDisableFrom opens its target only when that
		// was "FreeHint", then overwrites the value so this happens once.
		current = where;
	}

	public void OnDisableFrom(GameObject toOpen) {
		if (current == "FreeHint") {
			toOpen.SetActive(true);
			gameObject.SetActive(false);
			current = "asdasd";
		}
	}
}
