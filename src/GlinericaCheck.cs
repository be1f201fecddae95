/*
 * Re-raises the enter event of a TriggerEventTwo on another object only while that trigger holds
 * an object. It can also clear the held object and play a sound.
 */
using UnityEngine;

public class GlinericaCheck : MonoBehaviour
{
    public GameObject TriggerObj;
    public void Check()
    {
        if(TriggerObj.GetComponent<TriggerEventTwo>().otherObj != null)
        {
            Debug.Log("GlinericaCheck TriggerEventTwo invoke event");
            TriggerObj.GetComponent<TriggerEventTwo>().onOtherEnter.Invoke();
        }
    }

    public void Clear()
    {
        TriggerObj.GetComponent<TriggerEventTwo>().otherObj = null;
    }


    public void PlayGlinericaCheck()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PHASOMETER);
    }

}
