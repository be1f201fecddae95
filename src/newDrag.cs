/*
 * A draggable puzzle piece that swaps with another piece by overlap. Pressed remembers where the
 * drag began, and draging follows the pointer inside the xMin..xMax, yMin..yMax box. The trigger
 * callbacks keep otherObj pointing at the piece being overlapped. On release, an overlap hands
 * both pieces to PuzzleBio.instance.SelectPiece; otherwise the piece jumps back to where the drag
 * began.
 */
using UnityEngine;

public class newDrag : MonoBehaviour
{


    bool wallHited;
    Vector3 oldPosition;

    public float xMax;
    public float xMin;

    public float yMax;
    public float yMin;

    public GameObject selected;
    public GameObject otherObj;

    /// <summary>
    /// How far, on either axis, the piece must leave its press position before the drag takes over
    /// PuzzleBio's selection.
    /// </summary>
    float range = 0.3f;
    public void Pressed()
    {
        oldPosition = transform.position;
    }

    public void Relese()
    {
        if (otherObj != null)
        {
            // Calls SelectPiece with this piece first and the overlapped piece second.
            PuzzleBio.instance.SelectPiece(gameObject);
            PuzzleBio.instance.SelectPiece(otherObj);
        }
        else
        {
            transform.position = oldPosition;
        }
    }

    public void draging()
    {
        if (selected != null)
        {
            Vector3 point = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);

            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(point);

            worldPoint.x = Mathf.Clamp(worldPoint.x, xMin, xMax);
            worldPoint.y = Mathf.Clamp(worldPoint.y, yMin, yMax);

            transform.position = worldPoint;
            
            // Example: pressed at x 1.0, this fires once x passes 1.3 or drops below 0.7.
            if((transform.position.x > oldPosition.x+range || transform.position.x < oldPosition.x - range || transform.position.y > oldPosition.y + range || transform.position.y < oldPosition.y - range))
            {
                if (transform.parent.gameObject.GetComponent<PuzzleBio>().selected!=null)
                {
                    // Requires a PuzzleBio on the parent; stops the pulse on its current selection
                    // before replacing it with this piece's selected object and resetting its
                    // counter.
                    transform.parent.gameObject.GetComponent<PuzzleBio>().selected.GetComponent<Pulsing>().puls = false;
                    if (selected != null)
                    {
                        transform.parent.gameObject.GetComponent<PuzzleBio>().selected = selected;
                        transform.parent.gameObject.GetComponent<PuzzleBio>().counter = 0;
                        Debug.Log(transform.parent.gameObject.GetComponent<PuzzleBio>().selected);
                    }
                }
                   
            }
        }
    }

    private void Update()
    {
        if (otherObj != null)
        {
            Debug.Log(otherObj.name);
        }
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<newDrag>() != null)
        {
            Debug.Log(gameObject.name + " entered in " + other.gameObject.name);
            // The piece entered most recently replaces any earlier one.
            otherObj = other.gameObject;
        }
        
    }

    private void OnTriggerExit(Collider other)
    {
        // Clears only when leaving the recorded piece, so exiting an older overlap keeps the newer
        // one.
        if (other.gameObject == otherObj)
        {
            Debug.Log(gameObject.name + " exit From " + other.gameObject.name);
            otherObj = null;
        }
    }
}
