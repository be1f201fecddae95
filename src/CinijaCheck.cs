/*
 * A click with CanFoodAsset selected fires the destination event and then disables this collider.
 */
using UnityEngine;

public class CinijaCheck : MonoBehaviour {

	public AssetItemMouseController aimc;

	public void Click () {
		if (AssetBar.selected != null && AssetBar.selected.name == "CanFoodAsset") {
			aimc.onDestinationRelesed.Invoke ();
			GetComponent<BoxCollider> ().enabled = false;
		}
	}
}
