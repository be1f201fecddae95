/*
 * Raises onClose at once or after a delay, and switches single persistent onClose listeners on or
 * off by index; the delayed switch keeps its index in a field until the timed callback runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MiniGameContrloller : MonoBehaviour {

    public UnityEvent onClose;

    public void Close()
    {
        onClose.Invoke();
        TouchController.instance.EnableZoomAfter(0.7f); 
        HintWithAssets.instance.SetDelay(0.0f);
    }

    public void CloseAfter(float sec)
    {
        StartCoroutine(CloseDelay(sec));
    }

    /// <summary>
    /// Unlike Close, this only raises onClose and skips the TouchController and HintWithAssets
    /// calls.
    /// </summary>
    IEnumerator CloseDelay(float sec)
    {
        yield return new WaitForSeconds(sec);
        onClose.Invoke();
    }

    public void ActivateListenerOnClose(int index)
    {
        onClose.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }

    public void DeactivateListenerOnClose(int index)
    {
        onClose.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    int step;
    public void ActivateListenerOnCloseDelay(int index)
    {
        step = index;
        // Delay is invoked by method name, so renaming it breaks this call. A second call within
        // 0.02 s overwrites step, so only the last index is switched on.
        Invoke("Delay", 0.02f);
    }

    void Delay()
    {
        onClose.SetPersistentListenerState(step, UnityEventCallState.RuntimeOnly);
    }
}
