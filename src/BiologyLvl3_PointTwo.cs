/*
 * A slot that moves the selected ball here when the move is allowed and hands the ball this
 * point's whole neighbour list as its next moves. It does this instead of using two fixed fields.
 */
using UnityEngine;

public class BiologyLvl3_PointTwo : MonoBehaviour
{
    public int pointID;
    public int[] previousAndNextPointsID;

    public bool taken;

    public void Click()
    {
        if (BilogyLvl3_ballMove1.selected != null)
        {


            for (int i = 0; i < BilogyLvl3_ballMove1.selected.possibleMoves.Length; i++)
            {
                // Requires this ID in the ball's list and the point to be free; the first match
                // moves the ball and returns.
                if (BilogyLvl3_ballMove1.selected.possibleMoves[i] == pointID && !taken)
                {
                    BilogyLvl3_ballMove1.selected.SetCurrentFree();
                    BilogyLvl3_ballMove1.selected.currentPoint = pointID;
                    BilogyLvl3_ballMove1.selected.MoveToNextPoint(transform.position);
                    Debug.Log(">>>>>>>>>>>>>><<<<<<<<<<<" + BilogyLvl3_ballMove1.selected);
                    // A copy, so later edits of the ball's moves leave this point's array as it is.
                    BilogyLvl3_ballMove1.selected.possibleMoves = (int[])previousAndNextPointsID.Clone();
                    taken = true;
                    return;
                }
            }
            // Reached when a ball is selected but this point is not a free entry in its possible
            // moves; nothing changes.
            Debug.Log("impossible");
        }
    }

}
