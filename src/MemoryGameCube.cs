/*
 * Runs a pair-matching memory game whose cubes share static state: the two picks, their names, a
 * pick counter and the matched-pair count. MemoryGame flips a cube and either stores it as the
 * first pick or compares it with the first. Equal names lock both cubes and count a pair. A
 * non-matching second pick leaves the counter at 2, which the next Update turns into a mistake
 * that flips the picks back, or every opened cube when resetAllOnMistake is set. After eight
 * pairs, the mainPiece cube finishes the level and resets the shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class MemoryGameCube : MonoBehaviour
{
    public bool mainPiece;
    public GameObject pic;

    public bool resetAllOnMistake;
    private static GameObject obj1 = null;
    private static GameObject obj2 = null;

    public GameObject onFinishDisableCollider;

    private static int activator;
    private static string name1;
    private static string name2;
    private bool once;
    private static int correct;
    /// <summary>
    /// True while this cube is face up from a pick, so repeated clicks are ignored until
    /// TrackerController clears it.
    /// </summary>
    private bool tracker;
    /// <summary>
    /// Holds "locked" once the cube is matched; MemoryGame refuses locked cubes, and Unlock clears
    /// the field to empty.
    /// </summary>
    public string locked;

    static List<GameObject> openedObject;
    public UnityEvent onSelect;
    public UnityEvent onMistake;

    // Use this for initialization
    void Start()
    {
        name1 = string.Empty;
        name2 = string.Empty;
        correct = 0;
        activator = 0;
        openedObject = new List<GameObject>();
        once = false;
    }

    void Update()
    {

        // Every cube's Update checks this counter. The first cube to see two picks handles the
        // mistake and resets the counter, so the mistake runs once per failed pair.
        if (activator == 2)
        {
            Mistake();
            obj1 = null;
            obj2 = null;
            activator -= 2;
        }


        // Eight pairs is the fixed win count. The once flag blocks repeated coroutines, and only
        // the cube flagged mainPiece starts the finish.
        if (correct == 8 && mainPiece && !once)
        {
            StartCoroutine(DelayFinish());
            once = true;
        }
    }

    public void Enable()
    {
        pic.gameObject.SetActive(true);
    }

    public void Disable()
    {
        pic.gameObject.SetActive(false);
    }

    public void MemoryGame()
    {
        if (locked != "locked" && !tracker)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);

            if (activator <= 3)
            {
                BackgroundController memoryCube = GameObject.FindGameObjectWithTag("Background").GetComponent<BackgroundController>();
                memoryCube.StopAllCoroutines();
                memoryCube.DisableTouchFor(1f);

                gameObject.GetComponent<Animator>().Play("MemoryGameCube");
                // The collider is switched off so the face-up cube cannot be clicked again; Delay,
                // DelayAll or DeselectFirst turn it back on.
                gameObject.GetComponent<BoxCollider>().enabled = false;
                activator++;
                tracker = true;

                if (obj1 == null)
                {
                    onSelect.Invoke();

                    obj1 = gameObject;
                    name1 = gameObject.name;
                }
                else
                {
                    // Both picks are recorded whether or not they match, so DelayAll can flip back
                    // every cube opened since the last reset, matched pairs included.
                    openedObject.Add(obj1);
                    openedObject.Add(gameObject);

                    obj2 = gameObject;
                    name2 = gameObject.name;

                    // Cubes pair by GameObject name, so the two objects of a pair must share the
                    // same name.
                    if (name1.Equals(name2))
                    {
                        onSelect.Invoke();

                        obj1.GetComponent<MemoryGameCube>().Locked();
                        Locked();
                        correct++;
                        once = false;

                        Debug.Log(correct);

                        obj1 = null;
                        obj2 = null;
                        activator = 0;
                    }
                }
            }
            else if (activator > 0 && locked != "locked")
            {
                gameObject.GetComponent<Animator>().Play("MemoryGameCubeBack");
                gameObject.GetComponent<BoxCollider>().enabled = true;
                tracker = false;
                activator--;
                Debug.Log(tracker);
            }
        }
        else
        {
            Debug.Log("Zakljucan");
        }
    }

    public void Locked()
    {
        if(locked == string.Empty || locked == null)
        { 
        locked = "locked";
        }
    }

    public void Unlock()
    {
        locked = string.Empty;
    }

    public void Mistake()
    {
        // resetAllOnMistake is read from the cube whose Update saw the mistake, not from the
        // picked cubes.
        if(!resetAllOnMistake)
        { 
        StartCoroutine(Delay(obj1, obj2));
        }
        else
        {
            StartCoroutine(DelayAll());
        }
    }

    /// <summary>
    /// Takes the picks as parameters because Update nulls the statics right after starting this
    /// coroutine. The mistake event fires first, the cubes flip back after 1 s, and colliders and
    /// tracker are restored after 2 s.
    /// </summary>
    IEnumerator Delay(GameObject obj1, GameObject obj2)
    {
        obj1.GetComponent<MemoryGameCube>().onMistake.Invoke();
        obj2.GetComponent<MemoryGameCube>().onMistake.Invoke();

        yield return new WaitForSeconds(1f);

        obj1.GetComponent<Animator>().Play("MemoryGameCubeBack");
        obj2.GetComponent<Animator>().Play("MemoryGameCubeBack");

        yield return new WaitForSeconds(1f);

        obj1.GetComponent<BoxCollider>().enabled = true;
        obj2.GetComponent<BoxCollider>().enabled = true;

        obj1.GetComponent<MemoryGameCube>().TrackerController();
        obj2.GetComponent<MemoryGameCube>().TrackerController();
    }

    IEnumerator DelayOne(GameObject obj1)
    {
        obj1.GetComponent<MemoryGameCube>().onMistake.Invoke();

        yield return new WaitForSeconds(1f);

        obj1.GetComponent<Animator>().Play("MemoryGameCubeBack");
        yield return new WaitForSeconds(1f);

        obj1.GetComponent<BoxCollider>().enabled = true;

        obj1.GetComponent<MemoryGameCube>().TrackerController();
    }

    /// <summary>
    /// Unlocks and flips back every cube opened since the last reset, restores clicks a second
    /// later, and zeroes the matched-pair count so the round starts over.
    /// </summary>
    IEnumerator DelayAll()
    {
        Debug.Log(openedObject.Count);
        correct = 0;

        yield return new WaitForSeconds(1f);

        correct = 0;
        foreach (GameObject obj in openedObject)
        {
            obj.GetComponent<MemoryGameCube>().Unlock();
            obj.GetComponent<Animator>().Play("MemoryGameCubeBack");
        }

        yield return new WaitForSeconds(1f);

        foreach (GameObject obj in openedObject)
        {
            obj.GetComponent<BoxCollider>().enabled = true;
            obj.GetComponent<MemoryGameCube>().TrackerController();
        }

        openedObject = new List<GameObject>();
    }

    /// <summary>
    /// Relies on a fixed hierarchy: the ZoomAnimation and Animator sit two levels up and the Level
    /// four levels up.
    /// </summary>
    IEnumerator DelayFinish()
    {
        transform.parent.parent.GetComponent<ZoomAnimation>().GetNewSpritesForFadeOut();

        if (onFinishDisableCollider != null)
        {
            onFinishDisableCollider.GetComponent<Collider>().enabled = false;
        }

        yield return new WaitForSeconds(2.3f);

        transform.parent.parent.parent.parent.GetComponent<Level>().FinishLevel();
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        transform.parent.parent.GetComponent<Animator>().SetBool("Front", false);

        yield return new WaitForSeconds(1f);

        transform.parent.gameObject.SetActive(false);

        //this is for restarting the memory game
        name1 = string.Empty;
        name2 = string.Empty;
        correct = 0;
        activator = 0;
        obj1 = null;
        obj2 = null;
    }

    public void TrackerController()
    {
        tracker = false;
    }

    /// <summary>
    /// Acts only when exactly one cube is picked: it flips that cube back at once and clears the
    /// pick, so a half-finished pair can be cancelled.
    /// </summary>
    public void DeselectFirst()
    {
        Debug.Log("********** DeselectFirst");

        if (obj1 != null && obj2 == null)
        {
            Debug.Log("*********** uso u petlju");
            obj1.GetComponent<MemoryGameCube>().onMistake.Invoke();
            obj1.GetComponent<Animator>().Play("MemoryGameCubeBack");
            obj1.GetComponent<BoxCollider>().enabled = true;
            obj1.GetComponent<MemoryGameCube>().TrackerController();
            obj1 = null;
            activator = 0;
        }
    }
}
