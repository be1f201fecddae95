/*
 * Checks a click against the current step of the static CounterTrigger.counter: a matching order
 * value triggers that step, and anything else resets the counter and plays the error sound.
 */
using UnityEngine;

public class CounterElement : MonoBehaviour
{
    public GameObject counter;
    public int[] order;

    public void Click()
    {
        // E.g. order {1,3} with a counter of 3 triggers step 3; with a counter of 2 no value
        // matches, so the counter resets.
        for (int i = 0; i < order.Length; i++)
        {
            if (order[i] == CounterTrigger.counter)
            {
                counter.GetComponent<CounterTrigger>().TriggerCounter(order[i]);
                return;
            }
            Debug.Log(">>>>>>>>>>>>>>>>>>test");
        }
        counter.GetComponent<CounterTrigger>().ResetCounter();
        Debug.Log("proslo");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
    }


    public void Error()
    {
        counter.GetComponent<CounterTrigger>().ResetCounter();
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
        Debug.Log("<color=red> Error </color>");

    }

}
