/*
 * Tracks five found differences in a spot-the-difference picture. Each setDotN call sets its
 * static flag, invokes onRightOne, and plays the combine sound the first time for that instance.
 * Only the instance with mainChecker set checks the flags, doing so every frame; when all five are
 * true it invokes onFinish, starts SolveMiniGame and clears the flags. SolveMiniGame disables a
 * collider, waits two seconds, plays the achievement sound, closes the opened object and finishes
 * the Level on level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickedDifference : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent onRightOne;
    public UnityEngine.Events.UnityEvent onFinish;
    public GameObject level;
    public bool mainChecker;
    public GameObject board;
    public ChangePositionsDeley efekat1;
    public ChangePositionsDeley efekat2;
    /// <summary>
    /// Start fills this list with five offsets in the order efekat1[0], efekat2[0], efekat1[1],
    /// efekat2[1], efekat1[2].
    /// </summary>
    private List<Vector3> pozicijeZaEfekte;
    /// <summary>
    /// Static, so the flags are shared between instances and stay set until a finish or leaving the
    /// level clears them.
    /// </summary>
    public static bool[] dots;
    /// <summary>
    /// Static, so a setDotN call on any instance is seen by the mainChecker instance.
    /// </summary>
    public static bool dot1 = false, dot2 = false, dot3 = false, dot4 = false, dot5 = false;
    /// <summary>
    /// These flags belong to each instance and are never reset, so each instance plays the sound
    /// only once per difference.
    /// </summary>
    bool cross1 = false, cross2 = false, cross3 = false, cross4 = false, cross5 = false;
    void Start()
    {
        pozicijeZaEfekte = new List<Vector3>();
        pozicijeZaEfekte.Add(efekat1.offsetPositions[0]);
        pozicijeZaEfekte.Add(efekat2.offsetPositions[0]);
        pozicijeZaEfekte.Add(efekat1.offsetPositions[1]);
        pozicijeZaEfekte.Add(efekat2.offsetPositions[1]);
        pozicijeZaEfekte.Add(efekat1.offsetPositions[2]);
    }
    // Update is called once per frame
    void Update()
    {
        // Only the checker instance tests the flags, so onFinish is not raised once per instance.
        if (mainChecker)
        {
            if (dot1 == true && dot2 == true && dot3 == true && dot4 == true && dot5 == true)
            {
                onFinish.Invoke();
                StartCoroutine(SolveMiniGame());
                // Clearing the flags in the same frame stops the finish from firing again on the
                // next Update.
                dot1 = false;
                dot2 = false;
                dot3 = false;
                dot4 = false;
                dot5 =  false;
            }
        }
    }
    // Leaving the level mid-puzzle clears the flags, so the next visit starts with none found.
    void OnDestroy()
    {
        dot1 = dot2 = dot3 = dot4 = dot5 = false;
    }

    IEnumerator SolveMiniGame()
    {
        // The collider on the first child of efekat1's parent is disabled before the two-second
        // wait.
        efekat1.transform.parent.GetChild(0).GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(2);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        BackgroundController.instance.CloseOpenedObject();
        level.GetComponent<Level>().FinishLevel();
    }

    public void setDot1(bool b)
    {
        dot1 = b;
        // onRightOne fires on every call, even when b is false or the difference was already
        // found; only the sound is guarded.
        this.onRightOne.Invoke();
        Debug.Log(dot1);
        Debug.Log("<<<<<<< ZVUK");

        if (cross1 == false)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
            cross1 = true;
        }
    }

    public void setDot2(bool b)
    {
        dot2 = b;
        this.onRightOne.Invoke();      
        Debug.Log(dot2);
        Debug.Log("<<<<<<< ZVUK");
        if (cross2 == false)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
            cross2 = true;
        }
    }
    
    public void setDot3(bool b)
    {
        dot3 = b;
        this.onRightOne.Invoke();
        Debug.Log(dot3);
        Debug.Log("<<<<<<< ZVUK");
        if (cross3 == false)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
            cross3 = true;
        }
    }
    
    public void setDot4(bool b)
    {
        dot4 = b;
        this.onRightOne.Invoke();
        Debug.Log(dot4);
        Debug.Log("<<<<<<< ZVUK");
        if (cross4 == false)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
            cross4 = true;
        }
    }
    
    public void setDot5(bool b)
    {
        dot5 = b;
        this.onRightOne.Invoke();
        Debug.Log(dot5);
        Debug.Log("<<<<<<< ZVUK");
        if (cross5 == false)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.COMBINE_ITEMS);
            cross5 = true;
        }
    }

    /// <summary>
    /// Copies the stored offsets back into the same interleaved slots, skipping entries and
    /// shifting later ones forward. With entry 1 skipped, entry 0 goes to efekat1[0], entry 2 to
    /// efekat2[0], entry 3 to efekat1[1], entry 4 to efekat2[1], and efekat1[2] keeps its old
    /// value.
    /// </summary>
    private void RasporediPoEfektima()
    {
        int count = 0;
        for (int i = 0; i < pozicijeZaEfekte.Count; i++)
        {
            // Entries whose x is exactly 1000 are skipped.
            if(pozicijeZaEfekte[i].x != 1000)
            {
                if (count == 0)
                    efekat1.offsetPositions[0] = pozicijeZaEfekte[i];
                else if (count == 1)
                    efekat2.offsetPositions[0] = pozicijeZaEfekte[i];
                else if (count == 2)
                    efekat1.offsetPositions[1] = pozicijeZaEfekte[i];
                else if (count == 3)
                    efekat2.offsetPositions[1] = pozicijeZaEfekte[i];
                else if (count == 4)
                    efekat1.offsetPositions[2] = pozicijeZaEfekte[i];

                count++;
            }
                
        }
    }
}
