/*
 * Watches 3D and 2D triggers for an object whose name equals otherName. It stores that object in
 * otherObj, flags its AssetItemMouseController as in its destination, and raises onOtherEnter and
 * onOtherExit. With onRelese set, the enter event waits until the left mouse button is released
 * while the object overlaps; Update checks this every frame. done records that enter has fired and
 * gates the OnTriggerStay path.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerEventTwo : MonoBehaviour
{
    public string otherName;
    public bool onRelese;
    public UnityEvent onOtherEnter;
    public UnityEvent onOtherExit;

    public GameObject otherObj;
    public bool useOnTriggerStay;
    bool done;

    private void Update()
    {
        // done is set here but not tested, so each mouse release while the object still overlaps
        // raises onOtherEnter again.
        if(onRelese && Input.GetMouseButtonUp(0) && otherObj!=null && otherObj.name.Equals(otherName))
        {
            done = true;
            onOtherEnter.Invoke();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals(otherName))
        {
            Debug.Log("trigger enter 3D "+this.gameObject.name + " "+other.gameObject.name);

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

    /// <summary>
    /// Logs every 2D collider before the name test, unlike the 3D handler, which logs only matches.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("trigger enter 2D "+this.gameObject.name + " " + other.gameObject.name);
        if (other.gameObject.name.Equals(otherName))
        {
            otherObj = other.gameObject;

            // The 2D exit handler clears otherObj when the tracked object leaves the trigger.
            if (other.GetComponent<AssetItemMouseController>() != null)
            {
                other.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }

            if (!onRelese)
            {
                onOtherEnter.Invoke();
                done = true;
            }
        }
    }

    /// <summary>
    /// The 2D exit clears otherObj and the flag but neither resets done nor raises onOtherExit,
    /// unlike the 3D exit.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name.Equals(otherName))
        {
            otherObj = null;
            if (other.GetComponent<AssetItemMouseController>() != null)
            {
                other.GetComponent<AssetItemMouseController>().enterInDestination = false;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Equals(otherName))
        {
            Debug.Log("trigger exit 3D " + this.gameObject.name + " " + other.gameObject.name);
            otherObj = null;

            if (other.GetComponent<AssetItemMouseController>() != null)
            {
                other.GetComponent<AssetItemMouseController>().enterInDestination = false;

            }

            // Resetting done lets the OnTriggerStay path raise onOtherEnter again the next time
            // the object overlaps.
            done = false;
             onOtherExit.Invoke();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // When on, this raises onOtherEnter once until exit clears done, and raises
        // onOtherExit for any other overlapping collider.
        if(useOnTriggerStay && !done)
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
}
