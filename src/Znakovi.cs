/*
 * Drives one movable piece, which can be dragged (Press, OnDragging, Release, placeDropped) or
 * picked with a click and then moved by clicking a place or another piece (Click, placeClicked). A
 * placed piece and its place point at each other: the piece through OnTriggerEnterEvent.otherObj
 * and the place through TriggerEvent.otherObj. An occupied place has its BoxCollider off, and the
 * moves update both links and that collider together. The static clickedObj and selected are
 * shared by all pieces, so picking one piece replaces the pick for all. Completed moves call
 * comb.Check and play the release sound.
 */
using UnityEngine;

public class Znakovi : MonoBehaviour
{
    /// <summary>
    /// The home position a piece returns to when it is not in a place.
    /// </summary>
    public Transform oldPlace;
    Vector3 oldPos;
    /// <summary>
    /// Shared by every instance: the piece picked by a click, shown by its Animator play flag being
    /// true; null means nothing is picked.
    /// </summary>
    public static GameObject clickedObj;
    /// <summary>
    /// Shared: the piece last pressed for dragging; placeDropped acts only on the piece equal to
    /// it.
    /// </summary>
    public static GameObject selected;
    public CombinationMini comb;
    /// <summary>
    /// The place this piece held when Press ran, or null if it was at home; Click, Release and
    /// placeDropped compare against it to tell whether the piece has moved.
    /// </summary>
    GameObject fromPlace;
    GameObject current;
    bool cleaning;

    public void Press()
    {
        if (GetComponent<OnTriggerEnterEvent>().otherObj != null)
        {
            fromPlace = GetComponent<OnTriggerEnterEvent>().otherObj;
        }
        else
        {
            fromPlace = null;
        }
        selected = gameObject;
        oldPos = transform.position;
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_HOLD);
    
        // The place being left gets its collider back so a piece can be dropped on it again.
        if(GetComponent<OnTriggerEnterEvent>().otherObj != null)
        {
            GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Four cases, tested in order. If another piece is picked and this piece sits in a place other
    /// than fromPlace, no case matches and nothing happens.
    /// </summary>
    public void Click()
    {
        if (clickedObj != null && clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj!=null
            && GetComponent<OnTriggerEnterEvent>().otherObj != null && fromPlace == GetComponent<OnTriggerEnterEvent>().otherObj)
        {
                // Both pieces are placed, so they swap: the piece-to-place links are exchanged,
                // each place is pointed at its new piece, and both places keep their colliders
                // off.
                clickedObj.GetComponent<Animator>().SetBool("play", false);
                GameObject obj = clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj;
                clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj = GetComponent<OnTriggerEnterEvent>().otherObj;
                GetComponent<OnTriggerEnterEvent>().otherObj = obj;
                clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<TriggerEvent>().otherObj = clickedObj;
                GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<TriggerEvent>().otherObj = this.gameObject;

                transform.position = obj.transform.position;
                clickedObj.transform.position = clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj.transform.position;
                clickedObj.GetComponent<Animator>().SetBool("play", false);
                GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;
                clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;
                clickedObj = null;
                comb.Check();
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);

        }
        else if (clickedObj != null && clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj == null && 
            GetComponent<OnTriggerEnterEvent>().otherObj != null && fromPlace == GetComponent<OnTriggerEnterEvent>().otherObj)
        {

                // The picked piece is at home: it takes this piece's place, and this piece goes
                // back to oldPlace.
                clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj = GetComponent<OnTriggerEnterEvent>().otherObj;

                GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<TriggerEvent>().otherObj = clickedObj;
                GetComponent<OnTriggerEnterEvent>().otherObj = null;

                clickedObj.transform.position = clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj.transform.position;
                transform.position = oldPlace.transform.position;
                clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;
                clickedObj.GetComponent<Animator>().SetBool("play", false);

                clickedObj = null;
                comb.Check();
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);

        }
        else if (clickedObj != null && GetComponent<OnTriggerEnterEvent>().otherObj == null)
        {
            // This piece is at home, so the pick moves to it and the old piece stops pulsing;
            // clicking the picked piece again restarts its own pulse.
            clickedObj.GetComponent<Animator>().SetBool("play", false);

            clickedObj = null;

            clickedObj = gameObject;
            clickedObj.GetComponent<Animator>().SetBool("play", true);
        }
        else if (clickedObj == null)
        {
            clickedObj = gameObject;
            clickedObj.GetComponent<Animator>().SetBool("play", true);
        }
    }

    public void OnDragging()
    {
        // ScreenToWorldPoint takes z as distance from the camera. With the camera at z = -10 and
        // the piece at z = 0, z is 10, so the piece follows the cursor on its own plane.
        Vector3 RayCast = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.transform.position.z - Camera.main.transform.position.z);
        Vector3 CalculateRay = Camera.main.ScreenToWorldPoint(RayCast);
        transform.position = CalculateRay;
    }

    public void Release()
    {
        // Goes home when dropped on nothing while unplaced, or when the piece under it is unplaced
        // as well.
        if ((GetComponent<TriggerEventTwo>().otherObj == null && GetComponent<OnTriggerEnterEvent>().otherObj == null)
            || (GetComponent<TriggerEventTwo>().otherObj != null && GetComponent<OnTriggerEnterEvent>().otherObj == null
            && GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj==null))
        {
            transform.position = oldPlace.transform.position;
        }
        else if( GetComponent<TriggerEventTwo>().otherObj != null && GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj != null
            && GetComponent<OnTriggerEnterEvent>().otherObj == null && fromPlace!=null)
        {
            // Dropped on a placed piece after leaving fromPlace, the two pieces swap: this piece
            // takes the other's place, the other moves to fromPlace, and fromPlace's collider goes
            // off again.
            GetComponent<OnTriggerEnterEvent>().otherObj = GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj;

            GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<TriggerEvent>().otherObj = this.gameObject;
            transform.position = GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj.transform.position;
            GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj = fromPlace;
            fromPlace.GetComponent<TriggerEvent>().otherObj = GetComponent<TriggerEventTwo>().otherObj;
            GetComponent<TriggerEventTwo>().otherObj.transform.position = fromPlace.transform.position;
            fromPlace.GetComponent<BoxCollider>().enabled = false;
            selected = null;

            if(clickedObj!=null)
            {
                clickedObj.GetComponent<Animator>().SetBool("play", false);
            }
            clickedObj = null;
            comb.Check();
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);

            Debug.Log("pulse");
            GetComponent<Animator>().SetBool("play", false);
            // TurnOff runs 0.02 s later and clears the play flag again on this piece and on any
            // piece picked in that time.
            Invoke("TurnOff", 0.02f);
        }
        else if (GetComponent<TriggerEventTwo>().otherObj != null && GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj != null
            && GetComponent<OnTriggerEnterEvent>().otherObj == null && fromPlace == null)
        {
            // Dragged from home onto a placed piece: this piece takes its place, and the displaced
            // piece is unlinked and sent to its own oldPlace.
            GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<TriggerEvent>().otherObj = this.gameObject;
            GetComponent<OnTriggerEnterEvent>().otherObj = GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj;


            transform.position = GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj.transform.position;
            GetComponent<TriggerEventTwo>().otherObj.GetComponent<OnTriggerEnterEvent>().otherObj = null;
            GetComponent<TriggerEventTwo>().otherObj.transform.position = GetComponent<TriggerEventTwo>().otherObj.GetComponent<Znakovi>().oldPlace.transform.position;
            GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;
            selected = null;

            if (clickedObj != null)
            {
                clickedObj.GetComponent<Animator>().SetBool("play", false);
            }
            clickedObj = null;
            comb.Check();
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);

            Debug.Log("pulse");
            GetComponent<Animator>().SetBool("play", false);
            Invoke("TurnOff", 0.02f);
        }
    }

    void TurnOff()
    {
        GetComponent<Animator>().SetBool("play", false);
        if (clickedObj!=null)
        {
            clickedObj.GetComponent<Animator>().SetBool("play", false);
        }
    }

    /// <summary>
    /// Runs on a place object that also carries TriggerEvent. It moves the picked piece here and
    /// frees the piece's previous place by turning that place's collider on and clearing its link.
    /// </summary>
    public void placeClicked()
    {
        if (clickedObj != null)
        {
            if (clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj != null)
            {
                clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = true;
            }

            GameObject obj = clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj;
            clickedObj.GetComponent<Animator>().SetBool("play", false);
            clickedObj.GetComponent<BoxCollider>().enabled = true;

            clickedObj.transform.position = this.transform.position;

            clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj = this.gameObject;
            clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;
            GetComponent<BoxCollider>().enabled = false;

            GetComponent<TriggerEvent>().otherObj = clickedObj;

            if (obj != null)
            {
                obj.GetComponent<TriggerEvent>().otherObj = null;
            }

            clickedObj = null;

            // Check and the sound run only when comb is set on this object.
            if (comb != null)
            {
                comb.Check();
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);
            }
        }
    }

    public void placeDropped()
    {
        // Released on the place it was pressed on, with no piece under it: it snaps back and
        // becomes the picked piece, so a press without a move acts as a click.
        if (selected != null && selected.GetComponent<OnTriggerEnterEvent>().otherObj != null
            && selected == this.gameObject && fromPlace != null && fromPlace == GetComponent<OnTriggerEnterEvent>().otherObj
            && GetComponent<TriggerEventTwo>().otherObj==null && GetComponent<TriggerEventTwo>().otherObj == null)
        {
            transform.position = GetComponent<OnTriggerEnterEvent>().otherObj.transform.position;
            selected.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;


            TurnOnPulse();
            comb.Check();
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);
        }
        else if (selected != null && selected.GetComponent<OnTriggerEnterEvent>().otherObj != null
            && selected == this.gameObject)
        {

            if (clickedObj != null)
            {
                clickedObj.GetComponent<Animator>().SetBool("play", false);
                clickedObj = null;
            }

            if (fromPlace == null)
            {
                TurnOffPulse();
            }

            transform.position = GetComponent<OnTriggerEnterEvent>().otherObj.transform.position;
            // Check and the sound run only while the place's collider is still on; the collider is
            // then turned off to mark the place occupied.
            if (selected.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled)
            {
                comb.Check();
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);
            }

            selected.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;
            TurnOffPulse();
        }
    }

    public void TurnOffPulse()
    {
        Invoke("ClearSelection", 0.03f);
    }

    /// <summary>
    /// Clears both statics only when a piece is picked; if clickedObj is already null, selected is
    /// left as it is.
    /// </summary>
    private void ClearSelection()
    {
        if (clickedObj != null)
        {
            clickedObj.GetComponent<Animator>().SetBool("play", false);
            clickedObj = null;
            selected = null;
        }
    }

    private void TurnOnPulse()
    {
        // Makes this piece the picked one and starts its play pulse, so a later Click or
        // placeClicked acts on it.
        clickedObj = gameObject;
        clickedObj.GetComponent<Animator>().SetBool("play", true);
    }



}
