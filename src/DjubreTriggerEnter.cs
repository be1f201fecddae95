/*
 * Watches trigger contacts for a collider named otherName and keeps a reference to it while it is
 * inside. It raises the enter event, and raises the exit event only when OnExit is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DjubreTriggerEnter : MonoBehaviour
{
    public string otherName;
    public UnityEvent OnOtherEnter;
    public UnityEvent OnOtherExit;
    public GameObject otherObj;

    public bool OnExit;

    private void OnTriggerEnter(Collider other)
    {

        if (other.name == otherName)
        {
            otherObj = other.gameObject;
            OnOtherEnter.Invoke();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == otherName)
        {

            if (OnExit)
            {
                OnOtherExit.Invoke();
            }

            // Cleared on every matching exit, whether or not the exit event fired.
            otherObj = null;
        }





    }




}
