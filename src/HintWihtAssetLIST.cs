/*
 * Drives a hint whose steps are built one at a time while it plays. Start seeds the step lists
 * with one opening event, and PlayHint turns playback on. Each Update pass that may play schedules
 * the current step after delay, then appends the next step (chosen from redosledListnera by
 * currentStep) to the same lists. Callers report completion through SetStepDone or
 * SetNextStepDone. Those move currentStep forward and then either let Update play on or end the
 * hint once currentHint has passed hintPlaying.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class HintWihtAssetLIST : MonoBehaviour
{
    public Book5_3 knjiga;
    public PointerAnim pointer;
    public OnEnableOnDisable pointerClick;
    public Transform nextLevel;

    /// <summary>
    /// Each value selects one of the Book methods in AddNewStep's switch, and entry k is read when
    /// currentStep equals k.
    /// </summary>
    private int[] redosledListnera = { 23, 13, 12, 31, 32, 12, 31, 21, 23, 13, 21, 32, 31, 21, 23, 13, 12, 32, 13, 23, 21, 31, 32, 13, 12, 32, 13, 23, 21, 31, 23, 12, 13, 23, 12, 32, 31, 21, 32, 13, 12, 32, 31, 21, 23, 13, 21, 32, 31, 21, 32, 13, 12, 32, 13, 21, 23, 13, 12, 32, 31, 21, 32, 13, 12, 32 };

    public static HintWihtAssetLIST instance;
    public BackgroundController bc;
    public List<UnityEvent> steps;
    public List<int> stepsHint;
    public List<GameObject> stepObject;
    public List<bool> stepsDone;
    public static int currentStep;
    public static int currentHint;
    // postavlja current hintID
    public static int hintPlaying;

    public bool playHint;
    private bool canPlayNextStep;
    public static Button useHintBtn;
    public bool pointerAtEnd;
    public UnityEvent DoAfterDoorOpen;
    public float delay;

    private void Start()
    {
        // Needs LevelController.instance to exist before this Start runs.
        useHintBtn = LevelController.instance.useHintBtn;
        UnityEvent u1 = new UnityEvent();
        u1.AddListener(knjiga.RestartAll);
        u1.AddListener(Book3_1);
        steps.Add(u1);
        stepsHint.Add(0);
        stepObject.Add(null);
        stepsDone.Add(false);
        currentStep = 0;
        currentHint = 0;
        hintPlaying = -1;
        // currentStep, currentHint and hintPlaying are static and shared by every instance, so
        // they are reset here at each start.
        instance = this;
        Debug.Log(redosledListnera.Length);
    }

    private void Update()
    {
        // canPlayNextStep is cleared at once, so only one step is scheduled per completion;
        // CheckHintFinished sets it again.
        if(playHint && canPlayNextStep && !stepsDone[currentStep])
        {
            canPlayNextStep = false;
            Debug.Log("update");
            if (bc != null)
            {
                bc.StopAllCoroutines();
            }
            // Called by method name, so renaming the target stops steps from running. It reads
            // currentStep when it fires, not when it is scheduled.
            Invoke("DeactivateColliderAndInvokeStep", delay);
            AddNewStep();
        }
    }

    public void SetDelay(float i)
    {
        Debug.Log("SetDelay - delay=" + i);
        delay = i;
    }

    private void DeactivateColliderAndInvokeStep()
    {
        steps[currentStep].Invoke();
    }

    public void PlayHint()
    {
        if (Level.doorOpened && pointerAtEnd)
        {
            LevelController.instance.useHintBtn.interactable = false;
            DoAfterDoorOpen.Invoke();
        }
        else
        {
            hintPlaying = currentHint;
            canPlayNextStep = true;
            playHint = true;
            TouchController.instance.ZoomOutAndDisableZoom(0.2f);
            useHintBtn.interactable = false;
        }
    }

    public void SetStepDone(int index)
    {
        // The finished step's event is dropped but its slot stays, so later indices do not shift.
        steps[currentStep] = null;
        currentStep = index + 1;
        stepsDone[index] = true;
        CheckCurrentHint();
        CheckHintFinished();
    }

    private void CheckCurrentHint()
    {
        // currentHint changes only here. A hint started while currentHint is 0 therefore keeps
        // playing until currentStep reaches 68.
        if(currentStep==68)
        {
            currentHint = 1;
        }
    }

    private void CheckHintFinished()
    {
        // hintPlaying is -1 when idle, and otherwise holds the currentHint that PlayHint saw. For
        // example, 0 < 1 after step 68 stops playback; in every other case the next step is
        // allowed.
        if (hintPlaying < currentHint)
        {
            playHint = false;
            canPlayNextStep = false;
            hintPlaying = -1;
        }
        else
        {
            canPlayNextStep = true;
        }
    }
    public void SetNextStepDone()
    {
        Debug.Log("NEXT STEP DONE");
        SetStepDone(currentStep);
    }

    private void AddNewStep()
    {
        // A value in the table maps to one Book method. A value outside the six cases adds no
        // event but still adds entries to the other three lists.
        if (currentStep < redosledListnera.Length)
        {
            int i = redosledListnera[currentStep];
            UnityEvent unevent = new UnityEvent();
            switch (i)
            {
                case 12:
                    unevent.AddListener(Book1_2);
                    steps.Add(unevent);
                    break;
                case 13:
                    unevent.AddListener(Book1_3);
                    steps.Add(unevent);
                    break;
                case 21:
                    unevent.AddListener(Book2_1);
                    steps.Add(unevent);
                    break;
                case 23:
                    unevent.AddListener(Book2_3);
                    steps.Add(unevent);
                    break;
                case 31:
                    unevent.AddListener(Book3_1);
                    steps.Add(unevent);
                    break;
                case 32:
                    unevent.AddListener(Book3_2);
                    steps.Add(unevent);
                    break;
                default:
                    break;
            }
            stepsHint.Add(0);
            stepObject.Add(null);
            stepsDone.Add(false);
        }
        else if(currentStep == redosledListnera.Length)
        {
            UnityEvent giftBoxEvent = new UnityEvent();
            giftBoxEvent.AddListener(pointer.Deactivate);
            giftBoxEvent.AddListener(ClickDoorHint);
            steps.Add(giftBoxEvent);
            stepsHint.Add(0);
            stepObject.Add(null);
            stepsDone.Add(false);
        }
        else
        {
            UnityEvent unevent = new UnityEvent();
            steps.Add(unevent);
            stepsHint.Add(1);
            stepObject.Add(null);
            stepsDone.Add(false);
        }
    }

    private void ClickDoorHint()
    {
        Debug.Log("<><><><><><><><><><>><<>OKIDA SE ClickDoorHint FUNKCIJA");
        pointerClick.SetPosition(nextLevel);
    }

    private void Book1_2()
    {
        knjiga.PlayHintStart(1);
        knjiga.PlayHintEnd(2);
    }

    private void Book1_3()
    {
        knjiga.PlayHintStart(1);
        knjiga.PlayHintEnd(3);
    }

    private void Book2_1()
    {
        knjiga.PlayHintStart(2);
        knjiga.PlayHintEnd(1);
    }

    private void Book2_3()
    {
        knjiga.PlayHintStart(2);
        knjiga.PlayHintEnd(3);
    }

    private void Book3_1()
    {
        knjiga.PlayHintStart(3);
        knjiga.PlayHintEnd(1);
    }

    private void Book3_2()
    {
        knjiga.PlayHintStart(3);
        knjiga.PlayHintEnd(2);
    }
}
