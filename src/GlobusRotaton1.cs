/*
 * Turns this object around its Z axis from pointer drags. Pressed stores the pointer's world
 * position at the object's depth. Each Rotation call compares the new position with the stored
 * one, rotates by the larger axis movement times speed, and then stores the new position for the
 * next call. The direction depends on which side of the world origin the pointer is on, so
 * dragging along a circle around the origin turns the object consistently.
 */
using UnityEngine;

public class GlobusRotaton1 : MonoBehaviour
{
    public float speed;
    float mouseX;
    float mouseY;
    Vector3 oldPosition;
    bool startMoveUP_LEFT;
    bool startMoveDOWN_LEFT;
    bool startMoveUP_RIGHT;
    bool startMoveDOWN_RIGHT;
    bool rotate;
 
    public void Pressed()
    {
        // The z component is the camera-to-object distance along Z, so ScreenToWorldPoint returns
        // a point in the object's plane.
        Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.transform.position.z - Camera.main.transform.position.z);
        oldPosition = Camera.main.ScreenToWorldPoint(pos);
    }

    public void Rotation()
    {
        Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.transform.position.z - Camera.main.transform.position.z);
        Vector3 newPos = Camera.main.ScreenToWorldPoint(pos);
        Debug.Log(newPos.ToString());
        Debug.Log(oldPosition.ToString());
       
        float deltaX = Mathf.Abs(oldPosition.x - newPos.x); //absolute difference between new and old
        float deltaY = Mathf.Abs(oldPosition.y - newPos.y);


        // Only the dominant axis drives the turn. When deltaX equals deltaY, including no movement
        // at all, no branch runs and only oldPosition is updated.
        if (deltaX > deltaY)
        {
            if (oldPosition.x < newPos.x)
            {
                // Example: moving right above the origin (y > 0) lowers Z; with speed 10, a 0.2
                // unit drag subtracts 2 degrees.
                if (newPos.y > 0)
                {
                    Debug.Log(">>>> OKRECE SE U DESNO");
                    deltaX *= speed;
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - deltaX);
                }
                else
                {
                    Debug.Log(">>>> OKRECE SE U LEVO");
                    deltaX *= speed;
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + deltaX);
                }
            }
            else
            {
                if (newPos.y > 0)
                {
                    Debug.Log(">>>> OKRECE SE U LEVO");
                    deltaX *= speed;
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + deltaX);
                }
                else
                {
                    Debug.Log(">>>> OKRECE SE U DESNO");
                    deltaX *= speed;
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - deltaX);
                }
            }
        } else if (deltaX < deltaY)
        {
            // Vertical drags mirror the horizontal case: moving up on the right (x > 0) raises Z,
            // and moving up on the left lowers it.
            if (oldPosition.y < newPos.y)
            {
                if (newPos.x > 0)
                {
                    Debug.Log(">>>> OKRECE SE U LEVO");
                    deltaY *= speed;
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + deltaY);
                }
                else
                {
                    Debug.Log(">>>> OKRECE SE U DESNO");
                    deltaY *= speed;
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - deltaY);
                }
            }
            else
            {
                if (newPos.x > 0)
                {
                    Debug.Log(">>>> OKRECE SE U DESNO");
                    deltaY *= speed;
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - deltaY);
                }
                else
                {
                    Debug.Log(">>>> OKRECE SE U LEVO");
                    deltaY *= speed;
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + deltaY);
                }
            }
        }  
       
        // Storing the new position makes each call use only the movement since the previous call,
        // not since Pressed.
        oldPosition = newPos;
    }

}
