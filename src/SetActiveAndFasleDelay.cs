/*
 * Runs delayed actions on the GameObject in gObject: showing or hiding it, switching its
 * BoxCollider, or playing an Animator state. Each public method starts a coroutine on this
 * component that waits delayTime seconds and then acts. Because the coroutines belong to this
 * component, deactivating this object stops any that are still waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetActiveAndFasleDelay : MonoBehaviour {

	public float delayTime;

	public GameObject gObject;

	public string nameOfTheAnimation;


	public void ActiveObject() {
		StartCoroutine (Active());
	}

	public void DesableObject() {
		StartCoroutine (Disable ());
	}

	public void ActiveObjectColliders() {
		StartCoroutine (ActiveColliders());
	}

	public void DesableObjectColliders() {
		StartCoroutine (DisableColliders ());
	}
		
	public void AnimationObject() {
		StartCoroutine (Animation());
	}

	public void AnimationDisableObject() {
		StartCoroutine (AnimationDisable());
	}

	/// <summary>
	/// Setting an object active that is already active has no further effect in Unity, so calling
	/// this twice is harmless.
	/// </summary>
	IEnumerator Active() {
		yield return new WaitForSeconds (delayTime);
		gObject.SetActive (true);
	}

	IEnumerator Disable() {
		yield return new WaitForSeconds (delayTime);
		gObject.SetActive (false);
	}

	/// <summary>
	/// Needs a BoxCollider on gObject itself; colliders on its children are not touched.
	/// </summary>
	IEnumerator ActiveColliders() {
		yield return new WaitForSeconds (delayTime);
		gObject.GetComponent<BoxCollider> ().enabled = true;
	}

	IEnumerator DisableColliders() {
		yield return new WaitForSeconds (delayTime);
		gObject.GetComponent<BoxCollider> ().enabled = false;
	}

	/// <summary>
	/// Play starts the named state immediately, jumping from whatever state the Animator was in.
	/// </summary>
	IEnumerator Animation() {
		yield return new WaitForSeconds (delayTime);
		gObject.GetComponent<Animator>().Play(nameOfTheAnimation);
	}

	/// <summary>
	/// The wait happens twice, so the object disappears after twice the delay. With delayTime 0.5
	/// the animation starts at 0.5 s and the object is hidden at 1.0 s.
	/// </summary>
	IEnumerator AnimationDisable() {
		yield return new WaitForSeconds (delayTime);
		gObject.GetComponent<Animator>().Play(nameOfTheAnimation);
		yield return new WaitForSeconds (delayTime);
		gObject.SetActive (false);
	}

}
