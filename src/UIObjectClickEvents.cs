/*
 * Forwards Unity EventSystem pointer callbacks on a UI object to UnityEvents set in the inspector.
 * It implements IPointerDownHandler, which Unity requires before it delivers pointer-up and click
 * to the object. Click comes after up, when the release lands on the same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIObjectClickEvents : MonoBehaviour, IDragHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {

	public UnityEngine.Events.UnityEvent onPointerDown;
	public UnityEngine.Events.UnityEvent onPointerUp;
	public UnityEngine.Events.UnityEvent onPointerClick;
	public UnityEngine.Events.UnityEvent onPointerDrag;



	void Start () {

	}

	public void OnPointerDown(PointerEventData data)
	{
		Debug.Log ("pointer down on " + gameObject.name);
		onPointerDown.Invoke ();
	}

	public void OnPointerUp(PointerEventData data)
	{
		onPointerUp.Invoke ();
	}

	public void OnPointerClick(PointerEventData data)
	{
		onPointerClick.Invoke ();
	}

	public void OnDrag(PointerEventData data)
	{
		onPointerDrag.Invoke ();
	}

	/// <summary>
	/// Intended as an inspector target for one of the events; it raises the tutorial's
	/// background-click flag.
	/// </summary>
	public void TutorialBackgroundClick(){
		Tutorial.clickOnBackground = true;
	}

}
