/*
 * Drags a strip vertically with the pointer. Clicked records the pointer's world y. Each
 * DragingUpDown moves the strip by the pointer's change times brzina and wraps it past ±obrtY to
 * the opposite end, localDown or localUp. It also squashes the strip's y scale the farther it sits
 * from local zero.
 */
using UnityEngine;

public class Strujomer : MonoBehaviour {

	public float obrtY;
	public float brzina;
	public float localUp;
	public float localDown;
	public GameObject traka;
	public float rotationScale1;

	private float worldUpTraka;
	private float worldDownTraka;
	private float rotationScale;

	private float oldPositionY;

	// Use this for initialization
	void Start () {
		worldUpTraka = traka.transform.TransformPoint(traka.transform.position.x, localUp, traka.transform.position.x).y;
		worldDownTraka = traka.transform.TransformPoint(traka.transform.position.x, localDown, traka.transform.position.x).y;
		rotationScale = 1f / localUp;
	}
	
	public void Clicked() {
		// Projects at this object's depth from the camera so the y matches the drag plane.
		Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);

		Vector3 worldPositionClicked = Camera.main.ScreenToWorldPoint(mousePosition);
		oldPositionY = worldPositionClicked.y;
	}

	public void DragingUpDown() {
		Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);

		Vector3 worldPositionClicked = Camera.main.ScreenToWorldPoint(mousePosition);
		// Positive when the pointer moves down, e.g. from 1.0 to 0.8 with brzina 2 gives 0.4, and
		// the strip then drops 0.4 world units.
		float yDif = (oldPositionY - worldPositionClicked.y) * brzina;

		// Checks the wrap against the position before this frame's move, e.g. obrtY 1.5 and y 1.6
		// jumps the strip to localDown.
		if (traka.transform.localPosition.y>0) {
			if (traka.transform.localPosition.y > obrtY) {
				Debug.Log("okret na gore");
				traka.transform.localPosition = new Vector3(traka.transform.localPosition.x, localDown, traka.transform.localPosition.z);
			}
		} else if(traka.transform.localPosition.y < 0) {
			if (traka.transform.localPosition.y < -obrtY) {
				Debug.Log("okret na dole");
				traka.transform.localPosition = new Vector3(traka.transform.localPosition.x, localUp, traka.transform.localPosition.z);
			}
		}
		traka.transform.position = new Vector3(traka.transform.position.x, traka.transform.position.y - yDif, traka.transform.position.z);
		// e.g. local y -0.5 with rotationScale1 0.2 gives y scale 0.9.
		float smanjiScale = Mathf.Abs(traka.transform.localPosition.y) * rotationScale1;
		traka.transform.localScale = new Vector3(1f, 1f - smanjiScale, 1f);
		// Stored so the next drag step measures only the newest movement.
		oldPositionY = worldPositionClicked.y;
	}
}
