/*
 * Runs a hint sequence defined in the inspector as parallel arrays indexed by step. steps holds
 * each event, stepsHint the hint id it belongs to, stepObject the object the player must use, and
 * stepsDone its progress. CheckCurrentStep makes the lowest unfinished step current and takes its
 * hint id as currentHint. PlayHint copies that id into hintPlaying. Update then schedules the
 * current step, which first disables other colliders and click handlers under this object. Callers
 * report completion through the SetStep methods, which restore input, recompute the current step,
 * and either continue within the same hint or stop once the current step belongs to a later hint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HintWithAssets : MonoBehaviour {
    public static HintWithAssets instance;
    public bool tutorial;
    public BackgroundController bc;

    public UnityEvent[] steps;
    public int[] stepsHint;
    public GameObject[] stepObject;
    public bool[] stepsDone;
    public bool enableCheckSteps;
    public bool playToastMsg;

    /// <summary>
    /// Static and shared by every instance: Awake resets the step and hint, and Start resets
    /// hintPlaying.
    /// </summary>
    public static int currentStep;
    public static int currentHint;
    // postavlja current hintID 
    public static int hintPlaying;

    public bool playHint;
    private bool canPlayNextStep;
    public static Button useHintBtn;
    public static Button useSkipBtn;

    public UnityEvent doAtTheStart;
    public bool pointerAtEnd;
    public UnityEvent DoAfterDoorOpen;

    public float delay;

    /// <summary>
    /// Set by SetStepDone and SetDoneExceptLast. CheckHintFinished reads its stepObject, so the
    /// other completion paths reuse the previous value.
    /// </summary>
    private int lastDoneStep;
    public bool allDone;

    /// <summary>
    /// Colliders switched off by DeactivateAllColliderComponent, kept so that
    /// ActivateAllColliderComponent turns exactly these back on.
    /// </summary>
    private List<Collider> disabled = new List<Collider>();
    private List<Collider2D> disabled2D = new List<Collider2D>();

    private void Awake()
    {
        enableCheckSteps = true;
        currentStep = 0;
        currentHint = 0;
        allDone = false;
        instance = this;
    }

    public void CheckInteractable()
    {
        if(!Level.doorOpened)
        {
            SetHintBtnInteractive(true);
        }
    }

    private void Start()
    {
        allDone = false;
        // Replaces any inspector values, so every step starts unfinished with one flag per entry
        // in steps.
        stepsDone = new bool[steps.Length];
        hintPlaying = -1;
        useHintBtn = LevelController.instance.useHintBtn;
        useSkipBtn = LevelController.instance.useSkipBtn;
        currentStep = 0;
    }

    void DelayEvent()
    {
        if (LevelController.instance.LevelUI.activeInHierarchy)
            doAtTheStart.Invoke();
    }


    private void Update()
    {
        // canPlayNextStep is cleared immediately, so only one step is scheduled per completion.
        // The delayed target is called by name and reads currentStep when it fires.
        if (playHint && canPlayNextStep && !stepsDone[currentStep] && !allDone)
        {
            canPlayNextStep = false;
            if (bc != null)
            {
                bc.StopAllCoroutines();
            }

            Invoke("DeactivateColliderAndInvokeStep", delay);
        }
    }

    public void SetPlayToastMsg(bool b)
    {
        playToastMsg = b;
    }

    public void SetDelay(float i)
    {
        delay = i;
    }

    public void SetHintPlaying(int i)
    {
        hintPlaying = i;
    }

    private void DeactivateColliderAndInvokeStep()
    {
        if (stepObject[currentStep] != null)
        {
            DeactivateAllColliderComponent(stepObject[currentStep]);
        }
        steps[currentStep].Invoke();
    }

    public void PlayHint()
    {
        // With the door open and the pointer at the end, the button is disabled and
        // DoAfterDoorOpen runs instead of a step.
        if (Level.doorOpened && pointerAtEnd)
        {
            LevelController.instance.useHintBtn.interactable = false;
            Debug.Log("INTERACTABLE");
            DoAfterDoorOpen.Invoke();
        }
        else
        {
            TouchController.instance.ZoomOutAndDisableZoom(0.2f);
            useHintBtn.interactable = false;
            Debug.Log("INTERACTABLE");
            hintPlaying = currentHint;
            canPlayNextStep = true;
            playHint = true;
            // Takes 10 seconds off the help timer, so 14 becomes 4; values of 10 or less are left
            // unchanged.
            if (ArrowToHelp.instance.timePass > 10f)
            {
                ArrowToHelp.instance.timePass -= 10f;
            }
            // If the step needs a mini game while another object is open, that object is closed
            // first.
            if (stepObject[currentStep] != null)
            {
                CheckStepObjectIsMiniGame(stepObject[currentStep]);
            }
           
        }
    }

    private void CheckHintFinished()
    {
        // The hint ends once the current step belongs to a later hint. With hintPlaying 2,
        // finishing the last step of hint 2 makes currentHint 3 and stops playback. If a step of
        // an earlier hint was undone, currentHint drops and playback goes on with that step.
        if (hintPlaying < currentHint)
        {
            playHint = false;
            canPlayNextStep = false;
            hintPlaying = -1;
            // Zoom comes back only when the last finished step was not a mini game and nothing is
            // open. Because && binds tighter than ||, each controller's null check pairs with its
            // own opened check.
            if (stepObject[lastDoneStep] == null || stepObject[lastDoneStep].GetComponent<MiniGameContrloller>() == null)
            {
                if(BackgroundController.instance != null && BackgroundController.instance.opened == null || BackgroundControllerMuzickoLvl1.instance != null && BackgroundControllerMuzickoLvl1.instance.opened == null)
                {
                    TouchController.instance.SetZoomEnabled(true);
                }
            }
            // With no hints left the button stays clickable; otherwise it is clickable until every
            // step is done.
            if(PlayerPrefs.GetInt("hintsLeft") == 0)
            {
                useHintBtn.interactable = true;
            }
            else
            {
                useHintBtn.interactable = !allDone;
                Debug.Log("INTERACTABLE");
            }
        }
        else
        {
            // Still within the same hint: zoom stays off and Update may schedule the next step.
            TouchController.instance.ZoomOutAndDisableZoom(0.2f);
            canPlayNextStep = true;
        }
    }
    public void SetEnableNextSteps(bool b)
    {
        enableCheckSteps = b;
    }

    public void SetStepDoneAfter(int index) {
        // Unlike SetStepDone, this path does not check allDone and leaves lastDoneStep unchanged.
        StartCoroutine(doneDeley(index));
    }
    float deleyStepDone = 0.1f;
    public void SetDeleyStepDone(float f) {
        deleyStepDone = f;
    }
    IEnumerator doneDeley(int index)
    {
        yield return new WaitForSeconds(deleyStepDone);
        Debug.Log("Done Deley Aktivira kolajdere sa deleyom " + delay);
        Invoke("ActivateAllColliderComponent", delay);
        stepsDone[index] = true;
        if (enableCheckSteps)
        {
            CheckCurrentStep();
            CheckHintFinished();
        }
    }

    public void SetStepDone(int index)
    {
        if (!allDone)
        {
            lastDoneStep = index;
            Debug.Log("SET STEP DONE Aktivira kolajdere sa deleyom " + delay);
            // Restoring input uses the same delay that Update then uses to schedule the next step.
            Invoke("ActivateAllColliderComponent", delay);
            stepsDone[index] = true;
            // With enableCheckSteps off, the flag is set but currentStep and playback are left
            // unchanged until a later check.
            if (enableCheckSteps)
            {
                CheckCurrentStep();
                CheckHintFinished();
            }
        }
    }

    public void SetDoneExceptLast()
    {
        // With five steps, indices 0 to 3 are marked done, lastDoneStep becomes 3, and
        // CheckCurrentStep makes step 4 current; CheckHintFinished is not called.
        lastDoneStep = stepsDone.Length - 2;
        for (int i = 0; i < stepsDone.Length - 1; i++)
        {
            stepsDone[i] = true;
        }
        CheckCurrentStep();
    }

    public void SetStepNotDone(int index)
    {
        if (!Level.doorOpened)
        {
            stepsDone[index] = false;
            CheckCurrentStep();
            CheckHintFinished();
        }
    }

    public void SetStepsNotDone(int hintID)
    {
        for (int i = 0; i < stepsHint.Length; i++)
        {
            if (stepsHint[i] == hintID)
            {
                stepsDone[i] = false;
            }
        }
        CheckCurrentStep();
        CheckHintFinished();
    }

    public void SetNextStepDoneAfter(float sec)
    {
        Invoke("SetNextStepDone", sec);
    }

    public void SetNextStepDone()
    {
        SetStepDone(currentStep);
    }

    public void SetStepsDone(int hintID)
    {
        for (int i = 0; i < stepsHint.Length; i++)
        {
            if (stepsHint[i] == hintID)
            {
                stepsDone[i] = true;
            }
        }
        CheckCurrentStep();
        CheckHintFinished();
    }

    public void SetKypadStepsNotDone(int hintID)
    {
        // Only the first step with hintID is marked done and the rest undone. For stepsHint {0, 2,
        // 2, 2} and hintID 2, step 1 becomes done and steps 2 and 3 become not done.
        bool b = true;
        for (int i = 0; i < stepsHint.Length; i++)
        {
            if (stepsHint[i] == hintID)
            {
                stepsDone[i] = b;
                b = false;
            }
        }
        CheckCurrentStep();
        CheckHintFinished();
    }

    private void CheckCurrentStep()
    {
        // Scans in index order, so the current step is the lowest unfinished index whatever its
        // hint id.
        for (int i = 0; i < stepsDone.Length; i++)
        {
            if (!stepsDone[i])
            {
                currentStep = i;
                currentHint = stepsHint[i];
                return;
            }
        }
        // Reached only when every flag is true. Later calls to the not-done setters do not clear
        // allDone.
        allDone = true;
        TouchController.zoomEnabled = true;

        hintPlaying = -1;
        if (PlayerPrefs.GetInt("hintsLeft") == 0)
        {
            useHintBtn.interactable = true;
        }
        else
        {
            useHintBtn.interactable = false;
            Debug.Log("INTERACTABLE");
        }
    }
    public void DeactivateAllColliderComponent(GameObject obj)
    {
        // Does nothing unless a hint is playing, so calls outside playback leave input untouched.
        if(!playHint)
        {
            Debug.Log("hint is not playing return");
            return;
        }
        objekat = obj;
        // The step object's own collider is forced on. The exemptions below compare whole
        // GameObjects, so colliders on the object's children are still disabled.
        if (obj.GetComponent<Collider>() != null)
            obj.GetComponent<Collider>().enabled = true;
        // Colliders of other mini games are switched off here but not added to disabled, so
        // ActivateAllColliderComponent does not restore them.
        if (BackgroundController.instance != null && BackgroundController.instance.IsMiniGame(obj))
        {
            foreach (GameObject itObj in BackgroundController.instance.miniGames)
            {
                if (itObj != obj && itObj.GetComponent<Collider>() != null)
                {
                    itObj.GetComponent<Collider>().enabled = false;
                    Debug.Log("HINT WITH ASSETS DEAKTIVIRA " + itObj.name);
                }
            }
        }
        foreach (Collider co in GetComponentsInChildren<Collider>())
        {
            // In the 3D pass, objects named blocker and mini game objects keep their colliders;
            // the 2D pass exempts only blocker.
            if (co.gameObject != obj && !co.name.Equals("blocker") && !(BackgroundController.instance != null && BackgroundController.instance.IsMiniGame(co.gameObject)))
            {
                co.enabled = false;
                disabled.Add(co);
            }
        }
        foreach (Collider2D co in GetComponentsInChildren<Collider2D>())
        {
            if (co.gameObject != obj && !co.name.Equals("blocker"))
            {
                co.enabled = false;
                disabled2D.Add(co);
            }
        }
        // Click handlers are not recorded; ActivateAllColliderComponent re-enables every one under
        // this object.
        foreach (UIObjectClickEvents co in GetComponentsInChildren<UIObjectClickEvents>())
        {
            if (co.gameObject != obj)
            {
                co.enabled = false;
            }
        }
        foreach (ObjectClickEvents2D co in GetComponentsInChildren<ObjectClickEvents2D>())
        {
            if (co.gameObject != obj)
            {
                co.enabled = false;
            }
        }
    }

    GameObject objekat;
    IEnumerator DeactivateAllColliderComponentDeley(GameObject obj)
    {
        yield return new WaitForSeconds(0.1f);
        DeactivateAllColliderComponent(obj);
    }

    public void ActivateAllColliderComponent()
    {
        foreach (Collider g in disabled)
        {
            if (g != null)
            {
                g.enabled = true;
            }
        }
        foreach (Collider2D g in disabled2D)
        {
            // As in the 3D loop, destroyed 2D colliders in the list are skipped.
            if (g != null)
            {
                g.enabled = true;
            }
        }
        // Clearing keeps the lists limited to colliders from the latest deactivation.
        disabled.Clear();
        disabled2D.Clear();

        // Enables every click handler under this object, including any turned off by other code.
        foreach (UIObjectClickEvents co in GetComponentsInChildren<UIObjectClickEvents>())
        {
            co.enabled = true;
        }
        foreach (ObjectClickEvents2D co in GetComponentsInChildren<ObjectClickEvents2D>())
        {
            co.enabled = true;
        }

       
    }

    public void ActivateAllColliderInObject(GameObject o)
    {
        // Touches only colliders on o itself, not on its children.
        foreach (Collider g in o.GetComponents<Collider>())
        {
            g.enabled = true;
        }
    }

    public void CheckStepObjectIsMiniGame(GameObject obj)
    {
        // The mini game test uses the static BackgroundController instance, while closing goes
        // through bc.
        if (bc != null && bc.opened != null && bc.opened != obj && BackgroundController.instance.IsMiniGame(obj))
        {
            bc.opened.GetComponent<ObjectClickEvents>().DisableAll();
            // bc.opened is read before CloseOpenedObject runs, so the coroutine keeps the object
            // that was open. After 1.1 seconds its collider is set off and its click handlers
            // return.
            StartCoroutine(EnableColliderAfter(false, bc.opened, 1.1f));
            bc.CloseOpenedObject();
        }
    }

    public IEnumerator EnableColliderAfter(bool enabled, GameObject o, float sec)
    {
        yield return new WaitForSeconds(sec);
        // The collider takes the enabled argument, and click handlers are turned back on.
        // ObjectClickEvents is preferred when both exist.
        o.GetComponent<Collider>().enabled = enabled;
        if (o.GetComponent<ObjectClickEvents>() != null)
        {
            o.GetComponent<ObjectClickEvents>().enabled = true;
            o.GetComponent<ObjectClickEvents>().EnableAll();
        }
        else if (o.GetComponent<UIObjectClickEvents>() != null)
        {
            o.GetComponent<UIObjectClickEvents>().enabled = true;
        }
    }

    private bool secoundTime;
    private bool secoundTimeStep;

    public void InsertCurrentHintInNext()
    {
        // Runs once: every step of the current hint moves to the next hint id, so currentHint 1
        // turns {0, 1, 1, 2} into {0, 2, 2, 2}. currentHint itself changes only at the next
        // CheckCurrentStep.
        if (!secoundTime)
        {
            for(int i = 0; i < stepsHint.Length; i++)
            {
                if (stepsHint[i] == currentHint)
                {
                    stepsHint[i]++;
                }
            }
        }
        secoundTime = true;
    }

    public void InsertStepInNextHint(int stepId)
    {
        if (!secoundTimeStep)
        {
            // Runs once per instance, tagging one step with the hint after the current one.
            stepsHint[stepId] = currentHint + 1;
            secoundTimeStep = true;
        }
    }

    public void InsertHintAsCurrent(int index)
    {
        // Pulls a step into the current hint and recomputes the current step at once.
        stepsHint[index] = currentHint;
        CheckCurrentStep();
    }

    public void SetHintBtnInteractive(bool b)
    {
        useHintBtn.interactable = b;
        Debug.Log("INTERACTABLE");
    }

    public void SetHintBtnInteractiveDelay(float b)
    {
        // Called by name after b seconds; it enables the button only if no hint is playing by
        // then.
        Invoke("EnableHintButtonUnlessHintPlays", b);
    }
    public void SetHintBtnInteractiveDelayPlayingHint(float b)
    {
        // Enables the button after b seconds whether or not a hint is playing.
        Invoke("EnableHintButton", b);
    }

    public void SetHintBtnInteractiveDelayFalse(float b)
    {
        Invoke("DisableHintButtonUnlessHintPlays", b);
    }

    void EnableHintButtonUnlessHintPlays()
    {
        if (!playHint)
        {
            Debug.Log("INTERACTABLE");
            useHintBtn.interactable = true;
        }
    }
    void DisableHintButtonUnlessHintPlays()
    {
        if (!playHint)
        {
            Debug.Log("INTERACTABLE");
            useHintBtn.interactable = false;
        }
    }
    void EnableHintButton()
    {
        Debug.Log("INTERACTABLE");
        useHintBtn.interactable = true;
    }

    public void SetSkipBtnInteractive(bool b)
    {
        if (useSkipBtn != null)
        {
            useSkipBtn.interactable = b;
        }
    }

    public void SetBackBool(bool b)
    {
        BackButton.listenEscape = b;
    }
}
