/*
 * Sets an Animator bool to true at random intervals and clears it again one second later.
 */
using UnityEngine;

public class AnimationTimerPlay : MonoBehaviour {

	public Animator anim;
	public string boolName;
	public float minDelay;
	public float maxDelay;
	float delay = 10;

	void Start () {
		delay = minDelay;
	}

	void Update () 
	{
		delay -= Time.deltaTime;

		if (delay <= 0) {
			anim.SetBool (boolName, true);
			// Each later wait is drawn between minDelay and maxDelay; the first wait is minDelay
			// itself.
			delay = Random.Range (minDelay, maxDelay);
			Invoke ("ResetAnimationBool", 1f);
		}
	}

	void ResetAnimationBool () {
		anim.SetBool (boolName, false);
	}
}
