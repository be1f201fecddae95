/*
 * Moves the first four plocice objects back to the world positions of the matching oldPositions
 * transforms. Both arrays need at least four entries.
 */
using UnityEngine;

public class Plocice : MonoBehaviour {

    public Transform[] oldPositions;
    public GameObject[] plocice;

    public void ReturnToOldPositions()
    {
        plocice[0].transform.position = oldPositions[0].position;
        plocice[1].transform.position = oldPositions[1].position;
        plocice[2].transform.position = oldPositions[2].position;
        plocice[3].transform.position = oldPositions[3].position;
    }
}
