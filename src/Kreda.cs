/*
 * Drag-and-drop crossing on a board of collider targets: an instance is pressed, follows the
 * pointer with a shrunken tip collider, and on release either crosses the overlapped target or
 * resets the board. The overlapped object comes from the OnTriggerEnterEvent component's otherObj.
 * The static clickedObj, selected and hintPlaying are shared by every instance, so one instance's
 * methods often act on another's fields through clickedObj. Cross does to its own object what
 * Release does to the overlapped one, then calls Check on clickedObj's instance. Check finishes
 * the level once every target with children has its collider disabled. Resets disable input,
 * replay CrossReset and restore colliders in ResetCol after 1.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Kreda : MonoBehaviour {

    /// <summary>
    /// Object currently being dragged, or the one a reset acts on; static, so Cross, ResetBoard and
    /// ResetCol on any instance reach the same object.
    /// </summary>
    public static GameObject clickedObj = null;
    public static GameObject selected = null;

    /// <summary>
    /// Target colliders; where a target has children, child 0 is expected to carry a SpriteMask,
    /// since several loops call GetComponent&lt;SpriteMask&gt;() on it without a null check.
    /// </summary>
    public BoxCollider[] colliders;
    /// <summary>
    /// Rest transform the object snaps back to after every release.
    /// </summary>
    public Transform oldPlace;
    public UnityEvent onCross;
    public UnityEvent onReset;
    /// <summary>
    /// Kept between Check calls, so if no collider has children it keeps its last value (false at
    /// start).
    /// </summary>
    bool finish = false;
    public BoxCollider tabla;
    public BoxCollider background;

    public Level lvl;
    public Animator anim;

    /// <summary>
    /// While true, Check never finishes the level; set and cleared by HintTrue, HintFalse and
    /// CheckIfLast.
    /// </summary>
    public static bool hintPlaying = false;

    /// <summary>
    /// Cleared on press and set 0.1 seconds later, so OnDrag ignores motion in that window.
    /// </summary>
    bool allowed;

    /// <summary>
    /// Static fields keep their values across scene loads, so they are cleared here for each new
    /// instance.
    /// </summary>
    private void Start()
    {
        clickedObj = null;
        selected = null;
        hintPlaying = false;
    }

    /// <summary>
    /// Index is a persistent listener set in the Inspector; RuntimeOnly makes it fire in play mode,
    /// and Off silences it without removing it.
    /// </summary>
    public void ActivateListenerOnCross(int index)
    {
        onCross.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }

    public void DeactivateListenerOnCross(int index)
    {
        onCross.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    /// <summary>
    /// The 0.1 second delay means a tap that ends quickly never moves the object.
    /// </summary>
    public void OnPress()
    {
        allowed = false;
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
        // Invoke looks the method up by name, so renaming AllowDrag breaks this silently.
        Invoke("AllowDrag", 0.1f);
    }

    public void OnDrag()
    {
        if (allowed)
        {
            GetComponent<Animator>().SetBool("play", false);
            // ScreenToWorldPoint takes z as distance from the camera, and the object's own z is
            // used for it.
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z);
            Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);
            // Offsets the object by (-0.45, +0.45) world units from the pointer, so with the 140
            // degree tilt the point the shrunk collider is offset to sits near the pointer.
            objPos = new Vector3(objPos.x + -0.45f, objPos.y + 0.45f, objPos.z);
            transform.position = objPos;
            Quaternion rot = Quaternion.Euler(0, 0, 140);
            transform.rotation = rot;
            // Shrinks the collider to a 0.07 cube offset from centre, so the trigger only
            // registers targets under that small point; Release restores the full size.
            GetComponent<BoxCollider>().center = new Vector3(0.43f, 0.02f, -0.3f);
            GetComponent<BoxCollider>().size = new Vector3(0.07f, 0.07f, 0.7f);
        }
    }

    /// <summary>
    /// Clears hintPlaying as soon as any target's child mask is disabled; targets without children
    /// are ignored.
    /// </summary>
    public void CheckIfLast()
    {
        foreach (BoxCollider obj in colliders)
        {
            if (obj.gameObject.transform.childCount != 0)
            {
                if (!obj.gameObject.transform.GetChild(0).GetComponent<SpriteMask>().enabled)
                {
                    hintPlaying = false;
                }
            }
        }
    }

    void AllowDrag()
    {
        allowed = true;
    }

    /// <summary>
    /// Marks this object as the one being dragged and starts the play animation.
    /// </summary>
    public void Click()
    {
        clickedObj = gameObject;
        GetComponent<Animator>().SetBool("play", true);
    }
    /// <summary>
    /// Three outcomes: overlapping a target with children crosses it, overlapping one without
    /// children resets the board, overlapping nothing just returns the object home.
    /// </summary>
    public void Release()
    {
        if (GetComponent<OnTriggerEnterEvent>().otherObj != null)
        {
            if (GetComponent<OnTriggerEnterEvent>().otherObj.transform.childCount > 0)
            {
                onCross.Invoke();
                Debug.Log("OVDE IDE ZVUK ZA PRECRTAVANJE");
                // Crossing branch: the overlapped target is treated as a correct hit.
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.CHALK_ON_BOARD);
                if (clickedObj != null)
                    clickedObj.GetComponent<SpriteRenderer>().enabled = true;
                if (selected != null)
                    selected.GetComponent<SpriteRenderer>().enabled = true;
                // The dragged object's own child mask is enabled as well.
                if (transform.childCount != 0)
                {
                    if (transform.GetChild(0).GetComponent<SpriteMask>() != null)
                        transform.GetChild(0).GetComponent<SpriteMask>().enabled = true;
                }
                // The target plays Cross, stays visible and loses its collider, which is what
                // Check later counts as crossed.
                GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<Animator>().Play("Cross");
                GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<SpriteRenderer>().enabled = true;
                GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;
                // Cleared so a later Release without a new overlap takes the no-target branch.
                GetComponent<OnTriggerEnterEvent>().otherObj = null;
                transform.position = oldPlace.transform.position;
                Quaternion rot = new Quaternion(0, 0, 0, 0);
                transform.rotation = rot;

                // clickedObj is set back to this object so its play animation restarts for the
                // next drag.
                clickedObj = gameObject;
                GetComponent<Animator>().SetBool("play", true);

                // Runs after the target's collider is disabled so this cross is included in the
                // count.
                Check();

            }
            else if(GetComponent<OnTriggerEnterEvent>().otherObj.transform.childCount == 0)
            {
                transform.position = oldPlace.transform.position;
                Quaternion rot = new Quaternion(0, 0, 0, 0);
                transform.rotation = rot;
                // ResetBoardOnRelease clears clickedObj, so ResetCol restores this instance's
                // colliders.
                ResetBoardOnRelease();
                
            }
        }else
        {
            transform.position = oldPlace.transform.position;
            Quaternion rot = new Quaternion(0, 0, 0, 0);
            transform.rotation = rot;
            // Nothing was hit, so no object is left marked as dragged.
            clickedObj = null;
        }
        // Restores the full-size collider used for pressing, after the small drag collider set in
        // OnDrag.
        GetComponent<BoxCollider>().center = new Vector3(-0.1f, 0, -0.3f);
        GetComponent<BoxCollider>().size = new Vector3(3.78f, 1.65f, 0.7f);
        transform.position = oldPlace.transform.position;
    }

    /// <summary>
    /// Does nothing unless a drag is in progress; crosses this object if it has children, otherwise
    /// resets the board through clickedObj.
    /// </summary>
    public void Cross()
    {
        if (clickedObj != null)
        {
            if(gameObject.transform.childCount > 0)
            {
                Debug.Log("OVDE IDE ZVUK ZA PRECRTAVANJE");
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.CHALK_ON_BOARD);
                onCross.Invoke();
                GetComponent<SpriteRenderer>().enabled = true;
                if (clickedObj != null)
                    clickedObj.GetComponent<SpriteRenderer>().enabled = true;
                if (selected != null)
                    selected.GetComponent<SpriteRenderer>().enabled = true;
                if (transform.childCount != 0)
                {
                    if (transform.GetChild(0).GetComponent<SpriteMask>() != null)
                        transform.GetChild(0).GetComponent<SpriteMask>().enabled = true;
                }
                GetComponent<Animator>().Play("Cross");
                GetComponent<BoxCollider>().enabled = false;
                // The dragged object's overlap is cleared and its Check runs, since its colliders
                // list holds the targets.
                clickedObj.GetComponent<OnTriggerEnterEvent>().otherObj = null;
                clickedObj.GetComponent<Kreda>().Check();
            }else
            {
                // ResetBoard reads clickedObj, which the outer test has just shown is set.
                ResetBoard();
            }
        }
    }

    /// <summary>
    /// Cancels a drag without moving the object: overlap, animation and clickedObj are all cleared.
    /// </summary>
    public void Clear()
    {
        GetComponent<OnTriggerEnterEvent>().otherObj = null;
        GetComponent<Animator>().SetBool("play", false);
        clickedObj = null;

    }

    /// <summary>
    /// Disables all input, then TurnOn restores it after 1 second.
    /// </summary>
    public void TurnColOn()
    {
        GetComponent<BoxCollider>().enabled = false;

        foreach (BoxCollider obj in colliders)
        {
            obj.enabled = false;
        }

        tabla.enabled = false;
        background.enabled = false;
        Invoke("TurnOn", 1f);
    }

    /// <summary>
    /// tabla is not re-enabled here; colliders are first all enabled, then those whose child mask
    /// is disabled are turned off again.
    /// </summary>
    void TurnOn()
    {   
        background.enabled = true;
        foreach (BoxCollider obj in colliders)
        {
            obj.enabled = true;
        }
        GetComponent<BoxCollider>().enabled = true;

        foreach (BoxCollider obj in colliders)
        {
            if(obj.gameObject.transform.childCount > 0)
            {
                if (!obj.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteMask>().enabled)
                {
                    obj.enabled = false;
                }
            }else
            {
                obj.enabled = true;
            }
        }
    }

    /// <summary>
    /// After 1 second only tabla and background come back; this object's collider and the targets
    /// stay disabled until something else enables them.
    /// </summary>
    public void TurnColOff()
    {
        GetComponent<BoxCollider>().enabled = false;
        tabla.enabled = false;
        background.enabled = false;

        GetComponent<Animator>().SetBool("play", false);

        foreach (BoxCollider obj in colliders)
        {
            obj.enabled = false;
        }
        Invoke("EnableBoardAndBackground", 1f);
    }

    void EnableBoardAndBackground()
    {
        tabla.enabled = true;
        background.enabled = true;
    }

    /// <summary>
    /// Scans targets with children: finish becomes true for each disabled one and the loop stops at
    /// the first enabled one with finish false. With three such targets, two disabled and one
    /// enabled, finish ends false.
    /// </summary>
    void Check()
    {
        if(!hintPlaying)
        {
            foreach (var col in colliders)
            {
                if (col.transform.childCount > 0)
                {
                    if (col.enabled == false)
                        finish = true;
                    else
                    {
                        finish = false;
                        break;
                    }
                }
                else continue;
            }

            if (finish)
            {
                // Disabled at once so no further drag can start during FinishDelay.
                GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(FinishDelay());
            }
        }
    }
    
    public void CheckIfHintIsFinished()
    {

    }

    public void HintTrue()
    {
        hintPlaying = true;
    }

    public void HintFalse()
    {
        hintPlaying = false;
    }

    /// <summary>
    /// Reset driven by this instance's own colliders: each target is disabled, its child mask
    /// enabled, its renderer hidden if the mask was already on, and CrossReset played.
    /// </summary>
    void ResetBoardOnRelease()
    {
        background.enabled = false;
        GetComponent<BoxCollider>().enabled = false;

        onReset.Invoke();
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
        Debug.Log("Table Reset Released");
        GetComponent<Animator>().SetBool("play", false);

        foreach (BoxCollider c in colliders)
        {
            c.enabled = false;
            if(c.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                // The mask state is read before the next step turns every mask on, so only
                // renderers whose masks were already on are hidden.
                if (c.gameObject.transform.GetChild(0).GetComponent<SpriteMask>().enabled)
                    c.gameObject.GetComponent<SpriteRenderer>().enabled = false;

            }
            if(c.gameObject.transform.childCount > 0)
            {
                c.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteMask>().enabled = true;
            }
            if(c.gameObject.GetComponent<Animator>() != null)
            {
                c.gameObject.GetComponent<Animator>().Play("CrossReset");
            }
        }
        // Cleared before ResetCol starts, so ResetCol's else branch re-enables this instance's
        // colliders and renderers.
        clickedObj = null;
        StartCoroutine(ResetCol());
    }

    /// <summary>
    /// The 0.02 second delay lets other changes to the masks land before colliders are matched to
    /// them.
    /// </summary>
    public void Refresh()
    {
        Invoke("SyncCollidersWithMasks", 0.02f);
    }

    /// <summary>
    /// A target with children gets its collider enabled exactly when its child mask is enabled;
    /// targets without children are always enabled.
    /// </summary>
    void SyncCollidersWithMasks()
    {
        foreach (var col in colliders)
        {
            if (col.gameObject.transform.childCount > 0)
            {
                if (col.gameObject.transform.GetChild(0).GetComponent<SpriteMask>().enabled == false)
                {
                    col.enabled = false;
                }
                else col.enabled = true;
            }
            else
                col.enabled = true;
        }
    }

    /// <summary>
    /// Same reset as ResetBoardOnRelease but applied to clickedObj's instance, also disabling its
    /// background, its own collider and its grandparent's collider.
    /// </summary>
    public void ResetBoard()
    {
        if (clickedObj != null)
        {
            clickedObj.transform.parent.parent.GetComponent<BoxCollider>().enabled = false;
            clickedObj.GetComponent<Kreda>().background.enabled = false;
            clickedObj.GetComponent<BoxCollider>().enabled = false;
            
        }

        Debug.Log("Table reset");
        onReset.Invoke();
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
        clickedObj.GetComponent<Animator>().SetBool("play", false);
        foreach (BoxCollider c in clickedObj.GetComponent<Kreda>().colliders)
        {
            c.enabled = false;
            if (c.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                if (c.gameObject.transform.GetChild(0).GetComponent<SpriteMask>().enabled)
                    c.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
            if (c.gameObject.transform.childCount > 0)
            {
                c.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteMask>().enabled = true;
            }
            if (c.gameObject.GetComponent<Animator>() != null)
            {
                c.gameObject.GetComponent<Animator>().Play("CrossReset");
            }
        }
        // clickedObj is left set here, so ResetCol restores clickedObj's colliders and grandparent
        // collider.
        StartCoroutine(ResetCol());
    }

    /// <summary>
    /// Targets whose child mask is disabled are crossed for good: listener 0 of their onCross is
    /// switched on and fired, and their Kreda component is destroyed at the end of the frame.
    /// </summary>
    public void HintRestart(BoxCollider kreda)
    {
        foreach (BoxCollider obj in colliders)
        {
            if (obj.gameObject.transform.childCount != 0)
            {
                if (!obj.gameObject.transform.GetChild(0).GetComponent<SpriteMask>().enabled)
                {
                    Debug.Log("Crossed");
                    obj.gameObject.GetComponent<Kreda>().onCross.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
                    obj.gameObject.GetComponent<Kreda>().onCross.Invoke();
                    Destroy(obj.gameObject.GetComponent<Kreda>());
                }
            } 
        }

        // The rest repeats the board reset without animations or ResetCol, so collider re-enabling
        // is left to the last two lines.
        if (clickedObj != null)
        {
            clickedObj.transform.parent.parent.GetComponent<BoxCollider>().enabled = false;
            clickedObj.GetComponent<Kreda>().background.enabled = false;
            clickedObj.GetComponent<BoxCollider>().enabled = false;
            clickedObj.GetComponent<Animator>().SetBool("play", false);
        }


        Debug.Log("Table reset");
        if (clickedObj != null)
        {
            foreach (BoxCollider c in clickedObj.GetComponent<Kreda>().colliders)
            {
                c.enabled = false;
                if (c.gameObject.GetComponent<SpriteRenderer>() != null)
                {
                    if (c.gameObject.transform.GetChild(0).GetComponent<SpriteMask>().enabled)
                        c.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                if (c.gameObject.transform.childCount > 0)
                {
                    c.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteMask>().enabled = true;
                }
                if (c.gameObject.GetComponent<Animator>() != null)
                {

                }
            }
        }
        else
        {
            // No drag in progress, so this instance's own targets are reset instead.
            foreach (var obj in colliders)
            {
                obj.enabled = false;
                if (obj.gameObject.GetComponent<SpriteRenderer>() != null)
                {
                    if (obj.gameObject.transform.GetChild(0).GetComponent<SpriteMask>().enabled)
                        obj.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                if (obj.gameObject.transform.childCount > 0)
                {
                    obj.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteMask>().enabled = true;
                }
                if (obj.gameObject.GetComponent<Animator>() != null)
                {
                }
            }
        }
        // Only the passed collider and the first target come back on; colliders must have at least
        // one element.
        kreda.enabled = true;
        colliders[0].enabled = true;
    }

    /// <summary>
    /// Waits 1.2 seconds, roughly for CrossReset, then re-enables either clickedObj's targets or
    /// this instance's targets and renderers, depending on whether clickedObj is still set.
    /// </summary>
    IEnumerator ResetCol()
    {
        yield return new WaitForSeconds(1.2f);
        if (clickedObj != null)
        {
            foreach (BoxCollider c in clickedObj.GetComponent<Kreda>().colliders)
            {
                c.enabled = true;
            }
            clickedObj.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
                foreach (BoxCollider obj in colliders)
                {
                    obj.enabled = true;
                    if (obj.gameObject.GetComponent<SpriteRenderer>() != null)
                    {
                        obj.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                GetComponent<BoxCollider>().enabled = true;
        }
        if (background != null)
        {
            background.enabled = true;
        }
        // Undoes the background and grandparent collider disabling done by ResetBoard.
        if (clickedObj != null)
        {
            clickedObj.GetComponent<Kreda>().background.enabled = true;
            clickedObj.transform.parent.parent.GetComponent<BoxCollider>().enabled = true;
        }
        // Ends the reset with no object marked as dragged.
        clickedObj = null;

    }

    /// <summary>
    /// Locks all input, then after 1 + 1.3 = 2.3 seconds calls FinishLevel, lowers Front on anim
    /// and plays the achievement sound.
    /// </summary>
    IEnumerator FinishDelay()
    {
        foreach (BoxCollider obj in colliders)
        {
            obj.enabled = false;
        }
        GetComponent<Animator>().SetBool("play", false);
        clickedObj = null;
        background.enabled = false;
        tabla.enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(1f);
        GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(1.3f);
        lvl.FinishLevel();
        anim.SetBool("Front", false);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
    }
}
