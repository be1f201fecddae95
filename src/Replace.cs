/*
 * Runs a swap puzzle in which every piece carries this component and all of them share static
 * state. That state holds the first and second picked pieces, their positions and a count of
 * locked pieces. ChangePlace fills obj1 and then obj2, and once both are set it exchanges their
 * positions and clears them. A piece locks, counts once and ignores further clicks when it stays
 * in a trigger whose object has the same name. At 16 locks, one piece's Update resets the count
 * and starts Delay, which finishes the level and then hides the board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Replace : MonoBehaviour
{
    private static GameObject obj1 = null;
    private static GameObject obj2 = null;
    private static Vector3 currPos1;
    private static Vector3 currPos2;

    private static Vector3 currPos;

    private string locked = "";

    private static int counter;

    private void Start()
    {
        // Every instance's Start resets the shared counter.
        counter = 0;
    }

    private void Update()
    {
        if (counter == 16)
        {
            Debug.Log("Gotovo");
            // The reset comes before the coroutine starts, so the other pieces' Update calls do
            // not also start one.
            counter = 0;
            StartCoroutine(Delay());
        }
    }

    public void ChangePlace()
    {
        if (obj1 == null && locked != "locked")
        {
            obj1 = gameObject;
            currPos1 = gameObject.transform.position;
            Debug.Log("radi");
        }
        else if (obj2 == null && obj1 != null && locked != "locked")
        {
            obj2 = gameObject;
            currPos2 = gameObject.transform.position;
            Debug.Log("radi");
        }

        // Clicking the same piece twice fills obj1 and obj2 with it, so it is swapped with itself
        // and nothing moves.
        if (obj1 != null && obj2 != null && locked != "locked")
        {
            obj1.transform.position = currPos2;
            obj2.transform.position = currPos1;
            obj1 = null;
            obj2 = null;
            Debug.Log("radi");
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.name.Equals(gameObject.name) && locked != "locked")
        {
            // Setting locked before incrementing means OnTriggerStay counts each piece only once,
            // even though it fires every physics step.
            locked = "locked";
            ++counter;
            Debug.Log(counter + " " + transform.name);
        }
    }

    IEnumerator Delay()
    {
       
        yield return new WaitForSeconds(1);
        transform.parent.parent.parent.parent.GetComponent<Level>().FinishLevel();
        transform.parent.parent.GetComponent<Animator>().Play("toBack");
        yield return new WaitForSeconds(1);
        transform.parent.parent.gameObject.SetActive(false);
        counter = 0;



    }
}
