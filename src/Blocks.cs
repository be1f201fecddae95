/*
 * Switches the 3D colliders under this object on or off. It also runs a timed memory-game preview:
 * after 0.2 s it disables every cube tagged MemoryGameCube, flips unlocked cubes face up, flips
 * them back two seconds later, and then re-enables clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blocks : MonoBehaviour
{
    public void EnableButtons()
    {
        Debug.Log("Aktivacija");
        BoxCollider[] colliders = transform.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider co in colliders)
        {
            co.enabled = true;
        }
    }

    public void DisableButtons()
    {
        BoxCollider[] colliders = transform.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider co in colliders)
        {
            co.enabled = false;
        }

        // GetComponentsInChildren also returns this object's own collider, so that collider is
        // switched back on after the loop to keep this object clickable.
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public void ShowAndHide()
    {
        StartCoroutine(ShowHideDelay());

    }

    IEnumerator ShowHideDelay()
    {

        yield return new WaitForSeconds(0.2f);

        GameObject[] niz = GameObject.FindGameObjectsWithTag("MemoryGameCube");
        foreach (GameObject go in niz)
        {
            go.GetComponent<Collider>().enabled = false;
        }

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < niz.Length; i++)
        {
            // Only cubes whose locked field equals string.Empty are flipped; matched cubes hold
            // "locked" and stay face up.
            if (niz[i].GetComponent<MemoryGameCube>().locked == string.Empty)
            {
                niz[i].GetComponent<Animator>().Play("MemoryGameCube");
            }
        }

        yield return new WaitForSeconds(2f);

        for (int i = 0; i < niz.Length; i++)
        {
            if (niz[i].GetComponent<MemoryGameCube>().locked == string.Empty)
            {
                niz[i].GetComponent<Animator>().Play("MemoryGameCubeBack");
            }
        }

        foreach (GameObject go in niz)
        {
            go.GetComponent<Collider>().enabled = true;
        }
    }
}
