/*
 * Fires onOtherEnter and onOtherExit when a 3D or 2D collider whose GameObject name equals
 * otherName enters or leaves this trigger, and marks its AssetItemMouseController as in or out of
 * its destination. With onRelese set, entering only records otherObj, and Update fires
 * onOtherEnter on a mouse-button release while that object is still inside. The done flag is set
 * whenever onOtherEnter fires and cleared on exit; it gates the optional trigger-stay firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class OnTriggerEnterEvent : MonoBehaviour
{
    public string otherName;
    public bool onRelese = false;
    public UnityEvent onOtherEnter;
    public UnityEvent onOtherExit;
    public GameObject otherObj;
    public bool useOnTriggerStay = false;
    public float disableAfterInvoking;
    bool done = false;

    void Update()
    {
        // done is not checked here, so every release while otherObj is still set fires
        // onOtherEnter again.
        if (onRelese && Input.GetMouseButtonUp(0))
        {
            if (otherObj != null && otherObj.name.Equals(otherName))
            {
                Debug.Log("invoke trigger event OnTriggerEnterEvent");
                done = true;
                onOtherEnter.Invoke();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals(otherName))
        {
            // Stored even in release mode so Update can fire later; exit clears it.
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }

            if (!onRelese)
            {
                onOtherEnter.Invoke();
                done = true;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Equals(otherName))
        {
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }

            if (!onRelese)
            {
                onOtherEnter.Invoke();
                done = true;
            }
        }
    }

    public void TurnOffAndOnPhisics()
    {
        StartCoroutine(WaitToEnterInLevel());
    }

    /// <summary>
    /// Polls once per frame until LevelUI is active in the hierarchy, then makes this object's
    /// Rigidbody non-kinematic; the object needs a Rigidbody.
    /// </summary>
    IEnumerator WaitToEnterInLevel()
    {
        while (!LevelController.instance.LevelUI.activeInHierarchy)
        {
            yield return null;
        }

        GetComponent<Rigidbody>().isKinematic = false;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Equals(otherName))
        {
            otherObj = null;
            if (other.GetComponent<AssetItemMouseController>() != null)
            {
                other.GetComponent<AssetItemMouseController>().enterInDestination = false;
            }


            // Clearing done lets a later trigger stay fire onOtherEnter again.
            done = false;
            onOtherExit.Invoke();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name.Equals(otherName))
        {
            otherObj = null;
            if (other.GetComponent<AssetItemMouseController>() != null)
            {
                other.GetComponent<AssetItemMouseController>().enterInDestination = false;
            }

            done = false;
            onOtherExit.Invoke();
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Runs for each collider staying in the trigger on every physics step until a match fires
        // the enter event; until then, any non-matching collider fires onOtherExit on each step.
        if (useOnTriggerStay && !done)
        {
            if (other.gameObject.name.Equals(otherName))
            {
                otherObj = other.gameObject;
                onOtherEnter.Invoke();
                done = true;
            }
            else
            {
                onOtherExit.Invoke();
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (useOnTriggerStay && !done)
        {
            if (other.gameObject.name.Equals(otherName))
            {
                otherObj = other.gameObject;
                onOtherEnter.Invoke();
                done = true;
                Debug.Log(">>>>>>>>>>>>>>>> on stay inovke");
            }
            else
            {
                onOtherExit.Invoke();
            }
        }
    }

    public void DeactivateListenerOnCloseOnEnter(int index)
    {      
        // Turns an onOtherEnter listener off, while ActivateListenerOnCloseOnExit switches an
        // onOtherExit listener to RuntimeOnly; the two methods act on different events.
        onOtherEnter.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    public void ActivateListenerOnCloseOnExit(int index)
    {
        onOtherExit.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }
}
