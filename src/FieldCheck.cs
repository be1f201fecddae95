/*
 * Decides when a rotating-line puzzle is solved. Each LineCorrect child calls CheckFields after a
 * move. When every child reports correct, Finish waits two seconds, calls FinishLevel on the Level
 * two parents up and hides this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FieldCheck : MonoBehaviour {

    private int changed;
    public static FieldCheck instance;

	// Use this for initialization
	void Start () {
        changed = 0;
        instance = this;
        
	}

    public void CheckFields()
    {
        // Counts checks so Finish can tell whether another move came in during its wait.
        changed++;
        LineCorrect[] l = transform.GetComponentsInChildren<LineCorrect>();
        Debug.Log(l.Length);
        // With no LineCorrect children the loop finds nothing wrong and the puzzle counts as
        // solved.
        foreach (LineCorrect line in l)
        {
            if (!line.correct)
            {
                Debug.Log("False");
                return;
            }
        }
        Debug.Log("all correct");
        StartCoroutine(Finish(changed));
    }

    IEnumerator Finish(int change)
    {
        yield return new WaitForSeconds(1f);
        // Example: a solving move makes changed 5; if another move arrives within the first
        // second, changed becomes 6 and this run does nothing.
        if (change == changed)
        {
            yield return new WaitForSeconds(1f);
            transform.parent.parent.GetComponent<Level>().FinishLevel();
            gameObject.SetActive(false);
        }
    }
}
