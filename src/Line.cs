/*
 * Drags an object with the pointer. OnPress jumps it under the pointer at z 7, OnMove follows the
 * pointer at its current depth, and OnRelese pushes it back to z 7.1.
 */
using UnityEngine;

public class Line : MonoBehaviour {
	private Vector3 startPosition;
	
	public void OnPress() {
		// Uses the object's depth from the camera so ScreenToWorldPoint lands on the object's
		// plane.
		Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);

		Vector3 worldPositionClicked = Camera.main.ScreenToWorldPoint(mousePosition);
		transform.position = new Vector3(worldPositionClicked.x, worldPositionClicked.y, 7f);
	}

	public void OnRelese() {
		transform.position = new Vector3(transform.position.x, transform.position.y, 7.1f);
	}

	public void OnMove() {
		Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);

		Vector3 worldPositionClicked = Camera.main.ScreenToWorldPoint(mousePosition);
		transform.position = worldPositionClicked;
	}
}
