using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Daska : MonoBehaviour //logika mini igre lvl 21 ("slagalica od 2 dela") (bacanje hlebnih mrvica)
{
    public float triggerY;
    public float finishLevelDelay;


    private Vector3 startLocal;
    private Vector3 start;
    private bool finishing;

    void Start()
    {
        startLocal = transform.localPosition;
        start = transform.position;
        // The animator stays off until the board is solved, so it cannot override the dragged
        // position.
        gameObject.GetComponent<Animator>().enabled = false;
    }

    void OnDisable()
    {
        finishing = false;
    }

    public void onRelese() //proverava da li je daska dovoljno spustena
    {
        if (transform.localPosition.y < triggerY)
        {
            // A Lerp with t = 1 returns start, so a board released below triggerY snaps straight
            // back.
            transform.position = Vector3.Lerp(transform.position, start, 1);
        }
    }
    public void MoveUp() //aktivira animaciju dve daske
    {
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(mousePos);

        // Only upward drags move the board. x and z stay at their starting local values.
        if (mouseWorldPos.y > start.y)
        {
            transform.position = mouseWorldPos;
            transform.localPosition = new Vector3(startLocal.x, transform.position.y, startLocal.z);
            // Crossing triggerY plays the board animation and schedules the level finish after
            // finishLevelDelay.
            if (!finishing && transform.localPosition.y > triggerY)
            {
                finishing = true;
                gameObject.GetComponent<Animator>().enabled = true;
                gameObject.GetComponent<Animator>().Play("Daska");
                StartCoroutine(FinishLevelAfter());
            }

        }
    }
    IEnumerator FinishLevelAfter() //nakon pauze na kraju je animacije spustanja mrvice se pusta zavrsetak lvl 21 preko Level.cs
    {
        yield return new WaitForSeconds(finishLevelDelay);
        // Level must be the direct parent.
        transform.parent.GetComponent<Level>().FinishLevel();
    }
}
