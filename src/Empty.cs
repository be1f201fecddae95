/*
 * Shows or hides its own GameObject through two parameterless public methods.
 */
using UnityEngine;

public class Empty : MonoBehaviour
{
    public void Active()
    {
        gameObject.SetActive(true);
    }


    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
