/*
 * Invokes Event after secounds seconds, and again with the same gap while looping is set. This
 * only starts if, at Start, the level UI is active or drugiUslov is set. ActivateAfter separately
 * reactivates this GameObject after the given delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class DoAfter : MonoBehaviour //aktivacija elemenata u sceni u zavisnosti od trajanja zvuka (mini igra lvl 10)
{
    public float secounds = 3f;
    public UnityEvent Event;
    public bool looping = false;
    public bool drugiUslov;

    public void ActivateAfter(float sec)
    {
        Invoke("Activation", sec);
    }
    void Activation()
    {
        gameObject.SetActive(true);
    }

    void Start()
    {
        if (LevelController.instance.LevelUI.activeInHierarchy || drugiUslov)
            StartCoroutine(evt());
    }

    IEnumerator evt()
    {
        yield return new WaitForSeconds(secounds);

        Event.Invoke();

        if (looping)
            StartCoroutine(evt());
    }
}
