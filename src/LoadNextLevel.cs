/*
 * Runs the transition between levels while its object is active. On enable it shows an overlay at
 * alpha 0.784 plus a second child, unloads unused assets, and after toInterstitialDeley has
 * LevelController remove the current level. EndLoading then waits changeLvlAfter, instantiates the
 * next level, waits fadeOutAfter, plays the parent's "NextLevel" animation, fades the overlay out
 * and deactivates itself. Escape handling is off for the whole transition, and Update forces zoom
 * off every frame while active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LoadNextLevel : MonoBehaviour {
    private LoadNextLevel instance;
	public float toInterstitialDeley;
	public float changeLvlAfter;
	public float fadeOutAfter;

	public UnityEvent onFadeOut;

    public LoadNextLevel() {
        instance = this;
    }
    void Awake () {
		instance = this;
	}

    void OnEnable()
    {
		BackButton.listenEscape = false;
		Color temp = transform.GetChild(0).GetComponent<Image>().color;
		temp.a = 0.784f;
		transform.GetChild(0).GetComponent<Image>().color = temp;
		transform.GetChild(0).gameObject.SetActive(true);
		transform.GetChild(1).gameObject.SetActive(true);
		StartCoroutine(ObrisiResurse());
	}

	IEnumerator ObrisiResurse() {
		Debug.Log("resursi pozvano ObrisiResurse");
		AsyncOperation async = Resources.UnloadUnusedAssets();
		// Polls the async unload once per frame until it finishes.
		while (!async.isDone) {
			Debug.Log("resursi jos nije zavrsio");
			yield return null;
		}
        Debug.Log("resursi zavrsio");
		// Invoke calls the method by name, so renaming ToInterstitial would silently stop the
		// call.
		Invoke("ToInterstitial", toInterstitialDeley);
	}

	private void ToInterstitial() {
		LevelController.instance.DestroyCurrentNextDeactiveLvl();
	}

	public void EndLoading() {
		if (HintWithAssets.instance != null) {
			// Levels with these instance names keep zoom disabled during the transition.
			if (HintWithAssets.instance.gameObject.name == "99(Clone)") {
				TouchController.instance.SetZoomEnabled(false);
				Debug.Log("PRE PRE End Game Zoom Disable");
			}
		}
		StartCoroutine(ShowNextLvl());
	}

	IEnumerator ShowNextLvl() {
		if (HintWithAssets.instance != null) {
			if (HintWithAssets.instance.gameObject.name == "99(Clone)") {
				TouchController.instance.SetZoomEnabled(false);
			}
		}
		yield return new WaitForSeconds(changeLvlAfter);

		LevelController.instance.InstantiateNextLvl();
		if (HintWithAssets.instance != null) {
			if (HintWithAssets.instance.gameObject.name == "0(Clone)") {
				TouchController.instance.SetZoomEnabled(false);
				Debug.Log("End Game Zoom Disable");
			}
		}
		yield return new WaitForSeconds(fadeOutAfter);
		transform.parent.GetComponent<Animator>().Play("NextLevel");
		transform.GetChild(1).gameObject.SetActive(false);
		//Next level Fade OUT in scene
		onFadeOut.Invoke();
		if (HintWithAssets.instance != null) {
			if (HintWithAssets.instance.gameObject.name == "0(Clone)") {
				TouchController.instance.SetZoomEnabled(false);
				// Restarts the parent's "exit" state on the default layer at 37% of its length.
				transform.parent.GetComponent<Animator>().Play("exit", -1, 0.37f);
			}
		}
		float time=0;
		Color temp = transform.GetChild(0).GetComponent<Image>().color;
		while (time < .5f) {
			// Fades linearly, reaching 0 at t = 0.5; e.g. t = 0.25 gives 0.392. The last step runs
			// at about t = 0.48, leaving alpha near 0.03 before the object hides.
			temp.a = -1.568f * time + 0.784f;
			transform.GetChild(0).GetComponent<Image>().color = temp;
			time += 0.02f;
			yield return new WaitForSeconds(0.02f);
		}
		BackButton.listenEscape = true;
		gameObject.SetActive(false);
		// Set after deactivation, when Update no longer forces it back off.
		TouchController.zoomEnabled = true;
	}

	private void Update() {
		TouchController.zoomEnabled = false;
	}

	private void onDisable() {
		TouchController.zoomEnabled = true;
	}
}
