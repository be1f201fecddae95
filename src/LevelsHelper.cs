/*
 * Plays the locked-item sound when a level entry is clicked while a marker child is shown.
 * OnPointerDown computes lockd before the click arrives, and OnPointerClick reads it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelsHelper : MonoBehaviour, IPointerDownHandler, IPointerClickHandler
{

   
   public bool lockd;

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        Debug.Log(lockd);
        if (lockd == true)
        {
            Debug.Log("Nothing for now");
        } 
           
        else
        {
            // Reached when lockd is false, which means that marker child is active.
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LOCKED_ITEM);
        }

       
    }
    public void OnPointerDown(PointerEventData pointerEventData)
    {
       
     // lockd is true when the fifth child of the first child is inactive. This needs that child
     // hierarchy to exist, or GetChild throws.
     lockd = !transform.GetChild(0).GetChild(4).gameObject.activeInHierarchy ? true : false;
        Debug.Log(lockd);
    }
}
