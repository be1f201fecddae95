/*
 * Drives bool parameters on this object's Animator and switches the BoxColliders under its first
 * child at the same time. The delayed variants set the Animator bool after `delay` seconds, but
 * toggle the colliders immediately. Further helpers disable the Animator, deactivate an object, or
 * hide a SpriteRenderer after a delay, each through a coroutine on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetAnimationBool : MonoBehaviour {

	public float delay;

	public void setBoolTrue(string boolName){
		GetComponent<Animator>().SetBool(boolName, true);
		EnableChilds ();
	}

	public void setBoolFalse(string boolName){
		GetComponent<Animator>().SetBool(boolName, false);
		DisableChilds ();
	}

	/// <summary>
	/// The colliders are enabled now and the bool is set later, so for the length of `delay` the
	/// colliders and the animation state disagree.
	/// </summary>
	public void setBoolTrueDelay(string boolName){
		StartCoroutine (AnimationBool (boolName, true));
		EnableChilds ();
	}

	public void setBoolFalseDelay(string boolName){
		StartCoroutine (AnimationBool (boolName, false));
		DisableChilds ();
	}

	IEnumerator AnimationBool(string name, bool b ){
		yield return new WaitForSeconds (delay);
		GetComponent<Animator>().SetBool(name, b);
	}

	public void DisableAnimatorAfter(float sec){
		StartCoroutine (AnimatorEnable (false, sec));
	}

	/// <summary>
	/// The parameter `delay` hides the field of the same name, so the wait is the seconds passed to
	/// DisableAnimatorAfter and not the inspector value.
	/// </summary>
	IEnumerator AnimatorEnable(bool b, float delay){
		yield return new WaitForSeconds (delay);
		Debug.Log ("korutina gotova");
		GetComponent<Animator>().enabled = b;
	}

	/// <summary>
	/// Only the subtree of child 0 is searched; any other children keep their colliders.
	/// GetComponentsInChildren also returns the child's own collider, and by default it skips
	/// inactive objects. With no children the method does nothing.
	/// </summary>
	public void DisableChilds(){

		if (transform.childCount > 0) {

			Transform child = transform.GetChild (0); // ako imas sa decom

			var boxColiders = child.transform.GetComponentsInChildren<BoxCollider> ();

			foreach (BoxCollider coll in boxColiders) {
				coll.enabled = false;
			}
		}
	}

	public void EnableChilds(){

		if (transform.childCount > 0) {

			Transform child = transform.GetChild (0); // ako imas sa decom

			var boxColiders = child.transform.GetComponentsInChildren<BoxCollider> ();

			foreach (BoxCollider coll in boxColiders) {
				coll.enabled = true;
			}
		}
	}

	public void DeactivateAfterDelay(GameObject obj){
		StartCoroutine (DeacitvateObject (obj));
	}

	IEnumerator DeacitvateObject(GameObject obj){
		yield return new WaitForSeconds (delay);
		obj.SetActive (false);
	}

	public void DeacitaveSpriteComponentAfter(GameObject obj){
		StartCoroutine (DeacitvateSpriteComponent (obj));
	}

	IEnumerator DeacitvateSpriteComponent(GameObject obj){
		yield return new WaitForSeconds (delay);
		obj.GetComponent<SpriteRenderer>().enabled = false;
	}




}
