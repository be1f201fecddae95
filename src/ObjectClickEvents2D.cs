/*
 * Turns mouse input on a collider into four UnityEvents: pressed on mouse down, released on mouse
 * up, drag while the button is held, and click on mouse up. Click fires only when a 2D ray from
 * the main camera through the cursor still hits this object. EnableAll and DisableAll switch every
 * persistent listener of all four events on or off.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectClickEvents2D : MonoBehaviour
{
   public UnityEvent onPressedEvent;
   public UnityEvent onRelesedEvent;
   public UnityEvent onClick;
   public UnityEvent onDrag;

   private void OnMouseDown()
   {
      onPressedEvent.Invoke();
   }

   private void OnMouseUp()
   {
      // Unity sends OnMouseUp to the object that got the mouse down, even if the cursor has moved
      // off it. Released therefore always fires, and the raycast decides whether the release
      // counts as a click.
      onRelesedEvent.Invoke();

      if (RaycastHit2DCheck())
         onClick.Invoke();
      
   }

   private void OnMouseDrag()
   {
      onDrag.Invoke();
   }

   bool RaycastHit2DCheck()
   {
      // Camera.main needs a camera tagged MainCamera. Only the first collider along the ray
      // counts, so a collider in front of this one blocks the click.
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      RaycastHit2D raycastHit = Physics2D.GetRayIntersection(ray);

      if (raycastHit && raycastHit.collider.gameObject == gameObject)
      {
         return true;
      }
      else
      {
         return false;
      }
   }

    public void EnableAll()
    {
        for (int i = 0; i < onPressedEvent.GetPersistentEventCount(); i++)
        {
            onPressedEvent.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
        }
        for (int i = 0; i < onRelesedEvent.GetPersistentEventCount(); i++)
        {
            onRelesedEvent.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
        }
        for (int i = 0; i < onClick.GetPersistentEventCount(); i++)
        {
            onClick.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
        }
        for (int i = 0; i < onDrag.GetPersistentEventCount(); i++)
        {
            onDrag.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
        }
    }

    public void DisableAll()
    {
        for (int i = 0; i < onPressedEvent.GetPersistentEventCount(); i++)
        {
            onPressedEvent.SetPersistentListenerState(i, UnityEventCallState.Off);
        }
        for (int i = 0; i < onRelesedEvent.GetPersistentEventCount(); i++)
        {
            onRelesedEvent.SetPersistentListenerState(i, UnityEventCallState.Off);
        }
        for (int i = 0; i < onClick.GetPersistentEventCount(); i++)
        {
            onClick.SetPersistentListenerState(i, UnityEventCallState.Off);
        }
        for (int i = 0; i < onDrag.GetPersistentEventCount(); i++)
        {
            onDrag.SetPersistentListenerState(i, UnityEventCallState.Off);
        }
    }

}
