/*
 * Plays the first unfinished hint from a list and then walks through that hint's steps. HintsBool
 * marks finished hints, and CheckHintToPlay counts the finished ones at the front into
 * countNumber. It then invokes that hint and sets playingHint. PlaySteps and NextStep use the same
 * countNumber to choose one of the five step arrays. playingHint stays true until StopHint. While
 * it is set, CheckHintToPlay does nothing and NextStep advances.
 */
using UnityEngine;
using UnityEngine.Events;

public class HintTest : MonoBehaviour
{
    /// <summary>
    /// Parallel to Hints: index i becomes true once HintDone(i) reports hint i finished.
    /// </summary>
    public bool[] HintsBool;
    public UnityEvent[] Hints;
    public UnityEvent[] Steps;
    public UnityEvent[] Steps2;
    public UnityEvent[] Steps3;
    public UnityEvent[] Steps4;
    public UnityEvent[] Steps5;

    /// <summary>
    /// Index of the hint chosen by CheckHintToPlay. It is kept afterwards so PlaySteps and NextStep
    /// can select Steps for 0, Steps2 for 1, and so on up to Steps5 for 4.
    /// </summary>
    int countNumber;
    int HintNumber;
    int stepCount;
    [HideInInspector]
    public bool playingHint;
    // Start is called before the first frame update
    void Start()
    {
        stepCount = 0;
        playingHint = false;
    }

    public void HintDone(int index)
    {
        HintsBool[index] = true;
    }

    public void CheckHintToPlay()
    {
        if (!playingHint)
        {
            countNumber = 0;
            // Counts only the leading run of true flags. For {true, true, false, true},
            // countNumber ends at 2, so a finished later hint never skips an earlier unfinished
            // one.
            foreach (bool b in HintsBool)
            {
                if (b)
                {
                    Debug.Log("Hint " + (countNumber + 1) + " already played");
                    countNumber++;
                }
                else
                {
                    Debug.Log("NextHint");
                    break;
                }
            }
            switch (countNumber)
            {
                case 0:
                    Debug.Log("Playing first hint!");
                    playingHint = true;
                    Hints[countNumber].Invoke();
                    break;
                case 1:
                    Debug.Log("Playing second hint!");
                    playingHint = true;
                    Hints[countNumber].Invoke();
                    break;
                case 2:
                    Debug.Log("Playing third hint!");
                    playingHint = true;
                    Hints[countNumber].Invoke();
                    break;
                case 3:
                    Debug.Log("Playing fourth hint!");
                    playingHint = true;
                    Hints[countNumber].Invoke();
                    break;
                case 4:
                    Debug.Log("Playing fifth hint!");
                    playingHint = true;
                    Hints[countNumber].Invoke();
                    break;
                // Reached when countNumber is 5 or more, for example when five leading flags are
                // true; playingHint then stays false.
                default:
                    Debug.Log("Error");
                    break;
            }
        }
    }

    public GameObject openObject;
    public BackgroundController bc;
    public void PlaySteps()
    {
        stepCount = 0;
        // If the background already has openObject open, playback starts at index 1 and skips the
        // first step. If a different object is open, it is closed and playback starts at index 0.
        if (bc != null && bc.opened != null && bc.opened == openObject)
        {
            stepCount = 1;
            Debug.Log("Skip first step");
        }
        else if (bc != null && bc.opened != null && bc.opened != openObject)
        {
            bc.CloseOpenedObject();
            Debug.Log("ClosingOpenedObj");
            
        }
        else
        {
            Debug.Log("Else");
        }
        
        if (countNumber == 0)
        {
            Steps[stepCount].Invoke();
        }
        else if (countNumber == 1)
        {
            Steps2[stepCount].Invoke();
        }
        else if (countNumber == 2)
        {
            Steps3[stepCount].Invoke();
        }
        else if (countNumber == 3)
        {
            Steps4[stepCount].Invoke();
        }
        else if (countNumber == 4)
        {
            Steps5[stepCount].Invoke();
        }
        else
        {
            Debug.Log("Error");
        }
    }
    public void NextStep()
    {
        if (playingHint)
        {
            // stepCount keeps growing past the end of the selected array, and further calls then
            // invoke nothing until PlaySteps resets it.
            stepCount++;
            if (Steps.Length > stepCount && countNumber == 0)
            {
                Steps[stepCount].Invoke();
            }

            else if (Steps2.Length > stepCount && countNumber == 1)
            {
                Steps2[stepCount].Invoke();
            }

            else if (Steps3.Length > stepCount && countNumber == 2)
            {
                Steps3[stepCount].Invoke();
            }

            else if (Steps4.Length > stepCount && countNumber == 3)
            {
                Steps4[stepCount].Invoke();
            }

            else if (Steps5.Length > stepCount && countNumber == 4)
            {
                Steps5[stepCount].Invoke();
            }
        }
    }
    public void StopHint()
    {
        playingHint = false;
    }
}
