/*
 * Runs a one-shot sequence: each effect is switched off, then on again after the delay at the same
 * index, and one second after the last all are switched off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectActivator : MonoBehaviour
{
    private bool once;
    public GameObject[] effects;
    public float[] turnOnDeley;
    public void StartEffects()
    {
        if (!once)
        {
            StartCoroutine(Efects());
        }
    }
    IEnumerator Efects()
    {
        // Set when the coroutine begins, so later StartEffects calls do nothing.
        once = true;
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i].SetActive(false);
            yield return new WaitForSeconds(turnOnDeley[i]);
            effects[i].SetActive(true);
        }
        yield return new WaitForSeconds(1f);
        foreach (var item in effects)
        {
            item.SetActive(false);
        }
    }
}
