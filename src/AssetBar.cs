/*
 * Lays out a vertical bar of item slots and tracks which slots are filled. Start fits padding and
 * spacing to the screen aspect ratio and sizes takenAssetSpace to the number of child slots. Slots
 * are located by sibling index: AcitvateAsset fills the first free index, and MergeAssets and
 * RemoveFromAssets free indexes. The static selected holds the bar item currently selected, and
 * AssetBarItem and AssetBarClickDestination read and write it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssetBar : MonoBehaviour {

	public GameObject[] assets;
	public GameObject[] assetsOnScene;
	public static GameObject selected;
	/// <summary>
	/// Static so that the static MergeAssets can use it. It is indexed by a slot's sibling index,
	/// and true means occupied.
	/// </summary>
	static bool[] takenAssetSpace;
	static int lastSibling;

	VerticalLayoutGroup vlg;

	void Start () {

		vlg = GetComponent<VerticalLayoutGroup> ();

		AssetItemMouseController.counter=0;
		transform.parent.GetComponent<Canvas> ().worldCamera = Camera.main;
		// Moving a slot to this index pushes it to the end of the layout, out of the filled
		// region.
		lastSibling = transform.childCount-1;
		takenAssetSpace = new bool[transform.childCount];

		CalculateAssetBar ();


	
	}

	void CalculateAssetBar(){

		// Each supported aspect ratio gets fixed padding and spacing values; any other ratio falls
		// back to default.
		switch (SetCameraFieldOfView.myAspectRatio) {
				
		case SetCameraFieldOfView.AspecRatio._10_15:

			vlg.padding.top = -23;
			vlg.padding.bottom = -23;
			vlg.spacing=92;
			break;

		case SetCameraFieldOfView.AspecRatio._10_16:
			vlg.padding.top = -21;
			vlg.padding.bottom = -17;
			vlg.spacing=71;
			
			break;

		case SetCameraFieldOfView.AspecRatio._9_15:

			vlg.padding.top = -11;
			vlg.padding.bottom = -11;
			vlg.spacing=68;
			
			break;
			


			
		case SetCameraFieldOfView.AspecRatio._9_16:
			
			vlg.padding.top = 3;
			vlg.padding.bottom = 3;
			vlg.spacing=70;

			break;

		case SetCameraFieldOfView.AspecRatio._1_2:
			
			vlg.padding.top = 29;
			vlg.padding.bottom = 29;
			vlg.spacing=29;
			
			break;

		case SetCameraFieldOfView.AspecRatio._1_19:
			
			vlg.padding.top = 15;
			vlg.padding.bottom = 15;
			vlg.spacing=29;
			
			break;



		case SetCameraFieldOfView.AspecRatio._3_4:
			
			vlg.padding.top = -37;
			vlg.padding.bottom = -37;
			vlg.spacing=104;
			
			break;
		default:
			Debug.Log("Default");
			vlg.padding.top = -6;
			vlg.padding.bottom = 5;
			vlg.spacing=70;
			
			break;
			
			
			
		}
	}

	public static void MergeAssets(GameObject asset1,GameObject asset2,GameObject newAsset){
		// Example: with asset1 in slot 0 and asset2 in slot 2, slot 2 is freed, asset1's slot
		// moves to the end, and newAsset takes index 0, which stays marked as taken.
		takenAssetSpace [asset2.transform.parent.GetSiblingIndex ()] = false;

		int tempIndex = asset1.transform.parent.GetSiblingIndex ();
		asset1.transform.parent.SetSiblingIndex (lastSibling);
		asset2.GetComponent<AssetBarItem>().TurnOffBackgroundColor();
		asset1.GetComponent<AssetBarItem>().TurnOffBackgroundColor();
		asset1.transform.parent.gameObject.SetActive (false);

		// Hides every child of asset2's slot, including the highlight background that AssetBarItem
		// adds as a sibling.
		for (int i = 0; i < asset2.transform.parent.childCount; i++) {
			asset2.transform.parent.GetChild(i).gameObject.SetActive(false);		
		}

		newAsset.transform.SetSiblingIndex (tempIndex);
	
		newAsset.SetActive (true);

		AssetBar.selected = null;
	}

	public void AcitvateAsset(int indexInArray){
		Debug.Log ("AcitvateAsset");
		// With a selection active, this call only deselects and adds nothing.
		if (AssetBar.selected != null) {

			AssetBar.selected.GetComponent<AssetBarItem>().Deactivate();
				} else {

			// Takes the first free index. If every slot is taken, nothing is added. assets and
			// assetsOnScene are parallel arrays indexed by indexInArray.
			for (int i = 0; i < takenAssetSpace.Length; i++) {
					if (!takenAssetSpace [i]) {
					transform.GetChild (i).SetSiblingIndex (lastSibling);
					assets [indexInArray].transform.SetSiblingIndex (i);
					takenAssetSpace [i] = true;
					assetsOnScene[indexInArray].GetComponent<AssetToAssetbar>().AddToAssetAnimStart();
						break;
					}
			}
		}
	}

	public void RemoveFromAssets(GameObject assetForRemove){
        Debug.Log("remove form assetss");
		// The index comes from assetForRemove itself, so it must be the slot, whose child 0 holds
		// the AssetBarItem.
		takenAssetSpace [assetForRemove.transform.GetSiblingIndex ()] = false;
        assetForRemove.GetComponent<UnityEngine.UI.Image>().enabled = false;
		assetForRemove.transform.GetChild (0).GetComponent<AssetBarItem> ().Deactivate ();
		assetForRemove.transform.GetChild (0).gameObject.SetActive (false);
	}
}
