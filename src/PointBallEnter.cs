/*
 * Fills a progress bar while a ball stays inside a horizontal zone and drains it when the ball
 * leaves. Each frame, a ball with local x strictly between leftLocalX and rightLocalX raises the
 * bar mask's local y at progressPerSecound. Beyond leftRedLocalX or rightRedLocalX the bar drains
 * five times faster, and between the two zones it drains at the normal rate. Reaching
 * progressFullPosition stops the ball's Accelerometer, freezes its x, invokes onFullProgress and,
 * from the next frame, plays the achievement sound once.
 */
using UnityEngine;
using UnityEngine.Events;

public class PointBallEnter : MonoBehaviour
{
    public UnityEvent onFullProgress;
    public GameObject ball;
    public GameObject progressBarMask;
    public float progressFullPosition;
    public float progressFullTime;
    public float leftLocalX;
    public float rightLocalX;
    public float leftRedLocalX;
    public float rightRedLocalX;
    private float progressPerSecound;
    private float maskStartPosition;
    private bool once;
    private bool done;
    private bool enter;

    void Start()
    {
        // The rate fills the bar from its starting height to full in progressFullTime seconds; for
        // example, start 0, full 2 and time 4 give 0.5 units per second.
        progressPerSecound = (progressFullPosition - progressBarMask.transform.localPosition.y) / progressFullTime;
        maskStartPosition = progressBarMask.transform.localPosition.y;
        enter = true;
    }

    void Update()
    {
        if (!done)
        {
            if (ball.transform.localPosition.x > leftLocalX && ball.transform.localPosition.x < rightLocalX)
            {
                Debug.Log("Ovde dodati zvuk za progresbar");
                // enter starts the progress sound once per stay in the zone; every draining step
                // sets it again.
                if (enter)
                {
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PROGRES_BAR);
                    enter = false;
                }
                progressBarMask.transform.localPosition = new Vector3(progressBarMask.transform.localPosition.x, progressBarMask.transform.localPosition.y + Time.deltaTime * progressPerSecound, progressBarMask.transform.localPosition.z);
                // Full is only checked right after a fill step, and done stops all later filling
                // and draining.
                if (progressBarMask.transform.localPosition.y >= progressFullPosition)
                {
                    ball.GetComponent<Accelerometer>().enabled = false;
                    ball.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;
                    done = true;
                    onFullProgress.Invoke();
                }
            }
            else
            if (ball.transform.localPosition.x < leftRedLocalX || ball.transform.localPosition.x > rightRedLocalX)
            {
                // Draining only runs while the mask is above its start, but a single step is not
                // clamped and can end slightly below it.
                if (progressBarMask.transform.localPosition.y > maskStartPosition)
                {
                    enter = true;
                    SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.PROGRES_BAR);
                    progressBarMask.transform.localPosition = new Vector3(progressBarMask.transform.localPosition.x, progressBarMask.transform.localPosition.y - Time.deltaTime * progressPerSecound * 5, progressBarMask.transform.localPosition.z);
                }
            }
            else
            if (progressBarMask.transform.localPosition.y > maskStartPosition)
            {
                enter = true;
                SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.PROGRES_BAR);
                progressBarMask.transform.localPosition = new Vector3(progressBarMask.transform.localPosition.x, progressBarMask.transform.localPosition.y - Time.deltaTime * progressPerSecound, progressBarMask.transform.localPosition.z);
            }
        }
        else
        {
            if (!once)
            {
                SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.PROGRES_BAR);
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
                once = true;
            }
        }
    }
}
