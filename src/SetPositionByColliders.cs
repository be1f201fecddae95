/*
 * When a trigger collider with the same name as this object enters, the object snaps to that
 * collider's position and ends the level through the Level component on its parent. Every matching
 * entry calls FinishLevel again.
 */
using UnityEngine;

public class SetPositionByColliders : MonoBehaviour {

	public static string locked;

	void OnTriggerEnter(Collider objects){

		if (objects.name == this.gameObject.name) {
			transform.position = objects.transform.position;
			locked = "locked";
			transform.parent.GetComponent<Level>().FinishLevel();
		}

	}



}
