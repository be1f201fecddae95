/*
 * Handles one puzzle tile that can be moved by drag or by tap. The statics selected and clickedObj
 * are shared by every instance, so only one tile is dragged and one is marked at a time. A drag
 * runs GetPos on pickup and OnDraging while held. On release, ChangePosition swaps this tile with
 * any tile its trigger overlaps, and Return sends a tile that landed on nothing back. A tap marks
 * a tile with a pulsing animation; tapping a second tile swaps the two, and tapping a place moves
 * the marked tile there.
 */
using UnityEngine;

public class Jednacina : MonoBehaviour
{
    /// <summary>
    /// Where the tile was when the drag began. Return and justReturn send it back here, and a swap
    /// hands this position to the other tile.
    /// </summary>
    public Vector3 oldPos;
    public static GameObject selected;
    public static GameObject clickedObj;
    public BoxCollider[] places;
    public Transform oldPlace;
    public PlaceCheck pc;
    private GameObject colliderToChange;
    public Calculator calc;
    public ThreeLineCalculate tlc;
    /// <summary>
    /// What this tile's trigger overlapped at its last pickup, or null. A tap swap needs the tile
    /// to still overlap that same object.
    /// </summary>
    private GameObject fromPlace;
    private GameObject selectedObj;
    public void GetPos()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_HOLD);

        if (GetComponent<OnTriggerEnterEvent>().otherObj != null)
        {
            fromPlace = GetComponent<OnTriggerEnterEvent>().otherObj;
        }
        else
        {
            fromPlace = null;
        }

        selected = this.gameObject;
        oldPos = transform.position;
        
        if (selected.GetComponent<OnTriggerEnterEvent>().otherObj != null)
        {
            // The slot being left is re-enabled so another tile can be dropped on it, while every
            // place is switched off for the drag.
            selected.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = true;
        }
        foreach (BoxCollider box in places)
        {
            box.enabled = false;
        }
    }

    public void GetClickTriangle() {
        // Swaps only when a different tile is already marked and this tile still overlaps what it
        // overlapped at its last pickup. With nothing marked, this tile becomes the marked one
        // instead. If this tile is the marked one, or the overlap check fails, nothing happens.
        if (clickedObj != null && fromPlace == GetComponent<OnTriggerEnterEvent>().otherObj && clickedObj != this.gameObject)
        {
            clickedObj.GetComponent<Animator>().SetBool("play", false);
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);
            Vector3 savedPos = clickedObj.transform.position;
            clickedObj.transform.position = transform.position;
            transform.position = savedPos;
            clickedObj = null;
            if (calc != null)
            {
                calc.CheckCalculator();
            }
            if (tlc != null)
            {
                tlc.ThreeLineCheck();
                Debug.Log("ILI OVDE BAGUJE");
            }
        }
        else if(clickedObj == null)
        {
            clickedObj = this.gameObject;
            clickedObj.GetComponent<Animator>().SetBool("play", true);
        }
    }
    /// <summary>
    /// Runs on a place: moves the marked tile onto it, then frees the slot the tile came from by
    /// re-enabling its collider and clearing its recorded object.
    /// </summary>
    public void PlaceClicked() {
        if (clickedObj != null) {
            if(clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj != null)
            {
                colliderToChange = clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj;          
            }
            clickedObj.transform.position = transform.position;
            clickedObj.GetComponent<Animator>().SetBool("play", false);
            // Both run after 0.1 seconds: this place's collider is turned off, and the board is
            // checked once the move has settled.
            Invoke("TurnColOff", 0.1f);
            Invoke("CheckBoard",0.1f);
            if(colliderToChange != null)
            {
                colliderToChange.GetComponent<BoxCollider>().enabled = true;
                colliderToChange.GetComponent<TriggerEvent>().otherObj = null;
            }
          
            clickedObj = null;
        }
        

    }

    public void TableClear()
    {
        if(clickedObj != null)
        {
            TurnOffPulse();
        }
    }

    public void OnDraging()
    {
        // The z distance from the camera keeps the tile at its current depth while it follows the
        // pointer.
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, (transform.position.z - Camera.main.transform.position.z));
        Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);
        transform.position = objPos;
        if (places.Length != 0)
        {
            foreach (BoxCollider box in places)
            {
                box.enabled = false;
            }
        }

    }

    public void ChangePosition()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);

        GetComponent<Animator>().SetBool("play", false);
        // Kept for ClearSelection, which runs 0.02 seconds later, stops this tile's pulse and
        // clears both statics.
        selectedObj = selected;
        Invoke("ClearSelection",0.02f);

        if (selected != null)
        {
            if (selected.GetComponent<Animator>())
            {
                Debug.Log(selected.GetComponent<SpriteRenderer>().sprite.name);
                selected.GetComponent<Animator>().SetBool("play", false);
            }
        }
        // Only the tile that was picked up does the swap and the check; on any other tile the call
        // just stops animations.
        if (selected == this.gameObject)
        {
            if (clickedObj != null)
            {
                Debug.Log("test");
                clickedObj.GetComponent<Animator>().SetBool("play", false);
                clickedObj = null;
            }

            
            selected.GetComponent<Animator>().SetBool("play", false);
            this.GetComponent<Animator>().SetBool("play", false);
            selected = null;

            if (pc == null)
            {
                Invoke("colliderwait", 0.02f);
            }

            if (clickedObj != null)
            {
                TurnOffPulse();
            }

            // Swaps only if the drop was over another tile; otherwise otherObj is null.
            if (GetComponent<OnTriggerEnterEvent>().otherObj != null)
            {
                // Dropping a tile picked up at A onto a tile at B moves the other tile to A and
                // this tile to B.
                Vector3 savedPos = GetComponent<OnTriggerEnterEvent>().otherObj.transform.position;
                GetComponent<OnTriggerEnterEvent>().otherObj.transform.position = oldPos;
                transform.position = savedPos;
            }

            if (calc != null)
            {
                calc.CheckCalculator();
            }
            if(tlc != null)
            {
                tlc.ThreeLineCheck();
                Debug.Log("OVDE BAGUJE");
            }
        }
    }

    private void ClearSelection()
    {
        if (selectedObj != null)
        {
            if (selectedObj.GetComponent<Animator>())
            {
                selectedObj.GetComponent<Animator>().SetBool("play", false);
                Debug.Log("false");
            }
        }

        selected = null;
        clickedObj = null;
        if (selected != null)
        {
            Debug.Log("Error");
        }
        else
        {
            Debug.Log("NULL");
        }
    }

    public void Return()
    {
        // Only a tile that landed on nothing goes back. A selected tile named znak goes to
        // oldPlace; any other goes to oldPos.
        if(GetComponent<OnTriggerEnterEvent>().otherObj == null)
        {
            if(selected.name == "znak")
            {
                selected.transform.position = oldPlace.transform.position;
            }
            else
            {
                transform.position = oldPos;
            }
        }
        // The places switched off during the drag are switched back on here.
        foreach (BoxCollider box in places)
        {
            box.enabled = true;
        }
    }

    public void justReturn()
    {
        transform.position = oldPos;
    }

    private void colliderwait()
    {
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<BoxCollider>().enabled = true;
    }

    private void TurnColOff()
    {
        GetComponent<BoxCollider>().enabled = false;
    }

    // The board check that the drag and tap swaps run, for a tile placed by tap.
    private void CheckBoard()
    {
        if (calc != null)
        {
            calc.CheckCalculator();
        }
        if (tlc != null)
        {
            tlc.ThreeLineCheck();
        }
    }

    public void TurnKeyPadOff()
    {
        Invoke("TurnOffKeyPad", 1.02f);
    }

    private void TurnOffKeyPad()
    {
        GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Does nothing when no tile is marked.
    /// </summary>
    private void TurnOffPulse()
    {
        if(clickedObj != null)
        {
            clickedObj.GetComponent<Animator>().SetBool("play", false);
            clickedObj = null;
        }        
    }

    private void TurnOnPulse()
    {
        clickedObj = this.gameObject;      
        clickedObj.GetComponent<Animator>().SetBool("play", true);
    }
}
