/*
 * Hides its GameObject in Start, so the object is switched off on its first frame.
 */
using UnityEngine;

public class openSef : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
    }
}
