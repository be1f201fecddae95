/*
 * Swaps the world positions of two clicked pieces and counts how many sit correctly through
 * onCorrectPosition and onIncorrectPosition calls. When the count reaches numOfPieces, it disables
 * the colliders on this object and its active children and finishes the level after 1.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleLevel4 : MonoBehaviour
{
    public int numOfPieces;
    int counter;
    GameObject selected;
    int correctPlace;

    public void SelectPiece(GameObject obj)
    {
        // Unlike PuzzleBio, clicking the same piece twice swaps it with itself, which leaves it in
        // place and clears the selection.
        if (counter == 0)
        {
            selected = obj;
            counter++;
        }else if (counter == 1)
        {
            Vector3 tmp = selected.transform.position;
            selected.transform.position = obj.transform.position;
            obj.transform.position = tmp;
            selected = null;
            counter = 0;

        }
    }

    public void onCorrectPosition()
    {
        correctPlace++;
        if (correctPlace == numOfPieces)
        {
            foreach(Collider c in transform.GetComponentsInChildren<Collider>())
            {
                c.enabled = false;
            }
            StartCoroutine(FinishDelay());
        }
    }
    IEnumerator FinishDelay()
    {
        yield return new WaitForSeconds(1.3f);
        transform.parent.GetComponent<Animator>().SetBool("Front", false);
        transform.parent.transform.parent.parent.
            GetComponent<Level>().FinishLevel();
    }
    public void onIncorrectPosition()
    {
        correctPlace--;
    }
}
