/*
 * Counts events up to a target. IncriseCounter adds one and fires onIncriseCounter; when the count
 * equals finishCounter it disables the component and starts Solve. Solve waits onFinishDelay
 * seconds, fires onFinishCounter, then plays achievement sounds depending on the object's name and
 * the current level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Counter : MonoBehaviour
{
    public int counter;
    public int finishCounter;
    [SerializeField]
    public UnityEvent onFinishCounter;
    [SerializeField]
    public UnityEvent onIncriseCounter;
    public float onFinishDelay;

    void Start()
    {
        counter = 0;
        this.enabled = true;
    }
    public void IncriseCounter()
    {
        counter++;
        onIncriseCounter.Invoke();
        // This is an equality test, so with finishCounter 3 Solve starts on the third call only,
        // and later calls do nothing unless the count returns to 3.
        if (finishCounter == counter)
        {
            this.enabled = false;
            StartCoroutine(Solve());
        }
    }
    public void DecriseCounter()
    {
        counter--;
    }

    public void ResetCounter()
    {
        counter = 0;
    }
    IEnumerator Solve()
    {
        yield return new WaitForSeconds(onFinishDelay);
        onFinishCounter.Invoke();
        if (gameObject.name.Equals("Background (1)") && LevelController.currentLevelID != 49)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        }
        yield return new WaitForSeconds(1.5f);
        Debug.Log("TESTTESTTEST");
        if (!gameObject.name.Contains("Flasa"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        }

    }
}
