/*
 * Recognises nine object names in three colour groups of three, and gives each name its own enter
 * event. An entrant whose name matches is stored in otherObj, and any AssetItemMouseController it
 * carries is flagged as inside a destination. With onRelese set, only this tracking happens and no
 * enter event fires. On exit, the flag is cleared only for the object currently held in otherObj.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnTriggerEnterBocice : MonoBehaviour
{
    public string zelena1;
    public string zelena2;
    public string zelena3;

    public string ljubicasta1;
    public string ljubicasta2;
    public string ljubicasta3;

    public string narandzasta1;
    public string narandzasta2;
    public string narandzasta3;

    public bool onRelese;
    public UnityEvent onZelena1Enter;
    public UnityEvent onZelena2Enter;
    public UnityEvent onZelena3Enter;

    public UnityEvent onLjubicasta1Enter;
    public UnityEvent onLjubicasta2Enter;
    public UnityEvent onLjubicasta3Enter;

    public UnityEvent onNarandzasta1Enter;
    public UnityEvent onNarandzasta2Enter;
    public UnityEvent onNarandzasta3Enter;

    public UnityEvent onOtherExit;

    public GameObject otherObj;
    public bool useOnTriggerStay;

    /// <summary>
    /// Set on every immediate entry but never cleared here.
    /// </summary>
    private bool done = false;

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("trigger enter 3D " + gameObject.name + " " + other.gameObject.name);
        // Every name check is a separate if, so an entrant matching names in several fields fires
        // each of their events in this order: the zelena group, then the narandzasta group, then
        // the ljubicasta group.
        if (other.gameObject.name.Equals(zelena1))
        {
            // Each matching entrant overwrites otherObj, so the last one to enter is the one
            // tracked for exit.
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                // This flags the dragged item as being over a destination; OnTriggerExit clears it.
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            // With onRelese set, no enter event fires from this class; only otherObj and the
            // destination flag are updated.
            if (!onRelese)
            {
                Debug.Log("upala");
                onZelena1Enter.Invoke();
                done = true;
            }


        }
        if (other.gameObject.name.Equals(zelena2))
        {
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese)
            {
                Debug.Log("upala");
                onZelena2Enter.Invoke();
                done = true;
            }

        }
        if (other.gameObject.name.Equals(zelena3))
        {
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese)
            {
                Debug.Log("upala");
                onZelena3Enter.Invoke();
                done = true;
            }

        }








        // The orange group is checked before the purple group, which fixes the order of events
        // when an entrant matches names from both.
        if (other.gameObject.name.Equals(narandzasta1))
        {
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese)
            {
                Debug.Log("upala");
                onNarandzasta1Enter.Invoke();
                done = true;
            }

        }
        if (other.gameObject.name.Equals(narandzasta2))
        {
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese)
            {
                Debug.Log("upala");
                onNarandzasta2Enter.Invoke();
                done = true;
            }

        }
        if (other.gameObject.name.Equals(narandzasta3))
        {
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese)
            {
                Debug.Log("upala");
                onNarandzasta3Enter.Invoke();
                done = true;
            }

        }






        // The last group follows the same pattern: track the entrant, flag its mouse controller,
        // then fire the event in immediate mode.
        if (other.gameObject.name.Equals(ljubicasta1))
        {
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese)
            {
                Debug.Log("upala");
                onLjubicasta1Enter.Invoke();
                done = true;
            }

        }
        if (other.gameObject.name.Equals(ljubicasta2))
        {
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese)
            {
                Debug.Log("upala");
                onLjubicasta2Enter.Invoke();
                done = true;
            }

        }
        if (other.gameObject.name.Equals(ljubicasta3))
        {
            otherObj = other.gameObject;
            if (otherObj.GetComponent<AssetItemMouseController>() != null)
            {
                otherObj.GetComponent<AssetItemMouseController>().enterInDestination = true;
            }
            if (!onRelese)
            {
                Debug.Log("upala");
                onLjubicasta3Enter.Invoke();
                done = true;
            }

        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only the tracked object is cleared; a named object that a later entrant replaced in
        // otherObj keeps its flag when it leaves.
        if (other.gameObject == otherObj)
        {
            otherObj = null;
            if (other.GetComponent<AssetItemMouseController>() != null)
            {
                other.GetComponent<AssetItemMouseController>().enterInDestination = false;
            }
        }
    }
}
