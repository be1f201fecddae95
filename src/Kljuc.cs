/*
 * Every frame, deactivates the assigned object whenever it becomes active.
 */
using UnityEngine;

public class Kljuc : MonoBehaviour
{
    public GameObject kljuc;

    private void Update()
    {
        // activeSelf checks only the object's own flag, not its parents.
        if (kljuc.activeSelf)
        {
            kljuc.SetActive(false);
        }
    }
}
