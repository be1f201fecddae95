/*
 * Counts steps toward maxCounter and fires events on each advance and on completion. A wrong step
 * resets the count to zero and plays the error sound. It also freezes dragging of the linked asset
 * for 0.3 seconds, then reselects the asset and enables dragging again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CounterTriggerLVL1 : MonoBehaviour
{
    public UnityEvent onWrong;

    public int maxCounter;
    public bool ordered;
    public UnityEvent onCounterEnd;
    public UnityEvent onCounterIncrise;
    public int counter;

    public GameObject asset;

    private bool corutineStarted;

    void Start()
    {
       
        counter = 0;
        Debug.Log("pocetni " + counter);
    }

    public void TriggerCounter(int i)
    {

        // With ordered off every trigger advances; with it on only the expected next index does.
        if (!ordered || counter == i)
        {

            onCounterIncrise.Invoke();

           
            counter++;
            Debug.Log(counter);
            // Fires only on exact equality; e.g. with maxCounter 3 the third advance fires
            // onCounterEnd, and later advances go past it without firing again.
            if (counter == maxCounter)
            {
                onCounterEnd.Invoke();
                
            }
        }
        else
        {
            ResetCounter();
        }
    }
    public void ResetCounter()
    {
        // The flag ignores repeated wrong steps while the 0.3 second freeze is running.
        if (!corutineStarted)
        {
            corutineStarted = true;
            StartCoroutine(FreezeAsset());


            counter = 0;
            asset.GetComponent<AssetBarItemMuzickoLvl1>().item.GetComponent<AssetItemMouseControllerLvl1>().setDraging(false);
            asset.GetComponent<AssetBarItemMuzickoLvl1>().SetDragEnabled(false);
            onWrong.Invoke();
            Debug.Log("OVDE IDE ZVUK KAD SE POGRESI");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
        }
    }

    IEnumerator FreezeAsset()
    {

        yield return new WaitForSeconds(0.3f);
        asset.GetComponent<AssetBarItemMuzickoLvl1>().Select();
        corutineStarted = false;
        asset.GetComponent<AssetBarItemMuzickoLvl1>().SetDragEnabled(true);
        asset.GetComponent<AssetBarItemMuzickoLvl1>().item.GetComponent<AssetItemMouseControllerLvl1>().setDraging(true);
    }

    public void ActivateListenerOnIncrise(int index)
    {

        // index is the persistent listener's position in onCounterIncrise; RuntimeOnly turns it on
        // and Off turns it off.
        onCounterIncrise.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }
    public void DeactivateListenerOnIncrise(int index)
    {

        onCounterIncrise.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

}
