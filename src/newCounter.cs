/*
 * Counts correct actions and finishes the level when the count reaches finishCounter, ignoring
 * increments once StartHint has run. FinishDelay removes the BoxColliders under this object and bc
 * so nothing more can be touched. It then waits 0.8 s, plays the achievement sound, turns off the
 * parent's Front animation and calls FinishLevel on the Level three parents up. Finish starts it
 * regardless of the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class newCounter : MonoBehaviour
{
    public bool hintPlaying;
    public int counter;
    public int finishCounter;
    public UnityEvent onFinishCounter;

    public BoxCollider bc;

    // Use this for initialization
    void Start()
    {
        counter = 0;
    }

    public void Finish()
    {
        StartCoroutine(FinishDelay());
    }

    public void StartHint()
    {
        hintPlaying = true;
    }

    public void IncriseCounter()
    {
        if (!hintPlaying)
        {
            counter++;
            // Exact match, so the finish starts once, on the increment that lands on
            // finishCounter.
            if (finishCounter == counter)
            {
                StartCoroutine(FinishDelay());
            }
        }
    }

    public void DecriseCounter()
    {
        counter--;
    }

    public void ResetCounter()
    {
        counter -= counter;
    }

    IEnumerator FinishDelay()
    {
        BoxCollider[] allColliders;
        // GetComponentsInChildren also returns this object's own BoxColliders.
        allColliders = GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider child in allColliders)
        {
            Destroy(child);
        }
        Destroy(bc);
        yield return new WaitForSeconds(.8f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);

        transform.parent.GetComponent<Animator>().SetBool("Front", false);
        transform.parent.parent.parent.GetComponent<Level>().FinishLevel();
    }
}
