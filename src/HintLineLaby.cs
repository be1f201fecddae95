/*
 * After the given delay, disables this object's LineRenderer, then calls SetStepDone(1) on
 * HintWithAssets.instance.
 */
using UnityEngine;
using UnityEngine.Events;

public class HintLineLaby : MonoBehaviour
{
    public void LineRendererOff(float delay)
    {
        Invoke("RenderOffDelay", delay);
    }

    private void RenderOffDelay()
    {
        GetComponent<LineRenderer>().enabled = false;
        HintWithAssets.instance.SetStepDone(1);
    }
}
