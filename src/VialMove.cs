/*
 * Lets a vial be dragged under the pointer at depth posZ until its 2D trigger meets an object with
 * the same name. It then snaps to that object's position, stops following drags, and activates
 * ClickedColor.vial2.
 */
using UnityEngine;

public class VialMove : MonoBehaviour
{
    public float posZ;
    private string pieceStatus = string.Empty;


    public VialMove()
    {
    }

    void Start()
    {    
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnMouseDrag()
    {
        if (pieceStatus != "locked")
        {
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, posZ);
            Vector3 objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
            transform.position = objPosition;
        }  
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == gameObject.name)
        {
            gameObject.transform.position = other.gameObject.transform.position;
            pieceStatus = "locked";
            // This runs on every matching entry, even after the vial is locked.
            ClickedColor.vial2.gameObject.SetActive(true);
        }
    }

}
