using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Button handler: passes its four configured indices to the tile puzzle as one rotation.
/// </summary>
public class ActivatorCall : MonoBehaviour
{
    public int obj1;
    public int obj2;
    public int obj3;
    public int obj4;
    public GameObject ClickPuzzle;
    
    /// <summary>
    /// The four indices must be valid positions in listOfAllElements on the ActivatorZalvoza
    /// target.
    /// </summary>
    public void CallClickPuzzle()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
        ClickPuzzle.GetComponent<ActivatorZalvoza>().Click(obj1,obj2,obj3,obj4);
    }
}
