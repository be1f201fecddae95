/*
 * Joins two puzzle pieces when this connector's trigger reports another piece's connector. Each
 * connector sits two levels below its piece, so transform.parent.parent is this piece, and the
 * other connector's grandparent is the other piece. ConnectToOtherPiece first checks that the
 * current selection contains this piece. It then reparents this piece under the other and
 * positions it from the layout in FinalPieces. It merges the neighbour and connected lists, moves
 * this piece's parts under the other's first child and aligns draw order, and finally turns the
 * connectors off.
 */
using UnityEngine;
using UnityEngine.Events;

public class OtherPieceConnector : MonoBehaviour {


    public UnityEvent ConnectTwoSound;

    /// <summary>
    /// Pieces in their solved layout; SetPositionInOther matches them to the live pieces by name.
    /// </summary>
    public GameObject[] FinalPieces;

    public GameObject oppositeTrigger;
    private Transform otherPuzzlePiece;
    private Transform thisPuzzlePiece;

    /// <summary>
    /// Set by SandNearPicesToOther to the nearPieces index that pointed at this piece.
    /// </summary>
    private int connectedToSide;

    public void ConnectToOtherPiece()
    {
        if(CheckSelectedSubPieces())
        {
            Debug.Log("spajanje" + this.gameObject);
            ConnectTwoSound.Invoke();
            otherPuzzlePiece = GetComponent<OnTriggerEnterEvent>().otherObj.transform.parent.parent;
            Debug.Log(transform.parent.parent + " ide kod " + otherPuzzlePiece.name);
            // Both pieces must have rotation 0 and must be different pieces; otherwise nothing is
            // joined, though the sound has already played.
            if(transform.parent.parent.GetComponent<PuzzlePieceNew>().rotation == 0 && otherPuzzlePiece.GetComponent<PuzzlePieceNew>().rotation == 0 && transform.parent.parent != otherPuzzlePiece)
            {
                GetComponent<OnTriggerEnterEvent>().otherObj.SetActive(false);
                Transform thisObj = otherPuzzlePiece.GetChild(0);
                // Reparenting comes first, so the localPosition that SetPositionInOther writes is
                // in the other piece's space.
                transform.parent.parent.parent = otherPuzzlePiece;
                Transform allPieces = transform.parent;
                thisPuzzlePiece = allPieces.parent;

                SandNearPicesToOther();

                SetPositionInOther();

                thisPuzzlePiece.GetComponent<PuzzlePieceNew>().parentPiece = otherPuzzlePiece.gameObject;

                foreach(GameObject g in thisPuzzlePiece.GetComponent<PuzzlePieceNew>().connectedPieces)
                {
                    otherPuzzlePiece.GetComponent<PuzzlePieceNew>().AddToSubPiecesList(g);
                }

                otherPuzzlePiece.GetComponent<PuzzlePieceNew>().AddToSubPiecesList(thisPuzzlePiece.gameObject);

                // count is read once because each move removes a child from allPieces, leaving the
                // next one at index 0. Example: with 3 children, the loop moves the child at index
                // 0 three times and leaves allPieces empty.
                int count = allPieces.childCount;
                for (int i = 0; i < count; i++)
                {
                    allPieces.GetChild(0).parent = thisObj;
                }
                SetOrdersForConnectedPieces();
                if(otherPuzzlePiece.GetComponent<PuzzlePieceNew>().connectOnRelese)
                {
                    PuzzlePieceNew.selected = null;
                }

                if (oppositeTrigger != null)
                {
                    oppositeTrigger.SetActive(false);
                }
                gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Wherever the other piece lists this piece in nearPieces slot i, that slot takes this piece's
    /// own neighbour from the same slot i.
    /// </summary>
    private void SandNearPicesToOther()
    {
        for (int i = 0; i < otherPuzzlePiece.GetComponent<PuzzlePieceNew>().nearPieces.Length; i++)
        {
            if (otherPuzzlePiece.GetComponent<PuzzlePieceNew>().nearPieces[i] == thisPuzzlePiece.gameObject)
            {
                otherPuzzlePiece.GetComponent<PuzzlePieceNew>().nearPieces[i] = thisPuzzlePiece.GetComponent<PuzzlePieceNew>().nearPieces[i];
                connectedToSide = i;
            }
        }
    }

    /// <summary>
    /// Finds both pieces in FinalPieces by name, falling back to index 0 when a name is not found.
    /// It then converts this piece's final world position into the other piece's final local space.
    /// Example: if the layout puts this piece one unit right of the other, with unit scale and no
    /// rotation, it lands at local x 1.
    /// </summary>
    private void SetPositionInOther()
    {
        int indexOtherPuzzle = 0;
        int indexThisPuzzle = 0;

        for (int i = 0; i < FinalPieces.Length; i++)
        {
            if (FinalPieces[i].name == otherPuzzlePiece.name)
            {
                indexOtherPuzzle = i;
            }
            else if (FinalPieces[i].name == thisPuzzlePiece.name)
            {
                indexThisPuzzle = i;
            }
        }

        Vector3 newPos = FinalPieces[indexOtherPuzzle].transform.InverseTransformPoint(FinalPieces[indexThisPuzzle].transform.position);
        thisPuzzlePiece.transform.localPosition = newPos;
    }

    /// <summary>
    /// True when the selected piece is this connector's piece or lists it in connectedPieces; false
    /// when nothing is selected.
    /// </summary>
    private bool CheckSelectedSubPieces()
    {
        if(PuzzlePieceNew.selected != null )
        {
            if(PuzzlePieceNew.selected.gameObject == transform.parent.parent.gameObject)
            {
                return true;
            }
        }

        if (PuzzlePieceNew.selected != null)
        {
            foreach (GameObject g in PuzzlePieceNew.selected.GetComponent<PuzzlePieceNew>().connectedPieces)
            {
                if(transform.parent.parent.gameObject == g)
                {
                    return true;
                }
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Gives both groups the lower order. Example: other 5 and this 3 sets the other piece and its
    /// connectedPieces to 3. If the other's order is equal or lower, it is copied to this piece and
    /// this piece's connectedPieces.
    /// </summary>
    private void SetOrdersForConnectedPieces()
    {
        if (otherPuzzlePiece.GetComponent<PuzzlePieceNew>().order > thisPuzzlePiece.GetComponent<PuzzlePieceNew>().order)
        {
            otherPuzzlePiece.GetComponent<PuzzlePieceNew>().order = thisPuzzlePiece.GetComponent<PuzzlePieceNew>().order;

            foreach (GameObject g in otherPuzzlePiece.GetComponent<PuzzlePieceNew>().connectedPieces)
            { 
                g.GetComponent<PuzzlePieceNew>().order = thisPuzzlePiece.GetComponent<PuzzlePieceNew>().order;
            }
        }
        else
        {
            thisPuzzlePiece.GetComponent<PuzzlePieceNew>().order = otherPuzzlePiece.GetComponent<PuzzlePieceNew>().order;
            foreach (GameObject g in thisPuzzlePiece.GetComponent<PuzzlePieceNew>().connectedPieces)
            {
                g.GetComponent<PuzzlePieceNew>().order = thisPuzzlePiece.GetComponent<PuzzlePieceNew>().order;
            }
        }
    }

}
