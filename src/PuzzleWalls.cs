/*
 * A wall trigger: when a collider whose name contains "Piece" enters, it calls the
 * AustralijaPuzzle setter matching strana. Any value other than the three listed falls through to
 * SetYMin.
 */
using UnityEngine;

public class PuzzleWalls : MonoBehaviour
{
    public string strana;
    void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("Piece"))
        {
            if (strana.Equals("leva"))
            {
                other.GetComponent<AustralijaPuzzle>().SetXMin();
            }
            else if (strana.Equals("desna"))
            {
                other.GetComponent<AustralijaPuzzle>().SetXMax();
            }
            else if (strana.Equals("gore"))
            {
                other.GetComponent<AustralijaPuzzle>().SetYMax();
            }
            else
            {
                other.GetComponent<AustralijaPuzzle>().SetYMin();
            }
        }

    }
}
