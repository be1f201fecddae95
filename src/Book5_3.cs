/*
 * Makes a sprite book that can be dragged between three boards, each a Plocice5_3 stack. Drag
 * moves the book with the mouse only while it is the top book of its current board. MouseUp picks
 * the nearest board by X distance and asks that board to accept it. If the board accepts, the book
 * is popped from its old board; otherwise it snaps back. PlayHintStart limits clicks to one
 * board's top book, and PlayHintEnd sets the shared static mogucaPloca so that only a drop onto
 * that board counts. RestartAll restores every book and all three boards to their Start state.
 */
using UnityEngine;
using UnityEngine.Events;

public class Book5_3 : MonoBehaviour
{
    public UnityEvent OnBookRelease;
    /// <summary>
    /// Plocice5_3 compares this value between stacked books: a book is accepted only above one with
    /// a smaller value, and the main board finishes when slot i holds value i+1.
    /// </summary>
    public int velicina;  //>>> Bitno jer ovo je glavni kljuc

    public GameObject ploca1;
    public GameObject ploca2;
    public GameObject ploca3;
    /// <summary>
    /// Must be assigned before any drag, because Drag and MouseUp dereference it to find the top
    /// book and to pop it.
    /// </summary>
    public GameObject currnetPloca; // >>> pocetna ploca znaci da mu odmah dodjeljujemo neku plocu

    /// <summary>
    /// These are static and shared by every book, so each book's Start rewrites them from its own
    /// board references and the last Start to run wins.
    /// </summary>
    public static float ploca1_X;  
    public static float ploca2_X;
    public static float ploca3_X;
    [HideInInspector]
    public static float minLocalY = -2.61f;

    bool draging = false;
    /// <summary>
    /// Local position to snap back to when a drop is rejected; it is refreshed only after a board
    /// accepts the book.
    /// </summary>
    Vector3 oldPosition;

    public ObjectClickEvents[] allBooksIEvents;

    /// <summary>
    /// Snapshots taken in Start that Restart copies back.
    /// </summary>
    private GameObject currentPlocaReset;
    private Vector3 oldPositionReset;


    /// <summary>
    /// While this is non-null, MouseUp places a book only if the nearest board is this one, and
    /// clears it after that attempt.
    /// </summary>
    private static GameObject mogucaPloca;
    public PointerAnim pointerMove;
    // Start is called before the first frame update
    void Start()
    {
        oldPosition = transform.localPosition;
        
        ploca1_X = ploca1.GetComponent<Plocice5_3>().positionXForLocalBooks;
        ploca2_X = ploca2.GetComponent<Plocice5_3>().positionXForLocalBooks;
        ploca3_X = ploca3.GetComponent<Plocice5_3>().positionXForLocalBooks;

        currentPlocaReset = currnetPloca;
        oldPositionReset = oldPosition;
    }
    /// <summary>
    /// Each entry of allBooksIEvents must also carry a Book5_3, or the GetComponent call returns
    /// null and the Restart call throws.
    /// </summary>
    public void RestartAll()
    {
        foreach(ObjectClickEvents oce in allBooksIEvents)
        {
            oce.transform.GetComponent<Book5_3>().Restart();    
        }

        ploca1.GetComponent<Plocice5_3>().Restart();
        ploca2.GetComponent<Plocice5_3>().Restart();
        ploca3.GetComponent<Plocice5_3>().Restart();
    }
    void Restart()
    {
        oldPosition = oldPositionReset;
        transform.localPosition = oldPositionReset;
        currnetPloca = currentPlocaReset;
    }
    /// <summary>
    /// A book that is not at the top of its stack stays put. Sorting order 2 draws the dragged book
    /// above the rest, and MouseUp sets it back to 1.
    /// </summary>
    public void Drag()
    {
        if(currnetPloca.GetComponent<Plocice5_3>().GetLastBook() == this.gameObject)
        {
            GetComponent<SpriteRenderer>().sortingOrder = 2;
            draging = true;
            // Offset z koja se odredjuje te razlike Z-osa miša i same kocke
            Vector3 targetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            // Using the camera-to-book depth as the screen z makes ScreenToWorldPoint return a
            // point on the book's own plane.
            Vector3 newPosition = Camera.main.ScreenToWorldPoint(targetPos);
            transform.position = newPosition;
        }
        
    }

    public void Press()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
    }

    public void MouseUp()
    {
        if(draging == true)
        {
            GetComponent<SpriteRenderer>().sortingOrder = 1;

            // Example: with the book at x 1.2 and boards at -3, 0 and 3, the distances are 4.2,
            // 1.2 and 1.8, so board 2 is chosen. On a tie, the lower-numbered board wins because
            // every test uses <=.
            Vector3 position = transform.localPosition;
            float diffP1 = Mathf.Abs(ploca1_X - position.x);
            float diffP2 = Mathf.Abs(ploca2_X - position.x);
            float diffP3 = Mathf.Abs(ploca3_X - position.x);
            GameObject nextPlace = null;
            Debug.Log("Ovde ide zvuk za pomeranje knjige");
            // The placement sound and OnBookRelease fire on every drag release, whether or not the
            // drop is accepted.
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.POZICIONIRANJE_KNJIGE);
            OnBookRelease.Invoke();
            // If the nearest board is the one the book already sits on, none of the three branches
            // match, nextPlace stays null, and the book returns to oldPosition.
            if (diffP1 <= diffP2 && diffP1 <= diffP3 && currnetPloca != ploca1)
            {

                Debug.Log(">>> na prvu "+ this.gameObject.name);
                if(mogucaPloca != null)
                {
                   
                    if(mogucaPloca == ploca1)
                    {
                        nextPlace = ploca1.GetComponent<Plocice5_3>().PlaceBookToNextPlace(this.gameObject);
                       
                        // The hint step is marked done and mogucaPloca cleared after the attempt,
                        // whatever PlaceBookToNextPlace returned.
                        HintWihtAssetLIST.instance.SetNextStepDone();
                        mogucaPloca = null;
                    }
                } else
                {
                    nextPlace = ploca1.GetComponent<Plocice5_3>().PlaceBookToNextPlace(this.gameObject);
                }
               
            }
            else if (diffP2 <= diffP1 && diffP2 <= diffP3 && currnetPloca != ploca2)
            {
                
                Debug.Log(">>> na drugu " + this.gameObject.name);
                if (mogucaPloca != null)
                {
                    if (mogucaPloca == ploca2)
                    {
                        nextPlace = ploca2.GetComponent<Plocice5_3>().PlaceBookToNextPlace(this.gameObject);
                       
                        HintWihtAssetLIST.instance.SetNextStepDone();
                        mogucaPloca = null;
                    }
                }
                else
                {
                    nextPlace = ploca2.GetComponent<Plocice5_3>().PlaceBookToNextPlace(this.gameObject);
                }
               
            }
            else if (diffP3 <= diffP1 && diffP3 <= diffP2 && currnetPloca != ploca3)
            {

                Debug.Log(">>> na trecu " + this.gameObject.name);
                if (mogucaPloca != null)
                {
                    if (mogucaPloca == ploca3)
                    {
                        nextPlace = ploca3.GetComponent<Plocice5_3>().PlaceBookToNextPlace(this.gameObject);
                        
                        HintWihtAssetLIST.instance.SetNextStepDone();
                        mogucaPloca = null;
                    }
                }
                else
                {
                    nextPlace = ploca3.GetComponent<Plocice5_3>().PlaceBookToNextPlace(this.gameObject);
                }

            }
            if (nextPlace != null)
            {

                
                    
                // The old board's top is popped before currnetPloca is reassigned, so
                // RemoveLastBook acts on the board the book came from. PlaceBookToNextPlace has
                // already moved the book.
                oldPosition = transform.localPosition;
                currnetPloca.GetComponent<Plocice5_3>().RemoveLastBook();
                currnetPloca = nextPlace;
                    
            }
            else
            {
                // >>> return position
                transform.localPosition = oldPosition;
            }
            draging = false;
        }
        
    }
    /// <summary>
    /// An idPloce of 1 or 2 selects that board, and any other value selects board 3. The chosen
    /// board must be non-empty, because GetTopPosition returns null there.
    /// </summary>
    public void PlayHintStart(int idPloce)
    {
        Debug.Log("<><><><>PlayHintStart");
        Transform book;
        if(idPloce == 1)
        {
            book = ploca1.GetComponent<Plocice5_3>().GetTopPosition().transform;
        } else if(idPloce == 2)
        {
            book = ploca2.GetComponent<Plocice5_3>().GetTopPosition().transform;
        } else
        {
            book = ploca3.GetComponent<Plocice5_3>().GetTopPosition().transform;
        }

        foreach(ObjectClickEvents oce in allBooksIEvents)
        {
            if(oce.transform == book)
            {
                oce.EnableAll();
            } else
            {
                oce.DisableAll();
            }
        }

        pointerMove.SetStartTransform(book);
    }

    /// <summary>
    /// Arms mogucaPloca for MouseUp and sends the pointer to the slot height that GetNextPosition
    /// reports for that board.
    /// </summary>
    public void PlayHintEnd(int idPloce)
    {
        Debug.Log("<><><><>PlayHintEnd");
        if (idPloce == 1)
        {
            mogucaPloca = ploca1;
            pointerMove.SetDestinationVector(ploca1.GetComponent<Plocice5_3>().GetNextPosition());
        }
        else if (idPloce == 2)
        {
            mogucaPloca = ploca2;
            pointerMove.SetDestinationVector(ploca2.GetComponent<Plocice5_3>().GetNextPosition());
        }
        else
        {
            mogucaPloca = ploca3;
            pointerMove.SetDestinationVector(ploca3.GetComponent<Plocice5_3>().GetNextPosition());
        }
    }

    
}
