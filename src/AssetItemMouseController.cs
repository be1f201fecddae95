/*
 * Handles dragging an item that was taken out of the asset bar and placed on the scene, and
 * dropping or clicking it on a target object. After the item is enabled under the pointer, Update
 * calls Draging every frame to make it follow the mouse in world space. Moving past
 * AssetBarItem.maxRight hides its sprites and masks, and moving back shows them again. Trigger
 * callbacks track whether the item overlaps its destination. Relesed and ClicOnDestination then
 * compare the shared static counter with the item's two order values to pick which UnityEvent
 * fires, and they advance the counter so steps happen in sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AssetItemMouseController : MonoBehaviour {

    public GameObject asset;

    public GameObject destination;

    public int orderForDestination;
    public int orderForDestination2;

    public bool enableCounter;

    public UnityEvent onDestinationRelesed;
    public UnityEvent onDestinationRelesed2;

    public bool enterInDestination;

    public bool draging;

    public GameObject senka;

    /// <summary>
    /// Shared by every instance, so it holds the current step of the whole puzzle. For example,
    /// with counter 2, an item whose orderForDestination is 2 fires onDestinationRelesed and sets
    /// counter to 3, so only an item ordered 3 can act next.
    /// </summary>
    public static int counter = 0;

    private Vector3 oldPosition;
    private Vector3 boundsPosition;

    private bool move;
    private bool moveInAssets = false;
    
	// Use this for initialization
	void Start () {

	}
    
    /// <summary>
    /// Handles a drop. The primary order is tested before the secondary one, so if both equal
    /// counter only onDestinationRelesed fires. A wrong-order drop on the destination deactivates
    /// the item only when enableCounter is set. In every case the item then either deactivates or,
    /// with stayOpenAfterDestinationRelese, just stops counting as shown on the scene.
    /// </summary>
    public void Relesed() {
        Debug.Log("item relesed");
        draging = true;
        if (enterInDestination) {
            Debug.Log(orderForDestination + " " + counter);
            if (orderForDestination == counter) {
                counter++;
                onDestinationRelesed.Invoke();
                Debug.Log(">>>>>>>invoked");
            } else if (orderForDestination2 == counter) {
                counter++;
                onDestinationRelesed2.Invoke();
            }
            else if (enableCounter) {
                asset.GetComponent<AssetBarItem>().Deactivate();
            }
            // Cleared so the next drop counts as inside only after a fresh trigger enter.
            enterInDestination = false;
        }

        if (!asset.GetComponent<AssetBarItem>().stayOpenAfterDestinationRelese) {
            asset.GetComponent<AssetBarItem>().Deactivate();
            Debug.Log(">>>>>>>deactivate from assetitemmousecontroledr");
        } else {
            asset.GetComponent<AssetBarItem>().showedOnScene = false;
        }

    }
    
    public void SetEnterInDestination(bool b) {
        enterInDestination = b;
    }

    /// <summary>
    /// Click version of the drop check: unlike Relesed, a wrong order always deactivates the item,
    /// and on level 61 it also plays the error sound.
    /// </summary>
    public void ClicOnDestination() {
        if (orderForDestination == counter) {
            counter++;
            onDestinationRelesed.Invoke();
        } else if (orderForDestination2 == counter) {
            counter++;
            onDestinationRelesed2.Invoke();
        } else {
            if(LevelController.currentLevelID == 61)
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
            asset.GetComponent<AssetBarItem>().Deactivate();
        }
    }

    void OnTriggerExit(Collider other) {
        // Only the configured destination changes the flag; overlaps with any other collider are
        // ignored.
        if (other.gameObject == destination)
            enterInDestination = false;
    }
    void OnTriggerEnter(Collider other) {
        if (other.gameObject == destination) {
            enterInDestination = true;
        }
    }

    /// <summary>
    /// Re-arms the item each time it is shown. Following starts only if the left button went down
    /// in this same frame and the raycast hits this object; otherwise move keeps whatever value it
    /// had.
    /// </summary>
    private void OnEnable()
    {
        if (senka != null) {
            senka.SetActive(false);
        }
            draging = true;
        GetComponent<Collider>().enabled = true;
        if (Input.GetMouseButtonDown(0)) {
            GameObject g = RaycastFunct2DCamera(Input.mousePosition);
            if (g == gameObject) {
                move = true;
            }
            else {
                move = false;
            }
        }

    }
    void Update() {
        // Release is checked before Draging, so the item does not move again on the frame the
        // button comes up.
        if (Input.GetMouseButtonUp(0) && move) {
            move = false;
        }
        if (move) {
            Draging();
        }
    }

    /// <summary>
    /// Returns the first object hit within 30 units along the pointer's ray, or null when nothing
    /// is hit.
    /// </summary>
    private GameObject RaycastFunct2DCamera(Vector3 tach) {

        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 90.71f);

        if (Physics.Raycast(ray, out hit, 30f)) {
            return hit.transform.gameObject;
        }
        return null;
    }

    public void Draging() {
        if (draging) {
            // The depth is 8 minus the camera's z, so for a camera looking along the z axis the
            // world point lands on the plane z = 8.
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 8 - Camera.main.transform.position.z);
            Vector3 pointNew = Camera.main.ScreenToWorldPoint(mousePos);
            // moveInAssets makes the hide happen once, on crossing to the right of maxRight. A
            // pointer exactly at maxRight matches neither branch, so the item stays put that
            // frame.
            if (pointNew.x > AssetBarItem.maxRight && moveInAssets == false) {
                asset.GetComponent<AssetBarItem>().showedOnScene = false;
                moveInAssets = true;
                ShowWholeSpriteAndMasks(false);              
            } else if (pointNew.x < AssetBarItem.maxRight) {
                if (moveInAssets) {
                    asset.GetComponent<AssetBarItem>().showedOnScene = true;
                    moveInAssets = false;
                    ShowWholeSpriteAndMasks(true);
                }
                // The point is tested in the parent's local space; if a FieldOfMove exists and
                // rejects it, the item keeps its last position instead of snapping.
                Vector3 p = transform.parent.InverseTransformPoint(pointNew);
                if (GetComponent<FieldOfMove>() != null) {
                    if (GetComponent<FieldOfMove>().IsInTheFieldWithException(p)) {
                        transform.position = pointNew;
                    }
                }
                else {
                    transform.position = pointNew;
                }
            }
        }
        
    }

    /// <summary>
    /// Stores the pointer's world position so Move can work with deltas from it.
    /// </summary>
    public void Pressed() {
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        oldPosition = Camera.main.ScreenToWorldPoint(mousePos);
    }

    /// <summary>
    /// Delta-based drag: the item moves by the pointer's change since the last call, so it keeps
    /// its offset from the pointer instead of jumping onto it.
    /// </summary>
    public void Move() {
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 pointNew = Camera.main.ScreenToWorldPoint(mousePos);
        if (pointNew.x > AssetBarItem.maxRight && moveInAssets == false)
        {
            asset.GetComponent<AssetBarItem>().showedOnScene = false;
            moveInAssets = true;
            ShowWholeSpriteAndMasks(false);
        }
        else if (pointNew.x < AssetBarItem.maxRight)
        {
            if (moveInAssets) {
                asset.GetComponent<AssetBarItem>().showedOnScene = true;
                moveInAssets = false;
                ShowWholeSpriteAndMasks(true);
            }
            Vector3 p = transform.parent.InverseTransformPoint(pointNew);
            Debug.Log("old minus new = " + (oldPosition + pointNew));
            if (GetComponent<FieldOfMove>() != null) {
                if (GetComponent<FieldOfMove>().IsInTheFieldWithException(transform.localPosition)) {
                    Debug.Log("Item drag");
                    // For example, item x 1.0, previous pointer x 0.5 and new pointer x 0.8 give a
                    // delta of 0.3, so the item goes to x 1.3, with z forced to 8.
                    Vector3 first = transform.position - (oldPosition - pointNew);
                    first.z = 8;
                    transform.position = first;
                    oldPosition = pointNew;
                    boundsPosition = Vector3.zero;
                }
                else {
                    // boundsPosition holds the first pointer point seen outside the field, and
                    // zero means unset. Only the first matching axis test applies: with bounds x
                    // 2, a pointer at x 1.5 moves the item back toward the field, while one at x
                    // 2.5 leaves it still.
                    if (boundsPosition == Vector3.zero)
                        boundsPosition = pointNew;
                    if (boundsPosition.x > 0 && boundsPosition.x > pointNew.x) {
                        transform.position -= oldPosition - pointNew;
                    }
                    else if (boundsPosition.x < 0 && boundsPosition.x < pointNew.x) {
                        transform.position -= oldPosition - pointNew;
                    }
                    else if (boundsPosition.y > 0 && boundsPosition.y > pointNew.y) {
                        transform.position -= oldPosition - pointNew;
                    }
                    else if (boundsPosition.y < 0 && boundsPosition.y < pointNew.y) {
                        transform.position -= oldPosition - pointNew;
                    }
                    // Updated even when the move was refused, so the next delta is measured from
                    // the current pointer.
                    oldPosition = pointNew;

                }
            }
            else {
                Vector3 first = transform.position - (oldPosition - pointNew);
                first.z = 8;
                Debug.Log(first);
                transform.position = first;
                oldPosition = pointNew;
            }
        }
    }

    public void setDraging(bool b) {
        draging = b;
    }

    /// <summary>
    /// Toggles the item's own renderer, every renderer and mask below it, and the renderer of senka
    /// when one is set.
    /// </summary>
    public void ShowWholeSpriteAndMasks(bool b) {
        GetComponent<SpriteRenderer>().enabled = b;
        SpriteRenderer[] sr = transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sprite in sr)
        {
            sprite.enabled = b;
        }
        SpriteMask[] sm = transform.GetComponentsInChildren<SpriteMask>();
        foreach (SpriteMask mask in sm)
        {
            mask.enabled = b;
        }
        if (senka != null) {
            senka.GetComponent<SpriteRenderer>().enabled = b;
        }
    }
}
