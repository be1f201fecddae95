/*
 * Raises press, release, drag, click, over and exit events for mouse input on a 3D collider. A
 * pressed flag links them, so over and exit from hovering fire only between a mouse down and the
 * next mouse up; exit also fires on every release.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectClickEventsSnake : MonoBehaviour
{
    public UnityEvent onPressedEvent;
    public UnityEvent onRelesedEvent;
    public UnityEvent onClick;
    public UnityEvent onDrag;
    public UnityEvent onOver;
    public bool onOverLoop;
    public UnityEvent onExit;

    bool pressed;
    bool overInvoked;
    public Camera clickCamera;
    

    private void OnMouseUp()
    {
        onRelesedEvent.Invoke();

        // A click needs a 3D raycast from clickCamera, which must be assigned, to hit this object
        // within 30 units of the ray origin at release.
        if (RelesedObject() == gameObject)
            Clicked();

        // The flags are cleared before onExit, so the next press starts with over able to fire
        // again.
        pressed = false;
        overInvoked = false;

        onExit.Invoke();
    }

    private void OnMouseDown()
    {
        onPressedEvent.Invoke();
        pressed = true;
    }

    private void OnMouseDrag()
    {
        onDrag.Invoke();
    }

    public void Clicked()
    {
        onClick.Invoke();
    }

    public GameObject RelesedObject()
    {
        RaycastHit hit;
        Ray ray = clickCamera.ScreenPointToRay(Input.mousePosition + Vector3.forward*90.71f);

        if (Physics.Raycast(ray, out hit, 30f))
            return hit.transform.gameObject;
        else
            return null;
    }

    private void OnMouseOver()
    {
        // With onOverLoop true, onOver fires once until OnMouseExit or release clears overInvoked. With it
        // false, onOver fires every frame while pressed and over the object.
        if (pressed && !overInvoked)
        {
            onOver.Invoke();
            if (onOverLoop)
                overInvoked = true;
        }
            
    }

    private void OnMouseExit()
    {
        if (pressed)
        {
            onExit.Invoke();
            overInvoked = false;
        } 
    }
}
