/*
 * Runs one cube of a pair-matching memory board, and keeps the board's progress in static fields
 * that every cube instance reads and writes. A click goes to MemoryGame, which records the first
 * and second picked cubes. A pair whose names match is locked and counted; a mismatch leaves the
 * pick count at two. Each cube's Update checks that count, so the first cube to see it starts the
 * mistake handling and clears the picks, and after eight matches Update starts the finish
 * sequence. Coroutines flip cubes back, switch colliders off so no clicks arrive mid-animation,
 * and reset the shared state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MemoryGameCubeIstorija : MonoBehaviour
{
    public GameObject pic;
    public bool resetAllOnMistake;
    /// <summary>
    /// First pick of the current pair, shared by all cubes; while it is null, the next accepted
    /// click becomes the first pick.
    /// </summary>
    public static GameObject obj1 = null;
    private static GameObject obj2;
    public BoxCollider[] bc;
    public BoxCollider tabla;
    public BoxCollider tablica;
    public BoxCollider background;
    public BlocksIstorija bl;
    /// <summary>
    /// Counts face-up, unresolved picks across all cubes: 1 after a first pick, 2 after a
    /// mismatched second pick, and 0 again after a match.
    /// </summary>
    private static int activator;
    private static string name1;
    private static string name2;
    /// <summary>
    /// Matched pairs so far; reaching 8 starts the finish sequence in Update.
    /// </summary>
    private static int correct;
    /// <summary>
    /// Per-cube flag set while this cube is face up; MemoryGame ignores clicks on it until
    /// TrackerController clears it.
    /// </summary>
    private bool tracker;
    /// <summary>
    /// False until the first click after a reset, which calls bl.ShowAndHide instead of flipping a
    /// cube.
    /// </summary>
    private static bool rotated;
    public string locked;
    /// <summary>
    /// Cubes are added two at a time on each second pick, matched or not; DelayAll and HintRestart
    /// unlock and flip back every cube in it.
    /// </summary>
    private static List<GameObject> openedObject;
    private bool once;
    private bool once2;
    // Start is called before the first frame update

    private void Start()
    {
        // Every cube runs Start, so the shared statics are reset once per cube, and the result is
        // the same in any order.
        rotated = false;
        correct = 0;
        activator = 0;
        obj1 = null;
        obj2 = null;
        openedObject = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // mistake
        if (activator == 2)
        {
            // Runs on whichever cube's Update sees the count first. Mistake starts its coroutine
            // with the current obj1 and obj2 before they are cleared here, so the coroutine keeps
            // its own references. Subtracting 2 takes the count to 0, so the other cubes skip this
            // branch.
            Mistake();
            obj1 = null;
            obj2 = null;
            activator = activator - 2;
        }
        //finish game
        // Pushing correct past 8 lets only the first cube's Update start the finish.
        if (correct == 8)
        {
            correct++;
            StartCoroutine(DelayFinish());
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
        if (locked != "locked" && tracker == false)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
            // Clicks are accepted while at most three picks are counted; above that only the log
            // in the else branch runs.
            if (activator <= 3)
            {
                // resetting 
                if(rotated == false)
                {
                    Debug.Log("ERROR");
                    // The first accepted click after a reset only calls bl.ShowAndHide and marks
                    // the board as rotated; no cube flips on that click.
                    bl.ShowAndHide();
                    rotated = true;
                }
                //matching 
                else if (obj1 == null || obj2 == null)
                {
                    gameObject.GetComponent<Animator>().Play("MemoryGameCube");
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                    // Picking flips this cube, blocks further clicks on it through its collider
                    // and tracker, and raises the shared count.
                    activator++;
                    tracker = true;
                    Debug.Log(tracker);

                    if (obj1 == null)
                    {
                        obj1 = gameObject;
                        gameObject.GetComponent<Animator>().Play("MemoryGameCube");
                        gameObject.GetComponent<BoxCollider>().enabled = false;
                        name1 = gameObject.name;

                    }
                    else if(obj1 != null)
                    {
                        openedObject.Add(obj1);
                        openedObject.Add(gameObject);
                        obj2 = gameObject;
                        name2 = gameObject.name ;
                        // Pairs are matched by GameObject name, so both cubes of a pair need
                        // identical names. A match locks both cubes and clears the picks; a
                        // mismatch leaves obj1, obj2 and a count of 2 for Update to handle.
                        if (name1.Equals(name2))
                        {
                            obj1.GetComponent<MemoryGameCubeIstorija>().Locked();
                            Locked();
                            correct++;
                            Debug.Log(correct);
                            obj1 = null;
                            obj2 = null;
                            activator = 0;
                        }
                    }
                    
                }
                // bekcanje nazad u false za 3 i 4 clanove
                else if(activator > 0 && locked != "locked")
                {
                    // Reached when both picks are already set: this cube is flipped back and the
                    // count lowered instead of picking it.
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

    }
    public void Locked()
    {
        // Only sets the value when it is empty or null, so any other value already in locked is
        // kept.
        if(locked == string.Empty || locked==null)
            locked = "locked";
    }
    public void Unlock()
    {
        locked = string.Empty;
    }
    public void Mistake()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);

        if (resetAllOnMistake == false)
        {
            
            // Disables every board collider before the delay so no new picks arrive while the
            // wrong pair is still shown.
            foreach (BoxCollider b in bc)
            {
                b.enabled = false;
            }
            StartCoroutine(Delay(obj1, obj2));
        }
        else
        {
            StartCoroutine(DelayAll());
        }
    }
    IEnumerator Delay(GameObject obj1, GameObject obj2)
    {
        Debug.Log("DELAYONLY");
        // Clearing rotated makes the next click run bl.ShowAndHide again. The pair stays face up
        // for 1.5 s and flips back, and clicks return 1 s later, 2.5 s in all.
        rotated = false;
        background.enabled = false;
        yield return new WaitForSeconds(1.5f);
        obj1.GetComponent<Animator>().Play("MemoryGameCubeBack");
        obj2.GetComponent<Animator>().Play("MemoryGameCubeBack");
        
        foreach (BoxCollider b in bc)
        {
            b.enabled = false;
        }
        yield return new WaitForSeconds(1.0f);
        obj1.GetComponent<BoxCollider>().enabled = true;
        obj2.GetComponent<BoxCollider>().enabled = true;
        // Clearing tracker lets MemoryGame accept these cubes again.
        obj1.GetComponent<MemoryGameCubeIstorija>().TrackerController();
        obj2.GetComponent<MemoryGameCubeIstorija>().TrackerController();
        foreach (BoxCollider b in bc)
        {
            b.enabled = true;
        }

        background.enabled = true;

    }
    IEnumerator DelayAll()
    {
        rotated = false;
        Debug.Log("DELAYALL");
        
        background.enabled = false;
        Debug.Log(openedObject.Count);
        // Resetting correct here, together with the unlocks below, undoes all matches so the board
        // starts over.
        correct = 0;
        
        foreach (BoxCollider b in bc)
        {
            b.enabled = false;
        }
        yield return new WaitForSeconds(1.5f);
        
        foreach (GameObject o in openedObject)
        {
            o.GetComponent<MemoryGameCubeIstorija>().Unlock();
            o.GetComponent<Animator>().Play("MemoryGameCubeBack");
        }

        yield return new WaitForSeconds(1.0f);

        foreach (GameObject o in openedObject)
        {
            o.GetComponent<BoxCollider>().enabled = true;
            o.GetComponent<MemoryGameCubeIstorija>().TrackerController();
        }

        // A new list drops the flipped cubes, so the next round tracks only its own picks.
        openedObject = new List<GameObject>();

        foreach (BoxCollider b in bc)
        {
            b.enabled = true;
        }

        background.enabled = true;

    }
    IEnumerator DelayFinish()
    {
        Destroy(tabla);
        background.enabled = false;
        // After 1.5 s the grandparent Animator's Front goes false. After 0.52 s more, the first
        // child of each board collider is hidden. After 0.4 s more, FinishLevel runs on the Level
        // four parents up. After a final 0.1 s, the parent is deactivated and the shared state
        // cleared.
        yield return new WaitForSeconds(1.5f);
        // once and once2 belong to this cube and only guard against repeat runs on this cube.
        if(once == false)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
            once = true;
        }
            transform.parent.parent.GetComponent<Animator>().SetBool("Front", false);

        yield return new WaitForSeconds(0.52f);
        foreach (BoxCollider b in bc)
        {
            b.transform.GetChild(0).gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.4f);
        if (once2 == false)
        {
            transform.parent.parent.parent.parent.GetComponent<Level>().FinishLevel();
            once2 = true;
        }
        yield return new WaitForSeconds(0.1f);
        transform.parent.gameObject.SetActive(false);
        name1 = string.Empty;
        name2 = string.Empty;
        correct = 0;
        activator = 0;
        obj1 = null;
        obj2 = null;

    }
    //restartovanja nakon hinta 
    public void RestartIfHint(BoxCollider cube)
    {
        // Flips back and unlocks obj1 and every opened cube, then clears all trackers and shared
        // counts. After 1 s only the given collider is re-enabled; the other board colliders stay
        // disabled here.
        StartCoroutine(HintRestart(cube));
    }
    IEnumerator HintRestart(BoxCollider cube)
    {
        Debug.Log("HINT RESTART");
        rotated = false;
        activator = 0;
        background.enabled = false;
        Debug.Log(openedObject.Count);
        correct = 0;

        foreach (BoxCollider b in bc)
        {
            b.enabled = false;
        }

        if (obj1 != null)
        {
            // obj1 is handled on its own because a lone first pick is not yet in openedObject.
            obj1.GetComponent<MemoryGameCubeIstorija>().Unlock();
            obj1.GetComponent<Animator>().Play("MemoryGameCubeBack");
        }

        foreach (GameObject o in openedObject)
        {
            
            o.GetComponent<MemoryGameCubeIstorija>().Unlock();
            o.GetComponent<Animator>().Play("MemoryGameCubeBack");
        }

        yield return new WaitForSeconds(1.0f);

        foreach (BoxCollider c in bc)
        {
            c.gameObject.GetComponent<MemoryGameCubeIstorija>().TrackerController();
        }
        if (obj1 != null)
        {
            obj1.GetComponent<MemoryGameCubeIstorija>().TrackerController();
            obj1 = null;
        }

        openedObject = new List<GameObject>();

        cube.enabled = true;

        Debug.Log("HintRestarted");
    }

    public void TrackerController()
    {
        tracker = false;
    }
    public void TurnOnTable()
    {
        tablica.enabled = false;
        // Invoke finds Tabla by its name string, so renaming that method stops the collider from
        // coming back after 1 s.
        Invoke("Tabla", 1.0f);
    }
    void Tabla()
    {
        tablica.enabled = true;
    }
}
