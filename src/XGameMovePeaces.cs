/*
 * Drives a piece puzzle from one controller that owns the pieces array. Outside input calls
 * MouseDown with a piece index, then MouseDrag and MouseUp, which act on that current piece. A
 * piece follows the pointer only 0.15 s after the press, and it turns 90 degrees when the pointer
 * did not move between press and release. While this object's trigger overlaps a collider with the
 * same name and the current piece has a z angle of 0, the piece snaps onto its OnTriggerEnterEvent
 * target, loses its collider, is drawn at sorting order 3, and is locked and counted. When the
 * static counter reaches peaces, the Level finishes and the background closes and hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XGameMovePeaces : MonoBehaviour
{
    private Vector3 distance;
    private Ray position;
    public GameObject[] pieces;
    public GameObject finish;
    public GameObject puzzleBackground;
    private string[] pieceStatus;
    private string rotationZ;
    int currentPieceNumber;
    public int peaces;
    private int t = 0;
    public static int counter;
    public float distance1 = 5f;
    bool activator, done;
    bool objectHitTheWall = false;
    private Vector2 firstPosition = new Vector2();
    private float time;


    void Start()
    {
        // MouseDown indexes this array by pieceNumber, so piece numbers must fall in 0 to 8.
        pieceStatus = new string[9]; // 9 Je zato sto imamo toliko "Peace" gameobjekata
        // A restarted level counts its pieces from 0 again.
        counter = 0;
    }

    public void MouseDown(int pieceNumber)
    {
        currentPieceNumber = pieceNumber;

        position = Camera.main.ScreenPointToRay(Input.mousePosition);
       
        // done is cleared only for unlocked pieces, so a locked piece stays unmovable.
        if (pieceStatus[pieceNumber] != "locked")
        {
            done = false;
        }
        TimePass();

    }
    public void MouseUp()
    { 
        if ((Camera.main.ScreenPointToRay(Input.mousePosition)).Equals(position) && pieceStatus[currentPieceNumber] != "locked")
        {
            // The angle is snapped to the nearest multiple of 90 before adding 90, modulo 360:
            // 89.99 gives 180, and 270 gives 0.
            pieces[currentPieceNumber].transform.eulerAngles = new Vector3(0f, 0f, (Mathf.Round(pieces[currentPieceNumber].transform.eulerAngles.z / 90f) * 90f + 90f) % 360f);
            t += 90;
            rotationZ = transform.localEulerAngles.z.ToString();
            Debug.Log(gameObject.name);
        }
        objectHitTheWall = false;
    }
    public void MouseDrag()
    {
        // The piece does not move until 0.15 s after MouseDown, and it stops after touching a Wall
        // until the next MouseUp.
        if (done == false && pieceStatus[currentPieceNumber] != "locked" && objectHitTheWall == false && Time.time > time + 0.15f)
        {
            // The depth comes from this object's z, not from the piece's.
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            Vector3 objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
            pieces[currentPieceNumber].transform.position = objPosition; 
        }

    }
    public void ColliederEntered()
    {
        activator = true;
    }
    void OnTriggerEnter(Collider other)
    {
         if (gameObject.name.Equals(other.name))
        {
            activator = false;
        }
        if (other.name.Equals("Wall"))
        {
            objectHitTheWall = true;
        }

    }
    private void OnTriggerStay(Collider other)
    {
        // The cast truncates, so 0.7 becomes 0 but 359.9 becomes 359; only a piece resting at 0
        // can lock.
        int x = (int)pieces[currentPieceNumber].transform.eulerAngles.z;
        if (x == 0 && pieceStatus[currentPieceNumber] != "locked" && gameObject.name.Equals(other.name))
        {
             done = true;
             pieces[currentPieceNumber].transform.position = pieces[currentPieceNumber].GetComponent<OnTriggerEnterEvent>().otherObj.transform.position;
             pieces[currentPieceNumber].transform.GetComponent<BoxCollider>().enabled = false;
             pieces[currentPieceNumber].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
             counter += 1;
             Debug.Log(counter);
             pieceStatus[currentPieceNumber] = "locked";
             activator = false;
        }

        // Checked on every stay call; resetting the counter to 0 keeps the finish from starting
        // again.
        if(counter >= peaces)
        {
            done = true;
            StartCoroutine(Disable());          
            counter = 0;
        }
    }

    /// <summary>
    /// FinishLevel runs at once, Close plays a second later, and the background is hidden one
    /// second after that.
    /// </summary>
    IEnumerator Disable()
    {
        finish.GetComponent<Level>().FinishLevel();
        yield return new WaitForSeconds(1f);
        puzzleBackground.GetComponent<Animator>().Play("Close");
        yield return new WaitForSeconds(1f);
        puzzleBackground.SetActive(false);
    }

    void TimePass()
    {
        time = Time.time;
    }
}
