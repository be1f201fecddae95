/*
 * Tracks which collider named otherName overlaps this trigger: OnTriggerStay sets otherObj each
 * physics step, and exit clears it.
 */
using UnityEngine;

public class TriggerEvent : MonoBehaviour
{
    public string otherName;
    public GameObject otherObj;

    private void OnTriggerStay(Collider other)
    {
        if(otherName == other.gameObject.name)
        {
            otherObj = other.gameObject;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (otherName == other.gameObject.name)
        {
            otherObj = null;
        }
    }

}
