/*
 * Logs pointer events and, while the object is dragged, moves it to the mouse position in world
 * space.
 */
using UnityEngine;

public class Test : MonoBehaviour {

    public void OnObjectPressed()
    {
        Debug.Log("object pressed");
    }
    public void OnObjectRelesed()
    {
        Debug.Log("object relesed");
    }
    public void OnObjectClick()
    {
        Debug.Log("object click");
    }
    public void OnObjectDrag()
    {
        // z is the object's distance from the main camera along world z, so the object keeps that
        // depth while it follows the cursor.
        Vector3 vec = new Vector3(Input.mousePosition.x,
            Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 tmp = Camera.main.ScreenToWorldPoint(vec);
        transform.position = tmp;
    }
}
