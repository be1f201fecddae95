/*
 * Keeps the object last overlapping this trigger; leaving never clears it.
 */
using UnityEngine;

public class NumberCheck : MonoBehaviour
{
    public GameObject currentGameObject;

    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        currentGameObject = other.gameObject;
    }
}
