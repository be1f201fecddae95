/*
 * Mower held on a horizontal track. Clicking it with FuelAsset selected enables the trigger it
 * mows across, and each exit from that trigger drops a leaf and makes Natpis more opaque.
 */
using UnityEngine;

public class Kosilica : MonoBehaviour {

	public SpriteRenderer Natpis;

	public BoxCollider kosilicaTrigger;
	public AssetItemMouseController aimc;
	bool fuel;

	public GameObject leaf;

	void Start () {
		fuel = false;
	}

	void Update () {
		// Keeps local x in 1.44 to 4.787 and y at -2.06, so dragging only slides it sideways.
		if (transform.localPosition.x >= 4.787f) {
			Vector3 pos = transform.localPosition;
			pos.x = 4.787f;
			transform.localPosition = pos;
		}
		if (transform.localPosition.x <= 1.44f) {
			Vector3 pos = transform.localPosition;
			pos.x = 1.44f;
			transform.localPosition = pos;
		}
		if (transform.localPosition.y != -2.06f) {
			Vector3 pos = transform.localPosition;
			pos.y = -2.06f;
			transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Each pass adds 0.35 alpha. From alpha 0 the values are 0.35, 0.70 and 1.05, so the third
	/// pass reaches 1, plays the achievement sound and disables the trigger.
	/// </summary>
	void OnTriggerExit (Collider other) {
		if (other.name == "KosilicaTrigger") {
			Instantiate (leaf, transform.position, Quaternion.identity, transform.parent);
			Color c = Natpis.color;
			c.a += 0.35f;
			Natpis.color = c;
			if (c.a >= 1) {
				SoundsController.soundsController.PlaySound (SoundsController.SOUND_IDS.ACHIEVEMENT);
				kosilicaTrigger.enabled = false;
			}
		}
	}

	/// <summary>
	/// The trigger is enabled only here, so passes count only after this fuelling click.
	/// </summary>
	public void Click () {
		if (AssetBar.selected != null && AssetBar.selected.name == "FuelAsset") {
			kosilicaTrigger.enabled = true;
			aimc.onDestinationRelesed.Invoke ();
		}
	}

	public void Fuel () {
		fuel = true;
	}

	/// <summary>
	/// The running sound (104) plays while a fuelled mower is held; an unfuelled press with no
	/// selection plays the no-fuel sound (103).
	/// </summary>
	public void Press () {
		if (fuel) {
			SoundsController.soundsController.GameSounds [104].Clip.Play ();
		} else {
			if (AssetBar.selected == null) {
				SoundsController.soundsController.GameSounds [103].Clip.Play ();
			}
		}
	}

	/// <summary>
	/// Stops the running sound on every release, whether or not it was playing.
	/// </summary>
	public void Release () {
		SoundsController.soundsController.GameSounds [104].Clip.Stop ();
	}
}
