/*
 * Counts trigger calls toward maxCounter in one static counter that all instances share, in any
 * order or, when ordered is set, only when each call carries the expected next index or id.
 * Reaching maxCounter makes Update fire onCounterEnd and destroy the optional collider. After
 * delay seconds it fires onCounterEndDelay and plays the achievement sound, except on level 10. A
 * wrong call in ordered mode fires onMistake and may reset progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class CounterTrigger : MonoBehaviour//koji se brojac trenutno koristi
{

    public BoxCollider bc;
    public int maxCounter = 5;

    public bool ordered = false;
    public bool resetOnMistake = false;

    public int[] orderedObject;

    public UnityEvent onCounterEnd;
    /// <summary>
    /// Static, so every CounterTrigger shares one count, and each instance's Start sets it back to
    /// 0.
    /// </summary>
    public static int counter = 0;


    public float delay = 2f;
    public UnityEvent onCounterEndDelay;
    public UnityEvent onMistake;
    // Use this for initialization
    void Start()
    {
        counter = 0;
    }


    public void TriggerCounter(int i)
    {

        // In ordered mode i must equal the current count: calls 0, 1, 2 advance it to 3, but a
        // call with 2 while the count is 1 counts as a mistake.
        if (ordered && counter == i)
        {
            counter += 1;
        }
        else
        if (!ordered)
        {
            counter += 1;
        }
        else
        {
            onMistake.Invoke();
            if (resetOnMistake)
            {
                counter = 0;
            }
        }
    }

    void Update()
    {
        // Pushing the counter past maxCounter makes this equality false on the next frame, so the
        // end events fire once per arrival; with maxCounter 5 the counter moves on to 6.
        if (counter == maxCounter)
        {
            counter++;

            onCounterEnd.Invoke();
            StartCoroutine(Finish());
        }
    }

    public void ResetCounter()
    {
        counter = 0;
        onMistake.Invoke();
        Debug.Log("OVDE SE STAVLJA ZVUK KAD SE POGRESI");
        // The error sound plays only on level 88, and only while no hint is playing (hintPlaying
        // equal to -1).
        if (LevelController.currentLevelID == 88 && HintWithAssets.hintPlaying == -1)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
        }
    }

    public void ResetWithoutCloseMuzickoLvl8()
    {
        counter = 0;
        // Restarts the parent's audio only when it is not already playing, first stopping every
        // AudioSource under this object.
        if (!transform.parent.GetComponent<AudioSource>().isPlaying)
        {
            foreach(AudioSource source in GetComponentsInChildren<AudioSource>())
            {
                source.Stop();
            }
            transform.parent.GetComponent<AudioSource>().Play();
        }
            
    }
    /// <summary>
    /// counts correctly only with objects not clicked before 
    /// </summary>
    /// <param name="id">GameObject id</param>
    public void TriggerCounterWithObject(int id)
    {
        // orderedObject is indexed by the current count, so it needs an entry for every ordered
        // step taken before the counter ends.
        if (ordered && orderedObject[counter] == id)
        {
            counter += 1;
        }
        else
        if (!ordered)
        {
            counter += 1;
        }
        else
        {
            onMistake.Invoke();
            if (resetOnMistake)
            {
                counter = 0;
            }
        }
    }

    IEnumerator Finish()
    {
        if (bc != null)
        {
            Destroy(bc);
        }
        yield return new WaitForSeconds(delay);
        onCounterEndDelay.Invoke();
        if (LevelController.currentLevelID != 10)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        }
    }
}
