/*
 * Turns this object's Animator off after the component's delay. The wait runs in a coroutine, so
 * EnableAnimatorDelay returns at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorDisable : MonoBehaviour {
    public bool b;
    public float delay;


    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {

    }

    public void EnableAnimatorDelay()
    {
        StartCoroutine(AnimatorEnable(false));
        Debug.Log("animator " + b);
    }

    IEnumerator AnimatorEnable(bool b)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Animator>().enabled = b;
    }
}
