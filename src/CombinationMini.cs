/*
 * Judges an arrangement of pieces on a row of places. Each place records the piece on it through
 * TriggerEvent.otherObj, and an occupied place keeps its BoxCollider off. Znakovi calls Check
 * after moves, which raises onPlaced. Once every place is filled, Check compares the pieces' child
 * names. A correct order disables input and finishes the level after 1.3 s, and a wrong one sends
 * every piece home after 0.8 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CombinationMini : MonoBehaviour
{
    public UnityEvent onPlaced;
    public UnityEvent onRestart;
    public BoxCollider[] colliders;
    public GameObject[] places;
    public Level lvl;
    public GameObject tabla;
    /// <summary>
    /// Set by Check's scan and true only if no place was found empty; the scan stops at the first
    /// empty place.
    /// </summary>
    bool check;
    /// <summary>
    /// Makes the achievement sound play at most once for this component, even if FinisLevel runs
    /// again.
    /// </summary>
    bool once;

    public void DeactivateBoxColliders()
    {
        foreach (BoxCollider bc in colliders)
        {
            bc.enabled = false;
        }

        foreach (GameObject go in places)
        {
            go.GetComponent<BoxCollider>().enabled = false;
        }
    }

    public void ActivateBoxColliders()
    {
        foreach (BoxCollider bc in colliders)
        {
            bc.enabled = true;
        }

        foreach (GameObject go in places)
        {
            // An occupied place keeps its collider off so it cannot take a second piece; only
            // empty places become targets again.
            if(go.GetComponent<TriggerEvent>().otherObj == null)
            {
                go.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                go.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    public void Check()
    {
        Debug.Log("PLACED");
        onPlaced.Invoke();
        foreach (GameObject go in places)
        {
            if(go.GetComponent<TriggerEvent>().otherObj != null)
            {
                check = true;
            }
            else
            {
                check = false;
                break;
            }

        }

        if(check)
        {
            // Needs at least three places and reads the first child of each placed piece. Children
            // named plus, jednako, minus in places 0, 1 and 2 finish the level, and any other
            // order restarts.
            if(places[0].GetComponent<TriggerEvent>().otherObj.transform.GetChild(0).name == "plus" &&
                places[1].GetComponent<TriggerEvent>().otherObj.transform.GetChild(0).name == "jednako" &&
                    places[2].GetComponent<TriggerEvent>().otherObj.transform.GetChild(0).name == "minus")
            {

                StartCoroutine(FinisLevel());

            }
            else
            {
                Debug.Log("<color=red>WRONG PLAY RESTART SOUND</color>");
                StartCoroutine(ReturnDelay());
            }
        }
    }

    IEnumerator FinisLevel()
    {
        foreach (GameObject go in places)
        {
            go.GetComponent<BoxCollider>().enabled = false;
        }
        foreach (BoxCollider bc in colliders)
        {
            bc.enabled = false;
        }
        yield return new WaitForSeconds(1.3f);
        if(!once)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
            once = true;
        }
        lvl.GetComponent<Level>().FinishLevel();
        lvl.GetComponent<Animator>().SetBool("Front", false);
        tabla.GetComponent<BoxCollider>().enabled = false;

    }

    IEnumerator ReturnDelay()
    {
        foreach (BoxCollider bc in colliders)
        {
            bc.enabled = false;
        }
        yield return new WaitForSeconds(0.8f);
        foreach (GameObject go in places)
        {
            // Each piece goes back to its Znakovi.oldPlace position, and both ends of the link are
            // cleared: the piece's OnTriggerEnterEvent.otherObj and the place's
            // TriggerEvent.otherObj.
            go.GetComponent<TriggerEvent>().otherObj.transform.position = go.GetComponent<TriggerEvent>().otherObj.GetComponent<Znakovi>().oldPlace.transform.position;

            go.GetComponent<TriggerEvent>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj = null;
            go.GetComponent<TriggerEvent>().otherObj = null;

 
        }

        foreach (BoxCollider bc in colliders)
        {
            bc.enabled = true;
        }

        foreach (GameObject go in places)
        {
            go.GetComponent<BoxCollider>().enabled = true;
        }
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
    }

    /// <summary>
    /// Sends only placed pieces home and clears their links; the piece colliders are left off until
    /// ActivateBoxColliders turns them on.
    /// </summary>
    public void Restart()
    {
        foreach (BoxCollider bc in colliders)
        {
            bc.enabled = false;
        }

        foreach (GameObject go in places)
        {
            if(go.GetComponent<TriggerEvent>().otherObj != null)
            {
                go.GetComponent<TriggerEvent>().otherObj.transform.position = go.GetComponent<TriggerEvent>().otherObj.GetComponent<Znakovi>().oldPlace.transform.position;
                go.GetComponent<TriggerEvent>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj = null;
                go.GetComponent<TriggerEvent>().otherObj = null;
            }

        }

    }

    /// <summary>
    /// index is the position of a listener added in the Inspector; Off stops it from running when
    /// Check invokes onPlaced.
    /// </summary>
    public void DeactivateListenerOnPlaced(int index)
    {
        onPlaced.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    public void ActivateListenerOnPlaced(int index)
    {
        onPlaced.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }
}
