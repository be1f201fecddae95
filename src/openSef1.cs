/*
 * Hides its own GameObject as soon as the component starts.
 */
using UnityEngine;

public class openSef1 : MonoBehaviour {

	void Start () {
		gameObject.SetActive(false);
	}
}
