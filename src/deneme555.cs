/*
 * Pressed stores this object's start position and the pointer's world point on the object's z
 * plane, so a drag can be measured from them.
 */
using UnityEngine;

public class deneme555 : MonoBehaviour
{
    private Vector3 startPosition;
    private Vector3 startMousePosition;
    private bool moveEnabled;

    public void Pressed()
    {
        moveEnabled = true;
        startPosition = transform.position;
        
        var mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);

        startMousePosition = Camera.main.ScreenToWorldPoint(mousePos);
        
    }

    public void Relese()
    {
        moveEnabled = true;
        Debug.Log("relese "+ moveEnabled);
    }

    public void Draging()
    {
        // The pointer is converted to world space the same way as in Pressed.
        var mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);

        var newPos = Camera.main.ScreenToWorldPoint(mousePos);
        
    }
}
