/*
 * Switches the persistent, Inspector-set listeners of four UnityEvents between RuntimeOnly and
 * Off, one at a time, per event or all at once, either now or after a delay. Of the four events,
 * this class raises only onDrag, from OnMouseDrag while TouchController.isZooming is false; the
 * pressed, released and click events are only switched on or off here. Listeners added at runtime
 * with AddListener are not affected by these switches.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectClickEvents : MonoBehaviour
{

    public UnityEvent onPressedEvent;
    public UnityEvent onRelesedEvent;
    public UnityEvent onClick;
    public UnityEvent onDrag;
    
    private void OnMouseDrag()
    {
        // Drag listeners are skipped while the static zoom flag is set, so dragging does not run
        // during a zoom.
        if (TouchController.isZooming == false)
        {
            onDrag.Invoke();
        }
    }

    public void ActivateListenerOnClick(int index)
    {
        onClick.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }

    public void DeactivateListenerOnClick(int index)
    {
        onClick.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    public void DectivateListenerOnRelese(int index)
    {
        onRelesedEvent.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    public void DisableDrag()
    {
        // The loop rereads the listener count on each pass; with no persistent listeners it does
        // nothing.
        for (int i = 0; i < onDrag.GetPersistentEventCount(); i++)
        {
            onDrag.SetPersistentListenerState(i, UnityEventCallState.Off);
        } 
    }

    public void EnableDrag()
    {
        for (int i = 0; i < onDrag.GetPersistentEventCount(); i++)
        {
            onDrag.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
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

    /// <summary>
    /// Invoke takes the method name as a string, so renaming EnableAll or DisableAll breaks the
    /// delayed calls. Pending calls run in delay order: EnableAllDelay(1) followed by
    /// DisableAllDelay(0.5) leaves all listeners on, because DisableAll runs at 0.5 s and EnableAll
    /// at 1 s.
    /// </summary>
    public void EnableAllDelay(float delay)
    {
        Invoke("EnableAll", delay);
    }

    public void DisableAllDelay(float delay)
    {
        Invoke("DisableAll", delay);
    }

}
