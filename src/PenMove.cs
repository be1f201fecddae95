    /*
     * Reveals a sprite named WhiteBackground by raising its alpha while the pen's trigger stays
     * inside it. The graphite sound plays from entry until exit or Release. Once alpha passes
     * endOnAlphaPercent / 100, the sound stops and onAlphaPercent fires. This happens only once,
     * because eventTriggered is never cleared.
     */
    using UnityEngine;
using UnityEngine.UI;

public class PenMove : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent onDrag;
    float alpha;
    bool eventTriggered;
    public float endOnAlphaPercent;
    public UnityEngine.Events.UnityEvent onAlphaPercent;

bool once = false;


    void OnTriggerStay(Collider other)
    {
        
        if (other.name.Equals("WhiteBackground"))
        {
            // The alpha is this component's field, so it carries over when the pen leaves and
            // re-enters.
            other.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
            // Each stay call adds 0.002. With endOnAlphaPercent at 60, the threshold is 0.6, which
            // is passed after about 300 calls.
            alpha += 0.002f;
           
            Debug.Log(" OVDE IDE ZVUK Prevlacenje grafita po platnu");
            
            // Dividing by 100 turns the percent into the 0 to 1 range of a color alpha.
            if (alpha > endOnAlphaPercent /100 && eventTriggered == false)
            {
                eventTriggered = true;
                SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.GRAPHITE_PEN);
                once = true;
                onAlphaPercent.Invoke();
            }
        }
    
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("WhiteBackground"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GRAPHITE_PEN);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name.Equals("WhiteBackground"))
        {
            SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.GRAPHITE_PEN);
            once = false;
        }
    }

    public void Release()
    {
        Debug.Log("RELEASE<<<<");
        SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.GRAPHITE_PEN);
        once = false;
    }
}
