/*
 * Drags an object under the pointer unless SetPositionByColliders.locked is "locked", and snaps it
 * onto a touching object with the same name.
 */
using UnityEngine;

public class MoveObjectBio : MonoBehaviour {

    void OnMouseDrag()
    {
        
        if (SetPositionByColliders.locked!="locked")
        {
            // Keeps the object's distance from the camera, so ScreenToWorldPoint returns a point
            // in its current depth plane.
            Vector3 point = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);

            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(point);
            transform.position = worldPoint;
        }
        
    }

    private void OnTriggerStay(Collider other)
    {
        
            if (other.gameObject.name == gameObject.name)
            {
                transform.position = other.gameObject.transform.position;
                // Turning off both BoxColliders ends trigger and mouse events on them, so a
                // matched piece stays where it snapped.
                other.GetComponent<BoxCollider>().enabled = false;
                GetComponent<BoxCollider>().enabled = false;
            } 
        
        
    }
}
