/*
 * Controls a draggable scene copy of an asset bar item and decides what happens when it is dropped
 * on or clicked at its destination. There are two drag modes: Update calls Draging, which makes
 * the object follow the pointer, and Pressed followed by Move shifts it by pointer deltas. In both
 * modes, crossing AssetBarItemMuzickoLvl1.maxRight hides the object and marks it as not shown on
 * the scene. Trigger enter and exit with the destination set a flag that Relesed reads. Drops and
 * clicks are accepted only in the step order held by the static counter, which all instances share
 * and AssetBarMuzickoLvl1.Start resets.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class AssetItemMouseControllerLvl1 : MonoBehaviour
{
    public GameObject asset;

    public GameObject destination;
    public int orderForDestination;
    public int orderForDestination2;

    /// <summary>
    /// Read only in Relesed: when true, an out-of-order drop deactivates the asset.
    /// </summary>
    public bool enableCounter;

    public UnityEvent onDestinationRelesed;
    public UnityEvent onDestinationRelesed2;
    public bool enterInDestination;

    public bool draging = false;

    public GameObject senka;

    /// <summary>
    /// Static step index shared by all instances; a drop succeeds only when one of the
    /// orderForDestination fields equals it.
    /// </summary>
    public static int counter;

    private Vector3 oldPosition;
    private Vector3 boundsPosition;

    bool move;
    bool moveInAssets;

    /// <summary>
    /// orderForDestination is tested before orderForDestination2, so if both equal counter only the
    /// first event fires; e.g. counter 2 with orderForDestination 2 fires onDestinationRelesed and
    /// makes counter 3.
    /// </summary>
    public void Relesed()
    {
        Debug.Log("item relesed");
        draging = true;
        if (enterInDestination)
        {
            if (orderForDestination == counter)
            {
                counter++;
                onDestinationRelesed.Invoke();

            }
            else if (orderForDestination2 == counter)
            {
                counter++;
                onDestinationRelesed2.Invoke();

            }
            else if (enableCounter)
            {
                asset.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
            }
            // Cleared so that the next release counts only after a fresh trigger enter.
            enterInDestination = false;
        }

        // Whatever the destination outcome, the item closes unless it is set to stay open; if it
        // stays open, it is only marked as not shown on the scene.
        if (!asset.GetComponent<AssetBarItemMuzickoLvl1>().stayOpenAfterDestinationRelese)
        {
            asset.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
        }
        else
        {
            asset.GetComponent<AssetBarItemMuzickoLvl1>().showedOnScene = false;
        }

    }

    public void SetEnterInDestination(bool b)
    {
        enterInDestination = b;
    }

    /// <summary>
    /// Uses the same step check as Relesed but needs no trigger contact, and a wrong step always
    /// deactivates, whatever enableCounter holds.
    /// </summary>
    public void ClicOnDestination()
    {
        if (orderForDestination == counter)
        {
            counter++;
            onDestinationRelesed.Invoke();

        }
        else if (orderForDestination2 == counter)
        {
            counter++;
            onDestinationRelesed2.Invoke();
        }
        else
        {
            asset.GetComponent<AssetBarItemMuzickoLvl1>().Deactivate();
        }
    }



    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == destination)
        {

            enterInDestination = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject == destination)
        {

            enterInDestination = true;
        }
    }

    /// <summary>
    /// When the object is enabled in the same frame as a mouse press, dragging begins only if a
    /// raycast from the pointer hits this object.
    /// </summary>
    private void OnEnable()
    {
        if (senka != null)
        {
            senka.SetActive(false);
        }
        draging = true;
        GetComponent<Collider>().enabled = true;

        if (Input.GetMouseButtonDown(0))
        {

            GameObject test = RaycastFunct2DCamera(Input.mousePosition);
            if (test == this.gameObject)
            {
                move = true;

            }
            else
            {
                move = false;
            }
        }
    }

    private void Update()
    {
        // move is cleared before the drag step, so the frame in which the button is released does
        // not move the object.
        if (Input.GetMouseButtonUp(0) && move)
        {
            move = false;
        }
        if (move)
        {
            Draging();
        }
    }
     
    private GameObject RaycastFunct2DCamera(Vector3 tach)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 90.71f);
        // Returns the first collider hit within 30 units, or null.
        if (Physics.Raycast(ray, out hit, 30))
        {
            return hit.transform.gameObject;
        }
        return null;
    }


    public void Draging()
    {
        if (draging)
        {

            // The depth is the object's z distance from the camera, so the converted point lies in
            // the object's own plane.
            Vector3 touch = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);

            Vector3 distance = Camera.main.ScreenToWorldPoint(touch);

            // moveInAssets makes the hide happen only once per crossing; a pointer x exactly equal
            // to maxRight matches neither branch, so nothing moves.
            if(distance.x > AssetBarItemMuzickoLvl1.maxRight && !moveInAssets)
            {
                asset.GetComponent<AssetBarItemMuzickoLvl1>().showedOnScene = false;
                moveInAssets = true;
                ShowWholeSpriteAndMasks(false);

            }else if(distance.x < AssetBarItemMuzickoLvl1.maxRight)
            {
                if (moveInAssets)
                {
                    asset.GetComponent<AssetBarItemMuzickoLvl1>().showedOnScene = true;
                    moveInAssets = false;
                    ShowWholeSpriteAndMasks(true);
                }
                // The pointer is converted into the parent's local space for FieldOfMove, and the
                // object moves only when that point is inside the field.
                Vector3 distanceInArea = transform.parent.InverseTransformPoint(distance);
                if (GetComponent<FieldOfMove>() != null)
                {
                    if (GetComponent<FieldOfMove>().IsInTheFieldWithException(distanceInArea))
                    {
                        Debug.Log("Item drag");
                        transform.position = distance;
                    }
                }
                else
                {
                    Debug.Log("Item drag");
                    transform.position = distance;
                }
            }
        }
    }

    

    /// <summary>
    /// Stores the starting pointer point in world space; Move needs this before its first delta.
    /// </summary>
    public void Pressed()
    {
        Vector3 touch = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        oldPosition = Camera.main.ScreenToWorldPoint(touch);
    }

    /// <summary>
    /// Moves by the change in pointer position rather than snapping to it; e.g. old (1,0) and new
    /// (1.5,0.2) shift the object by (0.5,0.2), with z forced to 8.
    /// </summary>
    public void Move()
    {

        Vector3 touch = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);

        Vector3 distance = Camera.main.ScreenToWorldPoint(touch);

        if (distance.x > AssetBarItemMuzickoLvl1.maxRight && !moveInAssets)
        {
            asset.GetComponent<AssetBarItemMuzickoLvl1>().showedOnScene = false;
            moveInAssets = true;
            ShowWholeSpriteAndMasks(false);

        }
        else if (distance.x < AssetBarItemMuzickoLvl1.maxRight)
        {
            if (moveInAssets)
            {
                asset.GetComponent<AssetBarItemMuzickoLvl1>().showedOnScene = true;
                moveInAssets = false;
                ShowWholeSpriteAndMasks(true);
            }
            Vector3 distanceInArea = transform.parent.InverseTransformPoint(distance);

            Debug.Log("old minus new = " + (oldPosition + distance));
            if(GetComponent<FieldOfMove>() != null)
            {
                // Unlike Draging, this tests the object's current local position, not the pointer.
                if (GetComponent<FieldOfMove>().IsInTheFieldWithException(transform.localPosition))
                {
                    Debug.Log("Item drag");
                    Vector3 position = (transform.position - (oldPosition - distance));
                    position.z = 8;
                    transform.position = position;
                    oldPosition = distance;
                    boundsPosition = Vector3.zero;
                    
                }
                else
                {
                    // boundsPosition holds the pointer point where the object first left the
                    // field; Vector3.zero means unset, and the inside branch resets it.
                    if(boundsPosition == Vector3.zero)
                    {
                        boundsPosition = distance;
                    }

                    // Outside the field, the object follows only when the pointer moves back past
                    // the recorded point; e.g. leaving at x = 3 and reaching x = 2.5 moves it. The
                    // x tests come before the y tests.
                    if (boundsPosition.x > 0 && boundsPosition.x > distance.x)
                    {
                        transform.position += new Vector3(distance.x - oldPosition.x, distance.y - oldPosition.y, 0);
                    }else if(boundsPosition.x < 0 && boundsPosition.x < distance.x)
                    {
                        transform.position += new Vector3(distance.x - oldPosition.x, distance.y - oldPosition.y, 0);
                    }
                    else if(boundsPosition.y > 0 && boundsPosition.y > distance.y)
                    {
                        transform.position += new Vector3(distance.x - oldPosition.x, distance.y - oldPosition.y, 0);
                    }
                    else if (boundsPosition.y < 0 && boundsPosition.y < distance.y)
                    {
                        transform.position += new Vector3(distance.x - oldPosition.x, distance.y - oldPosition.y, 0);
                    }
                    // Updated even when nothing moved, so the next delta starts from the current
                    // pointer.
                    oldPosition = distance;

                }
            }
            else
            {
                Debug.Log("Item drag");
                Vector3 position = (transform.position - (oldPosition - distance));
                position.z = 8;
                Debug.Log(position);
                transform.position = position;
                oldPosition = distance;

            }
            
            
        }
    }

    public void setDraging(bool b)
    {
        draging = b;
    }

    /// <summary>
    /// Toggles this renderer, every child renderer and mask, and the shadow object's renderer
    /// together.
    /// </summary>
    public void ShowWholeSpriteAndMasks(bool b)
    {
        GetComponent<SpriteRenderer>().enabled = b;
        SpriteRenderer[] sprites = transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer item in sprites)
        {
            item.enabled = b;

        }
        SpriteMask[] masks = transform.GetComponentsInChildren<SpriteMask>();
        foreach (SpriteMask item in masks)
        {
            item.enabled = b;

        }
        if (senka != null)
        {
            senka.GetComponent<SpriteRenderer>().enabled = b;
        }
    }

}
