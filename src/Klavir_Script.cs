/*
 * After delay seconds, restarts from the beginning, on layer 0, the Animator state named like this
 * GameObject, but only when b is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Klavir_Script : MonoBehaviour
{

    public float delay;
    public void ResetAnimationDelay(bool b)
    {
        StartCoroutine(ResetAnimation(b));
    }
    IEnumerator ResetAnimation(bool b)
    {
        yield return new WaitForSeconds(delay);

        if (b)
        {
            GetComponent<Animator>().Play(name, 0, 0);
        }
    }
}
