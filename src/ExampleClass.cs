using UnityEngine;
using UnityEngine.EventSystems;                 // Required when using Event data.

/// <summary>
/// Logs each selection of this UI object for event monitoring.
/// </summary>
public class ExampleClass : MonoBehaviour, ISelectHandler     // required interface when using the OnSelect method.
{
//Do this when the selectable UI object is selected.                        
public void OnSelect (BaseEventData eventData)
	{
		Debug.Log(this.gameObject.name + " was selected");
	}
}
