/*
 * Runs a swap puzzle in which pieces are picked in pairs and trade world positions. SelectPiece is
 * a two-step cycle on counter: the first click highlights a piece, and the second swaps it with
 * the clicked one. Start saves each collider object's local position into oldPlaces, and
 * RestartPositions, also bound to the R key, restores them. Each onCorrectPosition runs Check,
 * which ends the puzzle once every place's OnTriggerEnterEvent holds an object. FinishDelay then
 * turns input off, plays a sound, clears the parent animator's Front flag, destroys the portrait
 * collider and calls FinishLevel on the ancestor three levels up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Puzzle3_3 : MonoBehaviour {

    public int numOfPieces;
    private int counter = 0; //broj izabrani objekata
    private int correctPlace = 0; //broj tačno postavljenih objekata
    private GameObject selected;
    private bool check = false;

    /// <summary>
    /// These are the target slots; Check reads only their otherObj, not the pieces.
    /// </summary>
    public GameObject[] places; //postavljena mesta kockica
    

    /// <summary>
    /// This array must have at least as many entries as colliders, or Start indexes past its end.
    /// </summary>
    public Vector3[] oldPlaces;

    public BoxCollider[] colliders;
    public BoxCollider potrait;
    public BoxCollider background;

    /// <summary>
    /// placeIndex is the running index into oldPlaces. Start uses it from 0, and RestartPositions must
    /// reset it before reusing it.
    /// </summary>
    private int placeIndex = 0;
	
	void Start () {

        foreach (var col in colliders)
        {
            oldPlaces[placeIndex] = col.gameObject.transform.localPosition;
            placeIndex++;
        }
	}

    public void RestartPositions()
    {
        placeIndex = 0;

        foreach (var col in colliders)
        {
            col.gameObject.transform.localPosition = oldPlaces[placeIndex];
            placeIndex++;
        }

        foreach (var place in places)
        {
            // Clearing otherObj keeps stale matches from counting after the pieces move back.
            place.GetComponent<OnTriggerEnterEvent>().otherObj = null;
        }

        if (selected != null)
        {
            
            selected.transform.GetChild(0).gameObject.SetActive(false);
            selected = null;
        }

        counter = 0;
    }

    public void SelectPiece(GameObject obj)
    {
        if (counter == 0)
        {
            selected = obj;

            // Sorting order 3 draws the held piece above the others, which use 1.
            selected.GetComponent<SpriteRenderer>().sortingOrder = 3;
            selected.transform.GetChild(0).gameObject.SetActive(true);// selektuj trepavice
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_HOLD);
            ++counter;
            
        }

        else if (counter == 1)
        {
            selected.transform.GetChild(0).gameObject.SetActive(false);
            selected.GetComponent<SpriteRenderer>().sortingOrder = 1;

            // The swap goes through temp. Clicking the same piece twice swaps it with itself, so
            // it just gets deselected.
            Vector3 temp = selected.transform.position;
            selected.transform.position = obj.transform.position;
            obj.transform.position = temp;


            selected = null;
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);
            counter = 0;
        }
    }

    // Update is called once per frame

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            RestartPositions();
            Debug.Log("RESTART");
        }
    }

    public void onCorrectPosition()
    {
        ++correctPlace;
        // Completion is decided by the places in Check, not by the correctPlace count.
        Check();

    }

    void Check()
    {

        foreach(var place in places)
        {

            if(place.GetComponent<OnTriggerEnterEvent>().otherObj != null)
            {

                check = true;
            } else
            {
                check = false;
                break;
            }

        }

        if (check)
        {
            
            // Every collider under this object is disabled, so no further selection or trigger can
            // happen during the finish delay.
            foreach (var col in gameObject.transform.GetComponentsInChildren<Collider>())
            {
                col.enabled = false;
            }

            StartCoroutine(FinishDelay());



        }



    }


    IEnumerator FinishDelay()
    {
        background.enabled = false;
        yield return new WaitForSeconds(1.3f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        transform.parent.GetComponent<Animator>().SetBool("Front", false);
        potrait.enabled = false;
        // The collider is disabled first because Destroy only takes effect at the end of the
        // frame.
        Destroy(potrait);
        transform.parent.parent.parent.GetComponent<Level>().FinishLevel();

    }

    public void onIncorrectPosition()
    {
        --correctPlace;

    }

    public void TurnOffSelected()
    {
        if (selected != null)
        {
            selected.transform.GetChild(0).gameObject.SetActive(false);
            selected.GetComponent<SpriteRenderer>().sortingOrder = 1;
        }

    }

    public void TurnSelectedOn()
    {
        // After one second this puts back the highlight that TurnOffSelected hid, if a piece is
        // still selected.
        Invoke("TurnOn", 1f);
    }

    void TurnOn()
    {
        if (selected != null)
        {
            selected.GetComponent<SpriteRenderer>().sortingOrder = 3;
            selected.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void TurnCollidersOn()
    {
        foreach (var col in colliders)
        {
            col.enabled = false;
        }

        // All piece colliders go off at once and come back together after one second.
        Invoke("TurnColOn", 1f);
    }
    void TurnColOn()
    {
        foreach (var col in colliders)
        {
            col.enabled = true;
        }
    }
}
