/*
 * Watches a trigger zone for one specific object, otherObjEnter, which is matched by reference
 * rather than by name. Entry records it in otherObj and flags its AssetItemMouseController as
 * inside a destination. onOtherEnter fires on contact, or with onRelese set, on the next mouse-up
 * while it is inside. Exit clears the flag and fires onOtherExit.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnTriggerEnterObj : MonoBehaviour
{
    public GameObject otherObjEnter;

    public bool onRelese;
    public UnityEvent onOtherEnter;
    public UnityEvent onOtherExit;
    public GameObject otherObj;
    public bool useOnTriggerStay;

    private bool done = false;

    void Update()
    {
        if (onRelese && Input.GetMouseButtonUp(0))
        {
            // otherObj is cleared after firing, so each entry yields one release event; leaving
            // the zone before release also clears it.
            if (otherObj != null)
            {
                done = true;
                onOtherEnter.Invoke();
                otherObj = null;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {

        // Compares object references, so a copy with the same name does not count.
        if (other.gameObject == otherObjEnter)
        {

            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese)
            {
                Debug.Log("upala");
                onOtherEnter.Invoke();
                done = true;
            }

        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == otherObjEnter)
        {
            otherObj = null;
            if (other.GetComponent<AssetItemMouseController>() != null) {
                other.GetComponent<AssetItemMouseController>().enterInDestination = false;
            }
            // Clearing done lets OnTriggerStay fire the enter event again if useOnTriggerStay is
            // set.
            done = false;
            onOtherExit.Invoke();
        }

    }

    void OnTriggerStay(Collider other)
    {
        if (useOnTriggerStay && !done)
        {
            if (other.gameObject == otherObjEnter)
            {

                otherObj = other.gameObject;
                onOtherEnter.Invoke();
                done = true;
            }
            else
            {
                // Any other collider inside fires onOtherExit every physics step until the target
                // sets done.
                onOtherExit.Invoke();
            }
        }

    }
}
