/*
 * Destroys, activates, deactivates or plays an Animator state either at once or after the shared
 * delay field, which makes the calls easy to wire from UnityEvents.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyAndDeactivateDelay : MonoBehaviour

{
    public float delay;
    public void DestroyWithDelay(GameObject obj)
    {
        // This two-argument call resolves to the engine's Object.Destroy, which schedules the
        // destruction delay seconds from now.
        Destroy(obj, delay);
    }

    public void Destroy(GameObject obj)
    {
        UnityEngine.Object.Destroy(obj);
    }

    public void DeactivateWithDelay(GameObject obj)
    {
            StartCoroutine(Deactivate(obj));
    }

    /// <summary>
    /// The coroutines run on this component, so deactivating this object before delay passes
    /// cancels the pending change.
    /// </summary>
    IEnumerator Deactivate(GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActive(false);
    }

    public void AnimationPlay(string s)
    {
        GetComponent<Animator>().Play(s);
    }
    public void AnimationPlayWithDelay(string s)
    {
        StartCoroutine(AnimPlay(s));
    }

    IEnumerator AnimPlay(string s)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Animator>().Play(s);
    }

    public void ActivateWithDelay(GameObject obj)
    {
        StartCoroutine(Activate(obj));
    }


    IEnumerator Activate(GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActive(true);
    }
}
