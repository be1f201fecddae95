/*
 * Checks key presses against the expected order in redosled, with index counting the correct
 * presses so far. A correct press advances index, plays a click sound, and at certain key and
 * index pairs marks hint steps done. A full sequence finishes the level. A wrong press restarts
 * the sequence, though it can itself count as the first step, and resets hint progress. Restart
 * sets index back to 0.
 */
using UnityEngine;

public class Tasteri : MonoBehaviour
{
    public GameObject pointer;
    public int[] redosled;
    public bool playDigital;
    int index;
    bool hintMode = false;
    // Start is called before the first frame update
    void Start()
    {
        index = 0;
    }
    public void TasterPressed(int i)
    {
        // This needs index below redosled.Length, so after completion the sequence has to be reset
        // with Restart before more presses.
        if (i == redosled[index])
        {
            index++;
            if (playDigital == false)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
            }
            else
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_BUTTON);
            }
            // Example: pressing key 3 as the fourth correct press (index becomes 4) marks hint
            // steps 0 and 2 done.
            if (i == 1 && index == 8)
            {
               
                HintWithAssets.instance.SetStepDone(3);
                pointer.SetActive(false);
            }
            else if (i == 2 && index == 11)
            {
                
                HintWithAssets.instance.SetStepDone(4);
                pointer.SetActive(false);
            }
            else if (i == 3 && index == 4)
            {
                
                HintWithAssets.instance.SetStepDone(0);
                HintWithAssets.instance.SetStepDone(2);
                pointer.SetActive(false);
            }
            else if(i == 4 && index == 16)
            {
                
                HintWithAssets.instance.SetStepDone(5);
                pointer.SetActive(false);
            }

            if (index == redosled.Length)
            {
                
               Debug.Log("Gotovo");
                // FinishLevel runs at once, and the achievement sound plays 0.2 s later.
                Invoke("delay", 0.2f);
                this.GetComponent<Level>().FinishLevel();
            }
        }
        else
        {
            // >>> za svaki slucaj da se resetuje pre nego sto krenu da se provera,a i ako upadne da je grska da krene ispocetka
            index = 0;
            // Example: with redosled starting at 1, a wrong press of 1 at index 3 resets index to
            // 0 and then counts it, so index becomes 1.
            if (i == redosled[index])
            {
                index++;
            }
            if (playDigital == false)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
            }
            else
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DIGITAL_KEYPAD_BUTTON);
            }
            HintWithAssets.instance.SetStepsNotDone(2);
            pointer.SetActive(false);
            Debug.Log("Greska pocinje se ponovo");
        }
    }

    public void ActivateHintMode(bool b)
    {
        hintMode = b;
    }

    public void Restart()
    {
        Debug.Log("RESTART");
        index = 0;
    }

    void delay()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
    }
}
