/*
 * A slot a ball can occupy. Click tries to move the selected ball here, and Update copies first
 * and second into previousAndNextPointsID every frame.
 */
using UnityEngine;

public class BiologyLvl3_Point : MonoBehaviour
{
    public int pointID;
    public int[] previousAndNextPointsID;

    public int first;
    public int second;

    public bool taken;

    public void Click()
    {
        if (BilogyLvl3_ballMove1.selected != null)
        {
            for (int i = 0; i < BilogyLvl3_ballMove1.selected.possibleMoves.Length; i++)
            {
                // Moves only when this point's ID is among the ball's possible moves and no ball
                // holds the point; the return stops after the first match.
                if (BilogyLvl3_ballMove1.selected.possibleMoves[i] == pointID && !taken)
                {
                    BilogyLvl3_ballMove1.selected.SetCurrentFree();
                    BilogyLvl3_ballMove1.selected.currentPoint = pointID;
                    BilogyLvl3_ballMove1.selected.MoveToNextPoint(transform.position);
                    Debug.Log(">>>>>>>>>>>>>><<<<<<<<<<<"+BilogyLvl3_ballMove1.selected);
                    // The ball's next possible moves become this point's first and second
                    // neighbours, overwriting entries 0 and 1.
                    BilogyLvl3_ballMove1.selected.possibleMoves[0] = first;
                    BilogyLvl3_ballMove1.selected.possibleMoves[1] = second;
                    
                    taken = true;
                    return;
                }
                

            }
        }
    }

    private void Update()
    {
        // Keeps the array in step with first and second, so edits to those fields show up in the
        // array on the next frame.
        previousAndNextPointsID[0] = first;
        previousAndNextPointsID[1] = second;
    }
}
