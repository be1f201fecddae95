/*
 * Drives the clickable parts of a memory-card board. EnableButtons and DisableButtons switch every
 * BoxCollider under the object at once. TurnCollidersOn and TurnCollidersOff disable input
 * straight away and use Invoke to turn part of it back on after one second. ShowAndHide plays a
 * sound, fires onAllRotate, then starts a reveal coroutine. The coroutine flips every unlocked
 * cube tagged "MemoryGameCube" face-up and, after 3.5 seconds, face-down again. Clicks come back
 * after the reveal only while hintPlay is still false, so after TurnHintPlayOn the cubes and
 * background stay disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BlocksIstorija : MonoBehaviour
{
    public UnityEvent onAllRotate;
    public bool hintPlay = false;
    public BoxCollider[] colliders;
    bool test = false;
    public BoxCollider background;
    public BoxCollider tabla;

    public void TurnHintPlayOn()
    {
        hintPlay = true;
    }

    public void EnableButtons()
    {
        Debug.Log("Aktivacija");
        BoxCollider[] cols = gameObject.transform.GetComponentsInChildren<BoxCollider>();

        foreach (var col in cols)
        {
            col.enabled = true;
        }
    }

    public void DisableButtons()
    {
        BoxCollider[] cols = gameObject.transform.GetComponentsInChildren<BoxCollider>();

        foreach (var col in cols)
        {
            col.enabled = false;
        }

        // GetComponentsInChildren also returns the collider on this object, so the loop disables
        // it too; this line turns it back on so the board root stays clickable.
        gameObject.GetComponent<BoxCollider>().enabled = true;

    }

    public void ShowAndHide()
    {
        Debug.Log("Ovde ide zvuk kad se okrenu sve plocice <<<<<< ");
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ALL_PIECES_TURNING);
        onAllRotate.Invoke();
        StartCoroutine(ShowHideDelay());
    }

    IEnumerator ShowHideDelay()
    {
        background.enabled = false;
        GameObject[] niz = GameObject.FindGameObjectsWithTag("MemoryGameCube");

        foreach (var obj in niz)
        {
            obj.GetComponent<Collider>().enabled = false;
        }

        for (int i = 0; i < niz.Length; i++)
        {
            // Only cubes whose locked string is empty are animated. Both passes check it again, so
            // a cube that becomes locked during the 3.5 s wait is not flipped back.
            if (niz[i].GetComponent<MemoryGameCubeIstorija>().locked == string.Empty)
            {
                niz[i].GetComponent<Animator>().Play("MemoryGameCube");
            }
        }

        yield return new WaitForSeconds(3.5f);

        for (int i = 0; i < niz.Length; i++)
        {
            if (niz[i].GetComponent<MemoryGameCubeIstorija>().locked == string.Empty)
            {
                niz[i].GetComponent<Animator>().Play("MemoryGameCubeBack");
            }
        }

        // hintPlay is read after the wait, so calling TurnHintPlayOn during the reveal keeps the
        // cube colliders off.
        foreach (var obj in niz)
        {
            if (!hintPlay)
            {
                obj.GetComponent<Collider>().enabled = true;
            }
        }
        yield return new WaitForSeconds(0.7f);
        if (!hintPlay)
        {
            background.enabled = true;
        }

    }

    public void TurnCollidersOn()
    {
        background.enabled = false;
        tabla.enabled = false;
        foreach (var col in colliders)
        {
            col.enabled = false;
        }

        Invoke("TurnColOn", 1f);
    }
    void TurnColOn()
    {
        background.enabled = true;
        foreach (var col in colliders)
        {
            // A collider whose first child is active stays disabled, and the rest become
            // clickable. Each collider object therefore needs at least one child.
            if (col.gameObject.transform.GetChild(0).gameObject.activeSelf)
                col.enabled = false;
            else
                col.enabled = true;
        }

    }

    public void TurnCollidersOff()
    {
        tabla.enabled = false;
        background.enabled = false;
        foreach (var col in colliders)
        {
            col.enabled = false;
        }

        // Only the board and background come back here; the colliders in the array stay off.
        Invoke("EnableBoardAndBackground", 1f);
    }
    void EnableBoardAndBackground()
    {
        tabla.enabled = true;
        background.enabled = true;
    }
}
