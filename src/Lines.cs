/*
 * Instantiates a line prefab under this transform at the pointer's world position, moves it with
 * the pointer, then hides its mesh on release. OnMove and OnRelese rely on the object stored by
 * OnPress.
 */
using UnityEngine;

public class Lines : MonoBehaviour
{
    public GameObject linePrefab;
    GameObject line;
    public void OnPress()
    {
        // The depth is the camera-to-object z distance, so the point lands on this object's plane.
        var mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        var newPos = Camera.main.ScreenToWorldPoint(mousePos);
       
        newPos.z -= 0.01f;
        
        line = Instantiate(linePrefab, newPos, Quaternion.identity, this.transform);
        
        line.gameObject.name = "line";

    }

    public void OnMove()
    {
        var mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        var newPos = Camera.main.ScreenToWorldPoint(mousePos);
        
        newPos.z -= 0.01f;

        line.transform.position = newPos;
    }

    public void OnRelese()
    {
        line.GetComponent<MeshRenderer>().enabled = false;
    }
}
