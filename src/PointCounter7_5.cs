/*
 * Runs the basketball round: it instantiates a copy of the balls set, counts down a six-second
 * timer on an eight-segment display while count is set, and finishes the Level once currentPoints
 * reaches points. The static count and currentPoints are written from elsewhere: Ball7_5.Pressed
 * starts the countdown and callParentBall adds a point per basket. When the timer runs out, the
 * copy is destroyed and rebuilt and the score and timer reset. SetFirstBall and ResumeAfterHint
 * prepare and release the set around a hint.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

public class PointCounter7_5 : MonoBehaviour
{
    public UnityEvent onTimerEnd;
    public int points;
    public float secounds;
    public static int currentPoints;
    public TextMesh timer;
    public GameObject balls;
    public GameObject displayNumber;
    public GameObject firstBall;
    public static DateTime startTime;
    public static DateTime endTime;
    public static bool count;
    public float time;
    private GameObject ballsInstance;

    void Start()
    {

        currentPoints = 0;
        // Matches the starting value of time, so the display and timer agree before counting
        // begins.
        displayNumber.GetComponent<DisplayNumber8Segments>().SetNumber(6);
        time = 6;
        count = false;
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.KOS_LOPTA_POCETAK);
        // balls is the template; play happens on this instantiated copy, which is replaced on each
        // timeout.
        ballsInstance = Instantiate(balls, transform);
        ballsInstance.SetActive(true);
        firstBall = ballsInstance.transform.GetChild(0).gameObject;
    }

    void Update()
    {

        // A time scale of 0 pauses both the completion check and the countdown.
        if (Time.timeScale != 0)
        {
            // Resetting currentPoints to 0 after finishing keeps this branch from repeating next
            // frame as long as points is above zero.
            if (points <= currentPoints)
            {
                balls.SetActive(false);
                Invoke("delay", 0.2f);
                GetComponent<Level>().FinishLevel();
                currentPoints = 0;
                count = false;

            }

            if (count)
            {
                // The display shows the truncated remaining time: 5.7 shows 5, so 6 appears only
                // while counting has not started.
                time -= Time.deltaTime;
                if (time <= 0)
                {
                    Debug.Log("SpawnNew OVDE STAVITI ZVUK ZA ISTEKLO VREME");
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LOPTA_GRESKA);
                    onTimerEnd.Invoke();
                    Destroy(ballsInstance);
                    currentPoints = 0;
                    displayNumber.GetComponent<DisplayNumber8Segments>().SetNumber(6);
                    count = false;
                    ballsInstance = Instantiate(balls, transform);
                    ballsInstance.SetActive(true);
                    firstBall = ballsInstance.transform.GetChild(0).gameObject;
                    time = 6;
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.KOS_LOPTA_POCETAK);
                    Debug.Log("SpawnNew");
                }
                else
                {
                    Debug.Log((int)time);
                    displayNumber.GetComponent<DisplayNumber8Segments>().SetNumber((int)time);
                }

            }
        }
    }

    void delay()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
    }


    public void SetFirstBall()
    {
        count = false;
        onTimerEnd.Invoke();
        Destroy(ballsInstance);
        currentPoints = 0;
        time = 6;
        ballsInstance = Instantiate(balls, transform);
        ballsInstance.SetActive(true);
        firstBall = ballsInstance.transform.GetChild(0).gameObject;
        // Sets persistent listener 0 of the first ball's onPoint to run in play mode during the
        // hint; ResumeAfterHint turns it off again. That listener index must exist.
        firstBall.transform.GetChild(0).GetComponent<callParentBall>().onPoint.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
        // Only child 0, the first ball, stays clickable during the hint.
        for (int i = 0; i < ballsInstance.transform.childCount; i++)
        {
            if (i != 0)
            {
                ballsInstance.transform.GetChild(i).GetComponent<ObjectClickEvents>().DisableAll();
            }
            else
            {
                ballsInstance.transform.GetChild(i).GetComponent<ObjectClickEvents>().EnableAll();
            }
        }
        displayNumber.GetComponent<DisplayNumber8Segments>().SetNumber(6);
        // Turns off persistent listener 1 of the first ball's press event, so that event needs at
        // least two persistent listeners.
        firstBall.GetComponent<ObjectClickEvents>().onPressedEvent.SetPersistentListenerState(1, UnityEventCallState.Off);
    }

    public void ResumeAfterHint()
    {
        firstBall.transform.GetChild(0).GetComponent<callParentBall>().onPoint.SetPersistentListenerState(0, UnityEventCallState.Off);
        onTimerEnd.Invoke();
        displayNumber.GetComponent<DisplayNumber8Segments>().SetNumber(6);

        for (int i = 0; i < ballsInstance.transform.childCount; i++)
        {
            ballsInstance.transform.GetChild(i).GetComponent<ObjectClickEvents>().EnableAll();
        }
        time = 6;
        count = true;
    }
}
