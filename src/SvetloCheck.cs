/*
 * Lantern lighting steps. Check plays the petroleum sound, reselects PetrolejAsset and, once every
 * lamp is inactive, fires its move event. Sibica selects the match asset on the first call and
 * finishes the match on later calls.
 */
using UnityEngine;

public class SvetloCheck : MonoBehaviour {

	bool finish;
	public GameObject SibicaAsset;
	public GameObject SibicaMove;
	public GameObject PetrolejMove;
	public GameObject PetrolejAsset;
	public GameObject[] lampe;
	public GameObject[] objsToTurnOn;
	public int count;

	void Start () {
		count = 0;
	}

	public void Check () {
		Debug.Log ("IDE ZVUK Sipanje petroleja u fenjer");
		SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.PETROLEUM_INTO_LANTERN);
		PetrolejAsset.GetComponent<AssetBarItem> ().Select ();
		PetrolejAsset.GetComponent<AssetBarItem> ().Select ();
		// A third Select runs only if PetrolejAsset is still not AssetBar.selected after the two
		// calls.
		if (AssetBar.selected != PetrolejAsset) {
			PetrolejAsset.GetComponent<AssetBarItem> ().Select ();
		}
		// finish ends true only if every lamp is inactive; the loop stops at the first active one.
		// An empty lampe leaves the previous value.
		foreach (GameObject go in lampe) {
			if (!go.activeSelf) {
				finish = true;
			} else {
				finish = false;
				break;
			}
		}
		if (finish) {
			// Destroy takes effect at the end of the frame, so the next line can still read the
			// component.
			Destroy (PetrolejMove);
			PetrolejMove.GetComponent<AssetItemMouseController> ().onDestinationRelesed.Invoke ();
		}
	}

	public void Sibica () {
		Debug.Log ("IDE ZVUK Paljenje lampe sibicom");
		SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.MATCHES);
		// The first call only selects the match; every later call fires the event and removes the
		// match.
		if (count == 0) {
			count++;
			SibicaAsset.GetComponent<AssetBarItem> ().Select ();
			if (AssetBar.selected != SibicaAsset) {
				SibicaAsset.GetComponent<AssetBarItem> ().Select ();
			}
		} else {
			SibicaMove.GetComponent<AssetItemMouseController> ().onDestinationRelesed.Invoke ();
			Debug.Log ("Destroy");
			Destroy (SibicaMove);
			SibicaAsset.SetActive (false);
		}
	}


}
