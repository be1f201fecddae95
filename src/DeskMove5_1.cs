/*
 * Moves an object only along X under the mouse, clamped to the minX..maxX range. Dragging it to
 * the edge on its exit side (minX when toLeft is set, otherwise maxX) increments a static counter,
 * invokes onFinished and destroys the object. When the shared count reaches 2, the desk's
 * AccelerometerDesk is activated. Every instance's Start resets the counter to 0.
 */
using UnityEngine;
using UnityEngine.Events;

public class DeskMove5_1 : MonoBehaviour
{

    public UnityEvent onFinished;
    public float minX;
    public float maxX;
    public GameObject sto;
    static int removed;
    public bool toLeft;
   private Vector3 targetPos;
    // Start is called before the first frame update
    void Start()
    {
        removed = 0;
        targetPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnMove()
    {
        // The camera-to-object depth used as z keeps the converted point on the object's plane.
        targetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        targetPos = Camera.main.ScreenToWorldPoint(targetPos);

        Vector3  newPosition = new Vector3(targetPos.x, transform.position.y, transform.position.z);
        // Example: with minX -2 and toLeft false, a mouse at x -3 clamps the object to -2 and
        // nothing is counted. Removal happens only at maxX for such an object.
        if (newPosition.x <= minX)
        {
           
            if (toLeft == true)
            {
                // The count is shared through the static field, so two separate objects together
                // trigger the desk activation.
                removed++;
                Debug.Log(removed);
               if (removed == 2)

                {
                    sto.GetComponent<AccelerometerDesk>().SetAcitve(true);
                }
                
                onFinished.Invoke();
                Destroy(this.gameObject);
            }

            newPosition = new Vector3(minX, newPosition.y, newPosition.z);
        }
        else if (newPosition.x >= maxX)
        {
            
            if (toLeft == false)
            {
                removed++;
                Debug.Log(removed);

                if (removed == 2)
                {
                    sto.GetComponent<AccelerometerDesk>().SetAcitve(true);
                }
                onFinished.Invoke();
                Destroy(this.gameObject);
            }
            newPosition = new Vector3(maxX, newPosition.y, newPosition.z);
        }
        transform.position = newPosition;
        
    }

}
