using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Piece the player drags and taps to rotate. It counts as placed only when its rotation is 0 and
/// its order matches the shared Counter, and it can be chained to neighbouring pieces listed in
/// otherPieces.
/// </summary>
public class PuzzlePiece : MonoBehaviour
{
    //red u level
    //0 je prvi po redu
    //1 je drugi
    //3 je zadnji
    //-1 ne mora po redu da se slaze
    public int order;

    [SerializeField]
    public float timeBetweenPressRelese;

    //Proverava tajming za rotaciju
    [SerializeField]
    public float maxMoveForRotation;

    //counter ispod puzzle za puzzle po redu
    public GameObject counter;

    public bool rotateOnClick;
    //za proveru da li je dobra rotacija
    //ako je 0 rotacija je dobra inace nije
    public int rotation;
    //kada dobije ovu rotaciju svi delovi idu na 0 rotaciju
    //ako se zakace jedan od drugog roditeljski objekat rotira
    public int correctRotation;

    //obj na mestu gde bi trebalo da se postavi
    [SerializeField]
    public GameObject correctPlace;

    //da li joe potrebno vise puta da se trigeruje da bi se ispravio
    public bool enterOnDraging;

    //desava se kada se izvori sve dobro
    [SerializeField]
    public UnityEvent onCorrectPlace;

    //visina zida
    public float localHeight;

    //sirina zida 
    public float localWeight;

    //koji delovi idu uz delove
    public GameObject[] otherPieces;

    public Vector3[] otherPiecesLocalPositionInThisObj;

    public float maxLocalRightMove;
    public float maxLocalLeftMove;
    public float maxLocalUpMove;
    public float maxLocalDownMove;

    private Vector3 pressedPosition;
    private bool enterdToCorrectPlace;
    private bool done;

    private int connectedOtherPieceIndex;

    private GameObject parentPiece;
    private GameObject childPiece;

    private DateTime timePressed;
    private List<Collider> triggerObj;

    /// <summary>
    /// The index starts at -1, meaning no neighbour is reserved. Only trigger colliders under the
    /// first child are collected, so that neighbours can switch them off while this piece is being
    /// dragged.
    /// </summary>
    void Start()
    {
        connectedOtherPieceIndex = -1;
        triggerObj = new List<Collider>();
        //uzimamo sve triggere
        Transform child = transform.GetChild(0);
        Collider[] childCollider = child.GetComponentsInChildren<Collider>();
        foreach (Collider col in childCollider)
        {
            if (col.isTrigger)
            {
                triggerObj.Add(col);
            }
        }
    }

    /// <summary>
    /// This stores the press time and position for the tap-to-rotate test. It also switches off the
    /// neighbours' triggers so they do not fire while this piece moves.
    /// </summary>
    public void OnPressed()
    {
        //cuvam vreme kada je pritisnut korisnik
        timePressed = DateTime.Now;
        //cuvam poziciju kada je pritisnut korisnik
        pressedPosition = transform.position;

        foreach (var piece in otherPieces)
        {
            if (piece != null)
            {
                piece.GetComponent<PuzzlePiece>().DisableTriggerObject(false);
            }
        }
    }
    /// <summary>
    /// A rotation happens when the piece barely moved or the press was shorter than
    /// timeBetweenPressRelese. Either condition is enough on its own.
    /// </summary>
    public void OnRelesed()
    {
        DateTime relesedTime = DateTime.Now;
        TimeSpan difrence = relesedTime - timePressed;

        if (rotateOnClick)
        {
            if (CheckPosition() || difrence.TotalSeconds < timeBetweenPressRelese)
            {
                RotateOnCLick();
            }
        }

        // When enterOnDraging is false, placement and connection are resolved here on release
        // instead of in the trigger callbacks.
        if (!enterOnDraging)
        {
            //enter je upalio i niko nas ne blokira
            if (enterdToCorrectPlace)
            {
                Entered();
            }
            //blokira nas druga komponenta i mislimo da treba da se spoje jedan od drugog
            //da zakoaciti neki od ispravnih delova
            else if (connectedOtherPieceIndex != -1)
            {
                Debug.Log(gameObject.name + " se spaja sa delom " + otherPieces[connectedOtherPieceIndex].name + " na relese");
                ConnectWithOtherPiece();
                connectedOtherPieceIndex = -1;
            }

            //disable trigeri
            foreach (var piece in otherPieces)
            {
                if (piece != null)
                {
                    piece.GetComponent<PuzzlePiece>().DisableTriggerObject(true);
                }
            }
        }
        else
        {
            //disable trigeri
            foreach (var piece in otherPieces)
            {
                if (piece != null)
                {
                    piece.GetComponent<PuzzlePiece>().DisableTriggerObject(true);
                }

            }
            // For a piece that connects while dragging, the parent's click events are pushed down
            // the whole chain, so any piece of the group drives the group. The slot is then nulled
            // so it cannot connect twice.
            if (connectedOtherPieceIndex != -1)
            {
                //ako je postavljen parent ovaj event vise ne mora da bude pozivan
                SetNewObjectClickEventsParents(
                        parentPiece.GetComponent<ObjectClickEvents>().onPressedEvent,
                        parentPiece.GetComponent<ObjectClickEvents>().onRelesedEvent,
                        parentPiece.GetComponent<ObjectClickEvents>().onDrag);

                otherPieces[connectedOtherPieceIndex] = null;
            }
        }
    }
    public void OnDragging()
    {
        // The z depth is the piece's distance from the camera, so ScreenToWorldPoint lands on the
        // piece's own plane.
        Vector3 mousePos3D = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 pos = Camera.main.ScreenToWorldPoint(mousePos3D);

        Vector3 posUI = transform.parent.InverseTransformPoint(pos);
        // The bounds are strict and checked in the parent's local space. A drag that would leave
        // the area is ignored, not clamped, so the piece stops at its last valid position.
        if (posUI.x < maxLocalRightMove && posUI.x > maxLocalLeftMove && posUI.y < maxLocalUpMove && posUI.y > maxLocalDownMove)
        {//ne moze da izadje iz prostora ako ima pomeraj
            transform.position = pos;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == correctPlace)
        {//izaso objekat sa correactPlace
            enterdToCorrectPlace = false;
            done = false;
        }
    }
    /// <summary>
    /// This re-checks every frame while overlapping, so a piece that was rotated or reached its
    /// turn while already in place can still complete. The done flag stops repeated invokes, and
    /// exiting the place clears it.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (!done)
            if (other.gameObject == correctPlace)
            {
                if (CheckRotation() && CheckOrder())
                {
                    enterdToCorrectPlace = true;
                    //odmah se upali ne mora da se spusti
                    //pokusici slagalice je zbog toga
                    if (enterOnDraging)
                    {
                        onCorrectPlace.Invoke();
                        done = true;
                    }
                }
            }
    }
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject == correctPlace)
        {
            enterdToCorrectPlace = true;
            //odmah se upali ne mora da se spusti
            //pokusici slagalice je zbog toga
            if (enterOnDraging)
            {
                Entered();
            }
        }
    }
    //potrebno za dobar tajming i kocke ne mogu da predju jedna kroz drugu.
    private void Entered()
    {
        if (CheckRotation() && CheckOrder())
        {
            //invoke onCorrectPlace;
            onCorrectPlace.Invoke();
        }
    }
    //check za unity event
    private bool CheckRotation()
    {
        if (rotateOnClick)
        {//ima rotaciju
            if (rotation == 0)
            {
                return true;
            }

        }
        else
        {//nema rotaciju
            return true;
        }
        return false;
    }
    private bool CheckOrder()
    {
        // Order must equal the counter exactly here, so a piece cannot be placed after its turn
        // has passed. An order of -1 skips the check.
        if (order != -1 && counter.GetComponent<Counter>().counter == order)//redosled prolaska
        {//ide po redu i counter je isti kao order
            return true;
        }
        else if (order == -1)//poruk nema veze
        {
            return true;
        }

        return false;
    }
    private bool CheckPosition()
    {

        // Both axes must stay within maxMoveForRotation of the pressed position. The comparisons
        // are strict, so a move of exactly that size fails the test.
        if (pressedPosition.x < transform.position.x + maxMoveForRotation && pressedPosition.x > transform.position.x - maxMoveForRotation)
        {//max x
         //min x
            if (pressedPosition.y < transform.position.y + maxMoveForRotation && pressedPosition.y > transform.position.y - maxMoveForRotation)
            {//max y <<< >>> min
                return true;
            }
        }
        return false;
    }

    private void RotateOnCLick()
    {
        // Each tap adds 90 degrees, and rotation cycles 0 to 3, for example 3 + 1 wraps to 0. Zero
        // is the correct orientation.
        transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + 90);
        rotation++;

        if (rotation > 3)
        {
            rotation = 0;
        }
    }
    /// <summary>
    /// The argument is ignored, and done is always set to true.
    /// </summary>
    public void SetDone(bool b)
    {
        done = true;
    }

    //ako je to prvi deo rezervisi mesto zakacinjanja za drugi deo
    public void EnteredToOtherPiece(GameObject otherPiece)
    {
        // This only reserves the neighbour slot, and both pieces must be at rotation 0. With
        // enterOnDraging the connection is made at once, otherwise on release.
        for (int i = 0; i < otherPieces.Length; i++)
        {
            if (otherPiece == otherPieces[i] && CheckRotationWithOtherPiece(otherPiece))
            {
                connectedOtherPieceIndex = i;
                if (enterOnDraging)
                {
                    ConnectWithOtherPiece();
                }
            }
        }
    }
    //ovde proveravam da li je rotacija na 0 za nepovezani deo na 0
    private bool CheckRotationWithOtherPiece(GameObject otherObject)
    {
        if (otherObject.GetComponent<PuzzlePiece>().rotation == 0 && rotation == 0)
        {
            return true;
        }
        return false;
    }
    private void ConnectWithOtherPiece()
    {
        Debug.Log(gameObject.name + " se konektuje sa " + otherPieces[connectedOtherPieceIndex].name + " parent=" + parentPiece);

        // If this piece already has a parent, that whole ancestor chain is reparented onto the new
        // neighbour. The group then moves and rotates as one.
        if (parentPiece != null)
        {//postavi da se za sve koji su zakaceni potomci okrenu sa objektom koji je ispravan
            Debug.Log(1 + " 11" + 1);
            SetNewParentForAll(otherPieces[connectedOtherPieceIndex].transform);

            //ovaj objekat je i parent i child i zato mu se u oba slucaja skida mogucnost pritska i drag-a
            parentPiece.GetComponent<PuzzlePiece>().DisablePressDragEvents();
        }
        if (childPiece != null)
        {
            childPiece.GetComponent<PuzzlePiece>().DisablePressDragEvents();
        }

        Debug.Log(gameObject.name + " parent= " + otherPieces[connectedOtherPieceIndex].name);
        // Connected pieces can no longer rotate, so the rotation-0 state they joined in is kept.
        otherPieces[connectedOtherPieceIndex].GetComponent<PuzzlePiece>().rotateOnClick = false;
        rotateOnClick = false;

        parentPiece = otherPieces[connectedOtherPieceIndex];

        otherPieces[connectedOtherPieceIndex].GetComponent<PuzzlePiece>().childPiece = gameObject;

        transform.parent = otherPieces[connectedOtherPieceIndex].transform;

        Debug.Log(gameObject.name + " setuje se na position " + otherPiecesLocalPositionInThisObj[connectedOtherPieceIndex]);
        // The local offset comes from otherPiecesLocalPositionInThisObj at the same index, so the
        // two arrays must stay aligned.
        transform.localPosition = otherPiecesLocalPositionInThisObj[connectedOtherPieceIndex];
        //setuju se prosledjene pozicije
        //dodaj mu parent to jest parent
        //skidam mu mogucnost drag i press
        GetComponent<ObjectClickEvents>().onPressedEvent = new UnityEvent();
        GetComponent<ObjectClickEvents>().onDrag = new UnityEvent();

        //Puza gde je parent onemogucimo da prima od ovog puza onemogucavanje vidljivih puzeva sada
        //gledaj deo koda do berstanja.

        for (int i = 0; i < otherPieces[connectedOtherPieceIndex].GetComponent<PuzzlePiece>().otherPieces.Length; i++)
        {
            if (otherPieces[connectedOtherPieceIndex].GetComponent<PuzzlePiece>().otherPieces[i] == gameObject)
            {
                otherPieces[connectedOtherPieceIndex].GetComponent<PuzzlePiece>().otherPieces[i] = null;
            }
        }

        //menja mu se granica da ne bi moglo da predje 
        switch (connectedOtherPieceIndex)
        {
            case 0:
                otherPieces[connectedOtherPieceIndex].GetComponent<PuzzlePiece>().maxLocalDownMove += localHeight;
                break;
            case 1:
                otherPieces[connectedOtherPieceIndex].GetComponent<PuzzlePiece>().maxLocalLeftMove += localWeight;
                break;
            case 2:
                otherPieces[connectedOtherPieceIndex].GetComponent<PuzzlePiece>().maxLocalUpMove -= localHeight;
                break;
            case 3:
                otherPieces[connectedOtherPieceIndex].GetComponent<PuzzlePiece>().maxLocalRightMove -= localWeight;
                break;
        }

    }
    //ako se prevuku parentni trigeri reda odabira da se ne aktiviraju
    public void DisableTriggerObject(bool b)
    {
        foreach (Collider col in triggerObj)
        {
            col.enabled = b;
        }
    }

    public void DisableTrigger(GameObject obj)
    {
        obj.SetActive(false);
    }
    //Roditelj je online a ovo je child
    public void ConnectChild()
    {
        childPiece.GetComponent<PuzzlePiece>().onCorrectPlace.Invoke();
    }

    private void SetNewObjectClickEvents(UnityEvent pressed, UnityEvent relesed, UnityEvent drag)
    {
        Debug.Log(gameObject.name + " new events");
        GetComponent<ObjectClickEvents>().onPressedEvent = pressed;
        GetComponent<ObjectClickEvents>().onRelesedEvent = relesed;
        GetComponent<ObjectClickEvents>().onDrag = drag;
    }
    private void DisablePressDragEvents()
    {
        Debug.Log(gameObject.name + " diabled drag and pressed");
        GetComponent<ObjectClickEvents>().onPressedEvent = new UnityEvent();
        GetComponent<ObjectClickEvents>().onDrag = new UnityEvent();
    }
    /// <summary>
    /// The recursion walks up through parentPiece, so every ancestor gets the same event objects,
    /// which are shared and not copied.
    /// </summary>
    private void SetNewObjectClickEventsParents(UnityEvent pressed, UnityEvent relesed, UnityEvent drag)
    {
        if (parentPiece != null)
        {
            parentPiece.GetComponent<PuzzlePiece>().SetNewObjectClickEventsParents(pressed, relesed, drag);
        }
        SetNewObjectClickEvents(pressed, relesed, drag);
    }
    private void SetNewParentForAll(Transform obj)
    {
        if (parentPiece != null)
        {
            parentPiece.GetComponent<PuzzlePiece>().SetNewParentForAll(obj);
        }
        Debug.Log("new parent for " + gameObject.name + " parent is " + obj.gameObject.name);
        transform.parent = obj;
        parentPiece = obj.gameObject;
    }
    /// <summary>
    /// Recursion stops once a neighbour already holds the value, which prevents endless
    /// parent/child ping-pong.
    /// </summary>
    private void SetOrder(int i)
    {
        order = i;
        if (parentPiece != null && parentPiece.GetComponent<PuzzlePiece>().order != i)
        {
            parentPiece.GetComponent<PuzzlePiece>().SetOrder(i);
        }
        if (childPiece != null && childPiece.GetComponent<PuzzlePiece>().order != i)
        {
            childPiece.GetComponent<PuzzlePiece>().SetOrder(i);
        }
    }
    public void DisableColliders()
    {
        Collider[] cc = GetComponentsInChildren<Collider>();
        foreach (var item in cc)
        {
            item.enabled = false;
        }
    }
}
