/*
 * Flashes the red and blue objects three times after StartDelay is called. Each flash shows child
 * 2 of both and raises child 1's sprite sorting order to 555. Each hide turns child 2 off and
 * drops that order to -5. Each state holds 0.4 s, so the five waits take 2 s and the sequence ends
 * hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InformatikaLevel09 : MonoBehaviour
{
    public GameObject red;
    public GameObject blue;

    /// <summary>
    /// Each call starts a separate coroutine, so calling again mid-sequence runs two toggle
    /// sequences at once.
    /// </summary>
    public void StartDelay()
    {
        StartCoroutine(FinishDelay());
    }

    /// <summary>
    /// Needs red and blue to each have at least three children, with a SpriteRenderer on child 1,
    /// or GetChild or the sortingOrder access fails.
    /// </summary>
    IEnumerator FinishDelay()
    {
        // Видиме
        red.transform.GetChild(2).gameObject.SetActive(true);
        blue.transform.GetChild(2).gameObject.SetActive(true);
        // A higher sortingOrder draws child 1 over sprites with lower order on the same sorting
        // layer, and -5 puts it under them.
        red.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 555;
        blue.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 555;
        yield return new WaitForSeconds(0.4f);

        // Невидиме
        red.transform.GetChild(2).gameObject.SetActive(false);
        blue.transform.GetChild(2).gameObject.SetActive(false);
        red.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -5;
        blue.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -5;

        yield return new WaitForSeconds(0.4f);

        // Видиме
        red.transform.GetChild(2).gameObject.SetActive(true);
        blue.transform.GetChild(2).gameObject.SetActive(true);
        red.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 555;
        blue.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 555;
        yield return new WaitForSeconds(0.4f);

        // Невидиме
        red.transform.GetChild(2).gameObject.SetActive(false);
        blue.transform.GetChild(2).gameObject.SetActive(false);
        red.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -5;
        blue.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -5;

        // No flash follows this wait: the last block hides both objects and the coroutine ends.
        yield return new WaitForSeconds(0.4f);

        // Видиме
        red.transform.GetChild(2).gameObject.SetActive(true);
        blue.transform.GetChild(2).gameObject.SetActive(true);
        red.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 555;
        blue.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 555;
        yield return new WaitForSeconds(0.4f);

        // Невидиме
        red.transform.GetChild(2).gameObject.SetActive(false);
        blue.transform.GetChild(2).gameObject.SetActive(false);
        red.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -5;
        blue.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -5;
    }
}
