/*
 * Plays a pointer rotation in a chosen direction a set number of times, then shows the released
 * sprite and starts a new round. RepeatAnim resets the count, activates the object, plays
 * "default", and after 0.7 s StartAnim plays the rotation clip. AnimationDone and
 * AnimationDoneOposite count only when they match the current direction. Both lead to CheckEnding,
 * which replays the clip until the count is reached.
 */
using UnityEngine;

public class PointerRotate : MonoBehaviour
{
    private bool animationDone;
    private int repeatTimes;
    private int repeatedTimes;
    private bool opositeDirection;

    public Sprite relesed;                   //slika kada klikne dugme

    public void SetOpositeDirection (bool b)
    {
        opositeDirection = b;
    }
    public void RepeatAnim(int times)
    {
        repeatedTimes = 0;
        repeatTimes = times;
        gameObject.SetActive(true);
        GetComponent<Animator>().Play("default");
        Invoke("StartAnim", 0.7f);
    }

    public void StartAnim()
    {
        if (opositeDirection)
        {
            // The normalizedTime of 0 restarts the clip from its beginning even if it is already
            // playing.
            GetComponent<Animator>().Play("rotateOpposite", -1, 0f);
        }
        else
        {
            GetComponent<Animator>().Play("rotateNormal", -1, 0f);
        }



    }

    public void AnimationDone()
    {
        if (!opositeDirection)
        {
            CheckEnding();
        }
    }
    public void AnimationDoneOposite()
    {
        if (opositeDirection)
        {
            CheckEnding();
        }
    }

    private void CheckEnding()
    {
        repeatedTimes++;
        // For example, with times = 2, the first end replays the clip and the second resets the
        // count and queues the next round.
        if (repeatedTimes < repeatTimes)
        {
            StartAnim();
        }
        else if(repeatTimes == repeatedTimes)
        {
            repeatedTimes = 0;
            GetComponent<Animator>().Play("default");
            GetComponent<SpriteRenderer>().sprite = relesed;                                //slika kada ga ispusti
            Invoke("StartAnim", 0.7f);
        }
    }
}
