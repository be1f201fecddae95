/*
 * Moves this object to the pointer position while keeping its distance from the main camera.
 */
using UnityEngine;

public class DragObject : MonoBehaviour {

	public void Draging()
    {
        // The z value is the depth from the camera, so ScreenToWorldPoint returns a point on the
        // object's current plane and not on the camera plane.
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 objPosInWorld = Camera.main.ScreenToWorldPoint(mousePosition);
        transform.position = objPosInWorld;
       
    }
}
