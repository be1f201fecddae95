/*
 * On Escape, if the static enabledDialog is set, shows the dialog and deactivates this object.
 */
using UnityEngine;

public class BackQuitGame : MonoBehaviour {

	public GameObject dialog;

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Debug.Log ("Open dialog");
			if (enabledDialog) {
				dialog.SetActive (true);
				gameObject.SetActive (false);
			}
		}
	}

	void Izlaz () {
		Application.Quit ();
	}

	public static bool enabledDialog = false;
}
