/*
 * Saves the starting local position for the puzzle restart to restore.
 */
using UnityEngine;

public class PuzzleTracker : MonoBehaviour
{
    public Vector3 startPosition;
    void Start()
    {
        startPosition = transform.localPosition;
    }
}
