/*
 * Acts as a scene target that accepts particular bar items. Click checks the item of the selected
 * AssetBarItem against items. A match fires onCorrectClick and notifies that item's controller; in
 * level 61 it also counts a correct object. A selection that does not match is dropped, with an
 * error sound in level 61. ClickSelfTrigerEvents fires the success events without notifying the
 * item.
 */
using UnityEngine;
using UnityEngine.Events;

public class AssetBarClickDestination : MonoBehaviour {

	public GameObject[] items;
	public UnityEvent onCorrectClick;
	Vector3 boxColliderSize;

	void Start () {
	
		// The size is cached so that BoxColliderToFront changes only z.
		boxColliderSize = GetComponent<BoxCollider> ().size;
	}

	public void Click(){

		for (int i = 0; i < items.Length; i++) {
						if (AssetBar.selected != null && AssetBar.selected.GetComponent<AssetBarItem> ().item == items [i]) {
				onCorrectClick.Invoke ();
						
								items [i].GetComponent<AssetItemMouseController> ().ClicOnDestination ();
								if (LevelController.currentLevelID == 61) {
									TriggerEnterError.correctObjectIndex++;
									

								

								}



								// Returning here keeps the matching selection from being
								// deactivated below.
								return;
						}
				}

		if (AssetBar.selected != null) {
			if(LevelController.currentLevelID ==61){
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
			}
						AssetBar.selected.GetComponent<AssetBarItem> ().Deactivate ();
				}


	}

	public void ClickSelfTrigerEvents(){
		
		for (int i = 0; i < items.Length; i++) {
			if (AssetBar.selected != null && AssetBar.selected.GetComponent<AssetBarItem> ().item == items [i]) {
				onCorrectClick.Invoke ();
				GetComponent<OnTriggerEnterEvent>().onOtherEnter.Invoke();
				return;
			}
		}
	}

	public void BoxColliderToFront(){
		
		// Shrinks the collider's depth to 0.3, keeping its other dimensions.
		boxColliderSize.z = 0.3f;
		GetComponent<BoxCollider> ().size = boxColliderSize;
	}
}
