/*
 * Manages a vertical UI bar of asset slots, where each child of this object is one slot position.
 * Start resets the shared static state (the selected item and the drag-step counter), attaches the
 * parent canvas to the main camera, and allocates one "taken" flag per child. It then sets layout
 * padding and spacing for the current aspect ratio. AcitvateAsset fills the first free slot and
 * starts the scene object's fly-in animation, while MergeAssets and RemoveFromAssets free slots.
 * The static members are shared with other scripts, and MergeAssets depends on Start having run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AssetBarMuzickoLvl1 : MonoBehaviour
{

    private VerticalLayoutGroup vlg;

    public GameObject[] assets;
    public GameObject[] assetsOnScene;

    public static GameObject selected = null;

    /// <summary>
    /// One flag per child that exists at Start, indexed by sibling index; true means that position
    /// holds an asset.
    /// </summary>
    private static bool[] takenAssetSpace;

    /// <summary>
    /// Index of the last child at Start; any child moved here drops out of the visible order of
    /// filled slots.
    /// </summary>
    private static int lastSibling;

    void Start()
    {
        selected = null;
        vlg = GetComponent<VerticalLayoutGroup>();
        AssetItemMouseControllerLvl1.counter = 0;
        transform.parent.GetComponent<Canvas>().worldCamera = Camera.main;
        lastSibling = transform.childCount - 1;

        // The array length stays fixed at the child count from Start, so AcitvateAsset only scans
        // these positions.
        takenAssetSpace = new bool[transform.childCount];
        CalculateAssetBar();
    }

    private void CalculateAssetBar()
    {
        // Padding and spacing are tuned for each aspect ratio; any ratio not listed falls through
        // to default.
        switch (SetCameraFieldOfView.myAspectRatio)
        {
            case SetCameraFieldOfView.AspecRatio._10_15:
                vlg.padding.top = -23;
                vlg.padding.bottom = -23;
                vlg.spacing = 92;
                break;

            case SetCameraFieldOfView.AspecRatio._10_16:
                vlg.padding.top = -21;
                vlg.padding.bottom = -17;
                vlg.spacing = 71;
                break;

            case SetCameraFieldOfView.AspecRatio._9_15:
                vlg.padding.top = -11;
                vlg.padding.bottom = -11;
                vlg.spacing = 68;
                break;

            case SetCameraFieldOfView.AspecRatio._9_16:
                vlg.padding.top = 3;
                vlg.padding.bottom = 3;
                vlg.spacing = 70;
                break;

            case SetCameraFieldOfView.AspecRatio._1_2:
                vlg.padding.top = 29;
                vlg.padding.bottom = 29;
                vlg.spacing = 29;
                break;

            case SetCameraFieldOfView.AspecRatio._1_19:
                vlg.padding.top = 15;
                vlg.padding.bottom = 15;
                vlg.spacing = 29;
                break;
            case SetCameraFieldOfView.AspecRatio._3_4:
                vlg.padding.top = -37;
                vlg.padding.bottom = -37;
                vlg.spacing = 104;
                break;

            default:
                Debug.Log("Default");
                vlg.padding.top = -6;
                vlg.padding.bottom = 5;
                vlg.spacing = 70;
                break;
        }
    }

    /// <summary>
    /// asset1 and asset2 are items whose parents are bar slots; asset2's slot is freed, asset1's
    /// slot is hidden at the end, and newAsset takes asset1's old index, so that index's flag stays
    /// true.
    /// </summary>
    public static void MergeAssets(GameObject asset1, GameObject asset2, GameObject newAsset)
    {
        takenAssetSpace[asset2.transform.parent.GetSiblingIndex()] = false;

        // The index is read before the move, because SetSiblingIndex shifts it.
        int indexOfAsset1 = asset1.transform.parent.GetSiblingIndex();
        asset1.transform.parent.SetSiblingIndex(lastSibling);

        asset2.GetComponent<AssetBarItemMuzickoLvl1>().TurnOffBackgroundColor();

        asset1.GetComponent<AssetBarItemMuzickoLvl1>().TurnOffBackgroundColor();
        
        asset1.transform.parent.gameObject.SetActive(false);

        for (int i = 0; i < asset2.transform.parent.childCount; i++)
        {
            asset2.transform.parent.GetChild(i).gameObject.SetActive(false);
        }

        newAsset.transform.SetSiblingIndex(indexOfAsset1);
        newAsset.SetActive(true);
        selected = null;
    }

    public void AcitvateAsset(int indexInArray)
    {
        // While an item is selected, a call only deactivates that item and adds nothing.
        if (selected != null)
        {
            selected.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
            return;
        }

        // Takes the first free flag; e.g. flags [true, false, ...] give i = 1, so child 1 moves to
        // the end and the asset is placed at index 1.
        for (int i = 0; i < takenAssetSpace.Length; i++)
        {
            if (!takenAssetSpace[i])
            {
                // The current occupant is moved away first, so the asset inserted at i lands
                // exactly at i.
                transform.GetChild(i).SetSiblingIndex(lastSibling);
                assets[indexInArray].transform.SetSiblingIndex(i);
                takenAssetSpace[i] = true;
                assetsOnScene[indexInArray].GetComponent<AssetToAssetBarMuzickoLvl1>().AddToAssetAnimStart();
                return;
            }
        }
    }

    public void RemoveFromAssets(GameObject assetForRemove)
    {
        // Here the argument is the slot itself, so its own sibling index is the one freed.
        takenAssetSpace[assetForRemove.transform.GetSiblingIndex()] = false;

        assetForRemove.GetComponent<Image>().enabled = false;
        assetForRemove.transform.GetChild(0).GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
        assetForRemove.transform.GetChild(0).gameObject.SetActive(false);
    }
}
