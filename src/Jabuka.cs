/*
 * After MoveJabuka, moves toward newPos at speed units per second, then shows senka and trava on
 * arrival.
 */
using UnityEngine;

public class Jabuka : MonoBehaviour {

	public GameObject senka;
	public GameObject trava;

	public float speed;
	public Transform newPos;
	bool move;

	void Update () {
		if (move) {
			transform.position = Vector3.MoveTowards (transform.position, newPos.position, speed * Time.deltaTime);
			if (transform.position == newPos.transform.position) {
				senka.SetActive (true);
				trava.SetActive (true);
				move = false;
			}
		}
	}

	public void MoveJabuka () {
		move = true;
	}
}
