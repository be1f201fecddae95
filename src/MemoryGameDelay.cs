/*
 * Runs a tile-pairing game: tapping an unlocked tile shows its sprite, and static fields shared by
 * every tile hold the first selection, the tap count, the matched tiles and their total. A second
 * tile matches when one of its match1 to match3 strings equals the first tile's name; both tiles
 * then lock and are recorded in done. Tapping the first tile again deselects it. Any other second
 * tap counts as a mistake: input is blocked, and after one second every matched tile is unlocked
 * and hidden. With 16 matched tiles (eight pairs), the level finishes after 1.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class MemoryGameDelay : MonoBehaviour//memori gejm lvl 10 i lvl 9 i 24
{
    /// <summary>
    /// First and second selected tiles, shared by all instances.
    /// </summary>
    static GameObject obj1 = null;
    static GameObject obj2 = null;

    public int stepID;

    public string match1;
    public string match2;
    public string match3;

    /// <summary>
    /// activator counts taps in the current attempt; correct counts matched tiles, two per pair.
    /// </summary>
    static int activator = 0;
    static int correct = 0;
    private string locked;

    public UnityEvent onSelect;
    public UnityEvent onMistake;

    /// <summary>
    /// Keeps the matched tiles so a mistake can reset them; it has 17 slots for up to 16 entries.
    /// </summary>
    static GameObject[] done;
    // Use this for initialization
    void Start()
    {
        // Every tile's Start clears the shared state and allocates a fresh done array.
        activator = 0;
        obj1 = null;
        obj2 = null;
        done = new GameObject[17];
        correct = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MemoryGame()//provera da li cifre matchuju i OTKAZIVANJE MISSCLICA
    {
        if (locked != "locked")
        {
            GetComponent<SpriteRenderer>().enabled = true;
            activator++;

            if (obj1 == null)
            {

                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
                Debug.Log("<><><><><><><>SELEKTOVAN");
                obj1 = gameObject;
                onSelect.Invoke();

            }
            else
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
                obj2 = gameObject;
                Debug.Log(obj1 + " " + obj2);
                // Tapping the same tile twice deselects it, and Deselect sets activator to 0, so
                // the mistake check below does not fire.
                if (obj1 == obj2)
                {
                    Deselect(obj1);
                    obj1 = null;
                    obj2 = null;
                    Debug.Log(activator + " activator");
                }
                else
                if (match1.Equals(obj1.name) || match2.Equals(obj1.name) || match3.Equals(obj1.name))
                {
                    Debug.Log("<><><><><><><>SELEKTOVAN");
                    obj1.GetComponent<MemoryGameDelay>().Locked();
                    Locked();
                    // Each pair takes two slots, so after the eighth pair correct is 16 and the
                    // last index written is 15.
                    done[correct] = obj1;
                    correct = correct + 1;
                    done[correct] = obj2;
                    correct = correct + 1;
                    // Resetting activator here keeps the check below from treating a correct pair
                    // as a mistake.
                    activator = 0;
                    obj1 = null;
                    obj2 = null;
                    onSelect.Invoke();
                    Debug.Log(correct);
                }
            }


            // Reached with activator 2 only when the second tile neither repeats nor matches the
            // first; the pair references are passed to the coroutine before the fields are
            // cleared.
            if (activator >= 2)
            {

                StartCoroutine(MistakeDelay(obj1, obj2, 1f));// dopustanje greske
                obj1 = null;
                obj2 = null;
                activator = 0;
            }
        }
        else
        {
            Debug.Log("Zakljucan");
        }
        // Checked after every tap; 16 matched tiles means all eight pairs are found.
        if (correct == 16)
        {
            StartCoroutine(FinishLevelDelay());
        }

    }

    IEnumerator FinishLevelDelay()//zavrsetak LvL U
    {
        // The 1.3 second wait comes before the achievement sound, the level finish on the fourth
        // ancestor and clearing the Front flag on the grandparent's Animator.
        yield return new WaitForSeconds(1.3f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        transform.parent.parent.parent.parent.GetComponent<Level>().FinishLevel();
        transform.parent.parent.GetComponent<Animator>().SetBool("Front", false);
    }

    public void Locked()//locked==true
    {
        // Sets the marker only when it is null or empty; Unlock sets it back to empty.
        if (locked == null || locked.Equals(string.Empty))
        {
            locked = "locked";
        }
    }
    public void Unlock()//locked == false
    {
        locked = string.Empty;
    }

    public void TurnToBack()//gasi se blok cifre
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }

    /// <summary>
    /// The parameter hides the static obj1; this method hides and unlocks that tile and re-enables
    /// colliders and touch.
    /// </summary>
    private void Deselect(GameObject obj1)//disable prvog selektovanog objekta
    {
        Debug.Log("<><><><><><><>DESELEKTOVAN");
        activator = 0;
        Debug.Log("odabran isti");
        obj1.GetComponent<SpriteRenderer>().enabled = false;
        obj1.GetComponent<MemoryGameDelay>().Unlock();
        obj1.GetComponent<MemoryGameDelay>().TurnToBack();
        EnableAllColliders();
    }

    IEnumerator MistakeDelay(GameObject obj1, GameObject obj2, float deley)//greska u igrici 
    {

        // Input stays blocked for the whole delay so no tap can change the shared state before the
        // reset. correct is zeroed at once, so all progress is lost, not only the failed pair.
        DisableAllColliders();
        onMistake.Invoke();
        Debug.Log("OVDE IDE ZVUK KAD SE POGRESE DVA PARA");
        correct = 0;
        yield return new WaitForSeconds(deley);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PLOCICE_GRESKA_RESTART);
        if (obj1 != null)
        {
            obj1.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (obj2 != null)
        {
            obj2.GetComponent<SpriteRenderer>().enabled = false;
        }
        Debug.Log(done.Length);
        // Hides and unlocks every tile matched so far and empties its slot, so all pairs must be
        // found again.
        for (int j = 0; j < done.Length; j++)
        {
            if (done[j] != null)
            {
                done[j].GetComponent<MemoryGameDelay>().Unlock();
                done[j].GetComponent<MemoryGameDelay>().TurnToBack();

                done[j] = null;
            }
        }
        EnableAllColliders();
    }

    public void DisableAllColliders()
    {
        // Both collider methods act on every BoxCollider under the grandparent, which spans all
        // tiles, and also switch touch on BackgroundController.
        Transform parent = transform.parent.parent;
        foreach (BoxCollider bc in parent.GetComponentsInChildren<BoxCollider>())
        {
            bc.enabled = false;
        }
        BackgroundController.instance.DisableTouch();
    }

    public void EnableAllColliders()
    {
        Transform parent = transform.parent.parent;
        foreach (BoxCollider bc in parent.GetComponentsInChildren<BoxCollider>())
        {
            bc.enabled = true;
        }
        BackgroundController.instance.EnableTouch();
    }

    /// <summary>
    /// Clears the shared selection state and marks only the first entry of HintWithAssets.stepsDone
    /// as done, then hides and unlocks every tile under the same parent.
    /// </summary>
    public void ResetAll()//reset blokova za cifre
    {
        done = new GameObject[17];
        obj1 = null;
        obj2 = null;
        activator = 0;
        for (int i = 0; i < HintWithAssets.instance.stepsDone.Length; i++)
        {
            HintWithAssets.instance.stepsDone[i] = i == 0 ? true : false;
        }
        correct = 0;
        if (obj1 != null)
        {
            obj1.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (obj2 != null)
        {
            obj2.GetComponent<SpriteRenderer>().enabled = false;
        }
        Debug.Log(done.Length);
        MemoryGameDelay[] mem = transform.parent.GetComponentsInChildren<MemoryGameDelay>();
        for (int j = 0; j < mem.Length; j++)
        {
            // Switches the first persistent listener of each tile's onSelect to run only at
            // runtime.
            mem[j].onSelect.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
            transform.parent.GetComponentsInChildren<MemoryGameDelay>();
            mem[j].Unlock();
            mem[j].TurnToBack();

        }
    }
}
