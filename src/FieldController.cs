/*
 * Checks whether every child Line_5_7 reports correct, marks the matching hint steps done or not
 * done, and finishes the level after a short delay once all are correct. Line_5_7 calls
 * CheckFields through the static instance after each spin, and the static done flag then makes
 * further spins do nothing. Each check bumps a counter that the delayed Finish compares against,
 * so any later check cancels a pending finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class FieldController : MonoBehaviour {

	public static FieldController instance;
	public UnityEvent onCorrect;

	private int changed;
	/// <summary>
	/// Offset from a field's child index to its hint step number, e.g. stepPlus 2 makes field 0
	/// report step 2.
	/// </summary>
	public int stepPlus;
	private Line_5_7[] fields;

	public static bool done;

	void Start () {
		done = false;
		changed = 0;
		instance = this;
	}
	
	public void CheckFields() {
		if (!done) {
			// Stops an earlier check's pending Finish; the changed counter would also make it a
			// no-op.
			StopAllCoroutines();
			changed++;
			fields = transform.GetComponentsInChildren<Line_5_7>();
			bool correction = true;
			// Walks fields in child order and stops at the first incorrect one. onCorrect fires
			// once for each correct field before that one.
			for (int i = 0; i < fields.Length; i++) {
				if (!fields[i].correct) {
					correction = false;
					HintWithAssets.instance.SetStepNotDone(i + stepPlus);
					break;
				}
				onCorrect.Invoke();
				// True only at the last field and only while a hint is playing, e.g. with 4 fields
				// all correct it turns true at i = 3 and the hint delay becomes 3.5.
				done = HintWithAssets.hintPlaying != -1 && i == fields.Length - 1;
				HintWithAssets.instance.delay = done ? 3.5f : 0;
				Debug.Log("*****************DONE="+done);
				HintWithAssets.instance.SetStepDone(i + stepPlus);
			}
			if (correction) {
				StartCoroutine(Finish(changed));
			}
		}
	}

	IEnumerator Finish(int change) {
		yield return new WaitForSeconds(1.8f);
		// Runs only if no CheckFields call came after the one that started this coroutine.
		if (change == changed) {
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
			transform.parent.parent.GetComponent<Level>().FinishLevel();
			// These two named objects stay active after finishing; any other holder is hidden.
			if (gameObject.name != "Ploce-na-vratima" && gameObject.name != "FieldCont") {
				Debug.Log("PROSO");
				gameObject.SetActive(false);
			}
		}
	}

	public void ActivateListenerOnCorrect(int index) {
		onCorrect.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
	}

	public void DeactivateListenerOnCorrect(int index) {
		onCorrect.SetPersistentListenerState(index, UnityEventCallState.Off);
	}
}
