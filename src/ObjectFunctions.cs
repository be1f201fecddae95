/*
 * Provides public actions that toggle GameObjects, sprite renderers, colliders, animators and
 * rigidbodies, either on this object or on a passed object, either at once or after a wait. The
 * shared delay field sets the wait for every delayed variant and for each half of the blink cycle,
 * and SetDelay can change it at runtime. A coroutine reads delay each time it reaches a wait, not
 * when it is started. SpriteOrderGameObject picks the target that later SpriteOrderPlus and
 * SpriteOrderMinus calls shift. Coroutines run on this MonoBehaviour, so they stop if this object
 * is deactivated or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectFunctions : MonoBehaviour
{

    /// <summary>
    /// Seconds waited by every delayed method here except ActivationSelf and delayTurnOnUI, and by
    /// each on and each off phase of TurningOnAndOff.
    /// </summary>
    public float delay;
    /// <summary>
    /// Local position written by SetPosition.
    /// </summary>
    public Vector3 settingPosition;
    /// <summary>
    /// Local scale written by SetScale and, after the wait, by ScaleDelay.
    /// </summary>
    public Vector3 settingScale;

    /// <summary>
    /// Target of SpriteOrderPlus and SpriteOrderMinus; while it is null they shift this object's
    /// own renderers instead.
    /// </summary>
    private GameObject gameObjectForSpriteOrder;
    float oldDelay;
    /// <summary>
    /// Blink count read by TurningOnAndOff, which cannot receive it through Invoke. The loop
    /// rereads this field on each pass, so a later call also changes a cycle that is already
    /// running.
    /// </summary>
    int times;

    void Start()
    {
        oldDelay = delay;
    }

    //!!!!!!!!!!!!!!!!!pali i gasi odredjeni objekat/objekte koliko vremena i koliko puta se zada!!!!!!!!!!!!!!!
    public void TurnOnAndOff(int times)
    {
        this.times = times;
        StartCoroutine(TurningOnAndOff());
    }

    public void TurnOnAndOffDelay(int times)
    {
        // Invoke only calls a parameterless method by name, so the count travels through the times
        // field. Setting the field after Invoke still works because the invoked method runs later.
        Invoke("TurnOnAndOffDelayVoid", delay);
        this.times = times;
    }

    void TurnOnAndOffDelayVoid()
    {
        StartCoroutine(TurningOnAndOff());
    }

    /// <summary>
    /// With times 3 and delay 0.5, it waits 0.5 s and shows every SpriteRenderer under this object,
    /// then waits 0.5 s and hides them. It repeats this three times, taking 3 s and ending hidden.
    /// With times 0 or less it goes straight to the hint step.
    /// </summary>
    IEnumerator TurningOnAndOff()
    {
        for (int i = 0; i < times; i++)
        {
            yield return new WaitForSeconds(delay);
            ActivateAllSpriteComponent(gameObject);
            yield return new WaitForSeconds(delay);
            DeactivateAllSpriteComponent(gameObject);
        }

        // The hint follow-up runs only when the current hint object has this exact name; it then
        // calls SetStepDone(1).
        if (HintWithAssets.instance.gameObject.name == "71(Clone)")
        {
            HintWithAssets.instance.SetStepDone(1);
            // Walks the children of the hint object's child 1, then that object's child 1, then
            // its child 0, and enables the BoxCollider on each child that has one. Children
            // without one are skipped.
            for (int i = 0; i < HintWithAssets.instance.gameObject.transform.GetChild(1).transform.GetChild(1).transform.GetChild(0).childCount; i++)
            {
                if (HintWithAssets.instance.gameObject.transform.GetChild(1).transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).GetComponent<BoxCollider>() != null)
                    HintWithAssets.instance.gameObject.transform.GetChild(1).transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// True calls EnableAll and false calls DisableAll on every active ObjectClickEvents on this
    /// object and its children.
    /// </summary>
    public void EnableAllChildObjectEvents(bool b)
    {
        if (b)
        {
            foreach (ObjectClickEvents f in GetComponentsInChildren<ObjectClickEvents>())
            {
                f.EnableAll();
            }
        }
        else
        {
            foreach (ObjectClickEvents f in GetComponentsInChildren<ObjectClickEvents>())
            {
                f.DisableAll();
            }
        }
    }

    /// <summary>
    /// Same as EnableAllChildObjectEvents, but for ObjectClickEvents2D components.
    /// </summary>
    public void EnableAllChildObjectEvents2D(bool b)
    {
        if (b)
        {
            foreach (ObjectClickEvents2D f in GetComponentsInChildren<ObjectClickEvents2D>())
            {
                f.EnableAll();
            }
        }
        else
        {
            foreach (ObjectClickEvents2D f in GetComponentsInChildren<ObjectClickEvents2D>())
            {
                f.DisableAll();
            }
        }
    }

    /// <summary>
    /// Also affects waits not yet reached in coroutines already running.
    /// </summary>
    public void SetDelay(float secounds)
    {
        delay = secounds;
    }

    public void SetPosition(GameObject obj)
    {
        obj.transform.localPosition = settingPosition;
    }

    public void SetScale(GameObject obj)
    {
        obj.transform.localScale = settingScale;
    }

    public void SetScaleDelay(GameObject obj)
    {
        StartCoroutine(ScaleDelay(obj));
    }

    /// <summary>
    /// settingScale is read after the wait, so a change made during the wait is applied.
    /// </summary>
    IEnumerator ScaleDelay(GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        obj.transform.localScale = settingScale;
    }

    //!!!!!!!!!!!!!!!!!aktivira i deaktivira zadati objekat !!!!!!!!!!!!!!!

    public void ActivateObject(GameObject obj)
    {
        obj.gameObject.SetActive(true);
    }

    public void DeactivateObject(GameObject obj)
    {
        obj.gameObject.SetActive(false);
    }

    public void ActivateChildrenSprite(int count)
    {
        StartCoroutine(ActivateChildrenSpriteCor(count));
    }

    /// <summary>
    /// Shows the SpriteRenderers of the first count children one at a time, delay seconds apart,
    /// then hides them all at once; DrawShape.hint stays true for the whole run. Example: count 3
    /// with delay 1 shows children 0, 1 and 2 at 0, 1 and 2 s and hides them at 3 s. Each of those
    /// children needs a SpriteRenderer, and count must not exceed childCount.
    /// </summary>
    IEnumerator ActivateChildrenSpriteCor(int count)
    {
    	DrawShape.hint = true;
        for (int i = 0; i < count; i++)
        {
            transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true; 
            yield return new WaitForSeconds(delay);
        }
        for (int i = 0; i < count; i++)
        {
            transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }
        DrawShape.hint = false;
    }

    /// <summary>
    /// Takes its own wait in seconds instead of using delay.
    /// </summary>
    public void ActivateSelfAfter(float sec)
    {
        StartCoroutine(ActivationSelf(sec, true));
    }

    public void DectivateSelfAfter(float sec)
    {
        StartCoroutine(ActivationSelf(sec, false));
    }

    public void ActivateObjectDelay(GameObject obj)
    {
        StartCoroutine(Activation(obj, true));
    }

    public void DeactivateObjectDelay(GameObject obj)
    {
        StartCoroutine(Activation(obj, false));
    }

    /// <summary>
    /// The null check covers an object destroyed during the wait.
    /// </summary>
    IEnumerator Activation(GameObject obj, bool b)
    {
        yield return new WaitForSeconds(delay);
        if (obj != null)
        {
            obj.gameObject.SetActive(b);
        }
    }

    IEnumerator ActivationSelf(float sec, bool b)
    {
        yield return new WaitForSeconds(sec);
        Debug.Log("****************************** deaktivira se");
        // Deactivating this object also stops every coroutine running on this component.
        gameObject.SetActive(b);
    }

    //!!!!!!!!!!!!!!!!!unistava zadati objekat !!!!!!!!!!!!!!!    

    public void DestorySelfAfter(float f)
    {
        // Schedules removal f seconds later, independent of delay.
        Destroy(gameObject, f);
    }

    public void AnimatorEnable()
    {
        GetComponent<Animator>().enabled = true;
    }

    public void AnimatorDisable()
    {
        GetComponent<Animator>().enabled = false;
    }

    public void AnimatorDisabledAfter(GameObject obj)
    {
        StartCoroutine(DisableAnimator(obj));
    }

    /// <summary>
    /// Acts on the passed object's Animator, not this object's.
    /// </summary>
    IEnumerator DisableAnimator(GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        obj.GetComponent<Animator>().enabled = false;
    }

    public void AnimationSetBoolTrue(string name)
    {
        GetComponent<Animator>().SetBool(name, true);
    }

    public void AnimationSetBoolFalse(string name)
    {
        GetComponent<Animator>().SetBool(name, false);
    }

    public void AnimationDelayPlay(string name)
    {
        StartCoroutine(DelayPlay(name));
    }

    IEnumerator DelayPlay(string name)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Animator>().Play(name);
    }

    public void AnimationDelayTrigger(string name)
    {
        StartCoroutine(DelayTrigger(name));
    }

    IEnumerator DelayTrigger(string name)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Animator>().SetTrigger(name);
    }

    public void AnimationDelayBoolTrue(string name)
    {
        StartCoroutine(DelayBool(name, true));
    }

    public void AnimationDelayBoolFalse(string name)
    {
        StartCoroutine(DelayBool(name, false));
    }

    IEnumerator DelayBool(string name, bool b)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Animator>().SetBool(name, b);
    }

    //!!!!!!!!!!!!!!!!!!!!!Menjanje aktivnosti sprite komponenti !!!!!!!!!!!!!!!!!

    public void DeactivateSpriteComponent(GameObject obj)
    {
        obj.GetComponent<SpriteRenderer>().enabled = false;
    }

    public void ActivateSpriteComponent(GameObject obj)
    {
        obj.GetComponent<SpriteRenderer>().enabled = true;
    }

    /// <summary>
    /// Covers obj itself and its active descendants, the same set that ActivateAllSpriteComponent
    /// turns on.
    /// </summary>
    public void DeactivateAllSpriteComponent(GameObject obj)
    {
        foreach (SpriteRenderer s in obj.GetComponentsInChildren<SpriteRenderer>())
        {
            s.enabled = false;
        }
    }

    public void ActivateAllSpriteComponent(GameObject obj)
    {
        foreach (SpriteRenderer s in obj.GetComponentsInChildren<SpriteRenderer>())
        {
            s.enabled = true;
        }
    }

    /// <summary>
    /// Adds toFront to the sortingOrder of each renderer in the chosen target, so their relative
    /// order is kept, and SpriteOrderMinus with the same value undoes it. Example: orders 2 and 5
    /// with toFront 10 become 12 and 15.
    /// </summary>
    public void SpriteOrderPlus(int toFront)
    {
        if (gameObjectForSpriteOrder == null)
        {
            foreach (SpriteRenderer s in GetComponentsInChildren<SpriteRenderer>())
            {
                s.sortingOrder += toFront;
            }
        }
        else
        {
            foreach (SpriteRenderer s in gameObjectForSpriteOrder.GetComponentsInChildren<SpriteRenderer>())
            {
                s.sortingOrder += toFront;
            }
        }
    }

    public void SpriteOrderMinus(int toBack)
    {
        if (gameObjectForSpriteOrder == null)
        {
            foreach (SpriteRenderer s in GetComponentsInChildren<SpriteRenderer>())
            {
                s.sortingOrder -= toBack;
            }
        }
        else
        {
            foreach (SpriteRenderer s in gameObjectForSpriteOrder.GetComponentsInChildren<SpriteRenderer>())
            {
                s.sortingOrder -= toBack;
            }
        }
    }

    /// <summary>
    /// Passing null goes back to shifting this object's own renderers.
    /// </summary>
    public void SpriteOrderGameObject(GameObject obj)
    {
        gameObjectForSpriteOrder = obj;
    }


    //!!!!!!!!!!!!!!!!!!!!!Menjanje aktivnosti sprite komponenti sa kasnjenjem!!!!!!!!!!!!!!!!!

    public void DeactivateSpriteComponentDelay(GameObject obj)
    {
        StartCoroutine(SetSpriteEnabledAfterDelay(obj, false));
    }

    public void ActivateSpriteComponentDelay(GameObject obj)
    {
        StartCoroutine(SetSpriteEnabledAfterDelay(obj, true));
    }

    public void DeactivateAllSpriteComponentDelay(GameObject obj)
    {
        StartCoroutine(SetAllSpritesEnabledAfterDelay(obj, false));
    }

    public void ActivateAllSpriteComponentDelay(GameObject obj)
    {
        StartCoroutine(SetAllSpritesEnabledAfterDelay(obj, true));
    }

    /// <summary>
    /// b decides the result: true enables the renderer.
    /// </summary>
    IEnumerator SetSpriteEnabledAfterDelay(GameObject obj, bool b)
    {
        yield return new WaitForSeconds(delay);
        obj.GetComponent<SpriteRenderer>().enabled = b;
    }

    IEnumerator SetAllSpritesEnabledAfterDelay(GameObject obj, bool b)
    {
        yield return new WaitForSeconds(delay);
        foreach (SpriteRenderer s in obj.GetComponentsInChildren<SpriteRenderer>())
        {
            s.enabled = b;
        }
    }

    //!!!!!!!!!!!!!!!!!!!!!Menjanje aktivnosti collider komponenti!!!!!!!!!!!!!!!!!

    public void DeactivateColliderComponent(GameObject obj)
    {
        obj.GetComponent<Collider>().enabled = false;
    }

    public void ActivateColliderComponent(GameObject obj)
    {
        obj.GetComponent<Collider>().enabled = true;
    }

    public void DeactivateAllColliderComponent(GameObject obj)
    {
        foreach (Collider s in obj.GetComponentsInChildren<Collider>())
        {
            s.enabled = false;
        }
    }

    public void DeactivateAllCollider2DComponent(GameObject obj)
    {
        foreach (Collider2D s in obj.GetComponentsInChildren<Collider2D>())
        {
            s.enabled = false;
        }
    }

    public void ActivateAllColliderComponent(GameObject obj)
    {
        foreach (Collider s in obj.GetComponentsInChildren<Collider>())
        {
            s.enabled = true;
        }
    }

    //!!!!!!!!!!!!!!!!!!!!!Menjanje aktivnosti collider komponenti sa kasnjenjem!!!!!!!!!!!!!!!!!

    public void DeactivateColliderComponentDelay(GameObject obj)
    {
        StartCoroutine(SetColliderEnabledAfterDelay(obj, false));
    }

    public void ActivateColliderComponentDelay(GameObject obj)
    {
        StartCoroutine(SetColliderEnabledAfterDelay(obj, true));
    }

    public void DeactivateAllColliderComponentDelay(GameObject obj)
    {
        StartCoroutine(SetAllCollidersEnabledAfterDelay(obj, false));
    }

    public void ActivateAllColliderComponentDelay(GameObject obj)
    {
        StartCoroutine(SetAllCollidersEnabledAfterDelay(obj, true));
    }

    /// <summary>
    /// Needs a Collider on obj itself; colliders on its children are not touched.
    /// </summary>
    IEnumerator SetColliderEnabledAfterDelay(GameObject obj, bool b)
    {
        yield return new WaitForSeconds(delay);
        obj.GetComponent<Collider>().enabled = b;
    }

    /// <summary>
    /// b decides the result: true enables every collider. Only 3D Collider is
    /// covered, not Collider2D.
    /// </summary>
    IEnumerator SetAllCollidersEnabledAfterDelay(GameObject obj, bool b)
    {
        yield return new WaitForSeconds(delay);
        foreach (Collider s in obj.GetComponentsInChildren<Collider>())
        {
            s.enabled = b;
        }
    }

    //!!!!!!!!!!!!! menjanje svim rigidbody komponentama nasledjenim preko deteta !!!!!!!!!!!!!
    public void SetChildrenIsKinematic(bool b)
    {
        foreach (Rigidbody r in GetComponentsInChildren<Rigidbody>())
        {
            r.isKinematic = b;
        }
    }

    /// <summary>
    /// Layer -1 with normalized time 0 restarts the state from its beginning, even if it is already
    /// playing.
    /// </summary>
    public void PlayAnimFromStart(string s)
    {
        GetComponent<Animator>().Play(s, -1, 0f);
    }

    /// <summary>
    /// With nothing selected in AssetBar, nothing happens. A selected item already shown on the
    /// scene is released; otherwise it is placed on the scene.
    /// </summary>
    public void StartStopMoveAssetDrag()
    {
        if (AssetBar.selected != null)
        {
            if(AssetBar.selected.GetComponent<AssetBarItem>().showedOnScene)
            {
                AssetBar.selected.GetComponent<AssetBarItem>().Relesed();
            }
            else
            {
                AssetBar.selected.GetComponent<AssetBarItem>().SetActiveOnScene();
            }
        }
    }

    public void TurnOnUIObjectClickEvent(GameObject gobt)
    {
        StartCoroutine(delayTurnOnUI(gobt));
    }

    IEnumerator delayTurnOnUI(GameObject go)
    {
        // Waits a fixed 0.02 s, independent of delay, then enables UIObjectClickEvents on go only
        // if go has one.
        yield return new WaitForSeconds(0.02f);
        Debug.Log("VODA UI SE PALI" + go.name);
        if (go.GetComponent<UIObjectClickEvents>() != null)
        {
            go.GetComponent<UIObjectClickEvents>().enabled = true;
            Debug.Log("VODA UI SE PALI");
        }
    }
}
