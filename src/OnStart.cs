/*
 * Connects Unity lifecycle callbacks to inspector-wired UnityEvents and offers public methods that
 * other components or events call: sounds gated on loading-screen and level state, delayed sound
 * play and stop, pausing time, hiding and restoring dialogs, zoom toggling and a timed drum
 * sequence. DeactivateSiblings fills activeDialogs with every object it hides; ActivateSiblings
 * re-enables them and then delay clears the list. The static tutorial and tutorialObj fields carry
 * a hidden tutorial object across all OnStart instances until TurnOnTutorialObj shows it. The
 * started flag is shared by Mix, StopMix and StartTime, so stopping coroutines must also reset it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OnStart : MonoBehaviour
{
    public UnityEvent onStart;
    public UnityEvent onEnable;
    public UnityEvent onDisable;

    /// <summary>
    /// When true, OnEnable skips onEnable; Start then sets it false. Because the first OnEnable
    /// runs before Start, only that first enable is skipped and later re-enables fire onEnable.
    /// </summary>
    public bool useOnStartFirstTime = false;
    public GameObject[] random;
    /// <summary>
    /// Read by AnimationSoundSkipFirst to skip its first qualifying call; SetOnce can set or reset
    /// it.
    /// </summary>
    private bool once = false;
    /// <summary>
    /// Static, so it is shared by every OnStart instance; only TurnOnTutorialObj sets it back to
    /// false.
    /// </summary>
    public static bool tutorial = false;
    public static GameObject tutorialObj;
    /// <summary>
    /// One delay shared by AnimationSoundWithDelay and StopAniamtionSoundWithDelay.
    /// </summary>
    public float delayTime;
    /// <summary>
    /// Invoke cannot pass arguments, so the sound index is parked here and indxDelay for
    /// PlayIndexedSound and StopIndexedSound to read when the delay ends.
    /// </summary>
    int indx;
    int indxDelay;
    /// <summary>
    /// Objects hidden by DeactivateSiblings, in hiding order, so ActivateSiblings can restore
    /// exactly those.
    /// </summary>
    public List<GameObject> activeDialogs;
    /// <summary>
    /// Remembers whether DeactivateAndCheckStartScreen hid the start screen, so
    /// ActivateCheckedStartScreen re-enables it only in that case.
    /// </summary>
    bool startScreen;
    /// <summary>
    /// Object found and hidden by DeactivateObjectIfActive; the flag below marks a pending restore.
    /// </summary>
    GameObject objectByName;
    bool objectByNameActive;

    private void Start()
    {
        onStart.Invoke();
        // Cleared after the first enable has been skipped, so every later OnEnable invokes
        // onEnable.
        useOnStartFirstTime = false;
    }

    private void OnEnable()
    {
        if (!useOnStartFirstTime)
        {
            onEnable.Invoke();
        }
    }

    private void OnDisable()
    {
        onDisable.Invoke();
    }

    private void Update()
    {
        // Runs every frame while this component is enabled, so zoom stays off for as long as an
        // object named exactly GiftScreen is active with this script.
        if (gameObject.name.Equals("GiftScreen"))
        {
            TouchController.instance.SetZoomEnabled(false);
        }
    }

    /// <summary>
    /// Plays the sound without the loading-screen and door checks that AnimationSound applies.
    /// </summary>
    public void AnimationSoundTutorial(int index)
    {
        SoundsController.soundsController.GameSounds[index].PlaySound();

    }

    public void AnimationSound(int index)
    {
        // Plays only when the LoadingScreenHelper instance exists and its fourth child (index 3)
        // is inactive; with no instance nothing plays.
        if (LoadingScreenHelper.instance != null && !LoadingScreenHelper.instance.gameObject.transform.GetChild(3).gameObject.activeSelf)
        {
            if (HintWithAssets.instance != null)
            {
                // For either of these two hint object names, the sound is suppressed once
                // Level.doorOpened is true; every other hint object plays normally.
                if (HintWithAssets.instance.gameObject.name.Equals("48(Clone)") || HintWithAssets.instance.gameObject.name.Equals("89(Clone)"))
                {
                    if (Level.doorOpened)
                    {
                        Debug.Log("DO_NOTHING");
                        return;
                    }
                }
            }
            SoundsController.soundsController.GameSounds[index].PlaySound();
        }
    }

    void SetQuitGameBool(bool b)
    {
        BackQuitGame.enabledDialog = b;
    }

    public void AnimationSoundWithDelay(int index)
    {
        // A second call before delayTime elapses overwrites indx, so both pending invokes play the
        // later index.
        indx = index;
        // Invoke looks the method up by name, so renaming PlayIndexedSound silently stops the delayed sound.
        Invoke("PlayIndexedSound", delayTime);
    }

    public void StopAniamtionSoundWithDelay(int index)
    {
        indxDelay = index;
        // Same name-based lookup as above; renaming StopIndexedSound breaks the delayed stop.
        Invoke("StopIndexedSound", delayTime);
    }

    void StopIndexedSound()
    {
        SoundsController.soundsController.GameSounds[indxDelay].StopSound();
    }

    /// <summary>
    /// The same checks as AnimationSound run again here, so they use the state at the moment the
    /// delay ends, not when it was scheduled.
    /// </summary>
    void PlayIndexedSound()
    {
        if (LoadingScreenHelper.instance != null && !LoadingScreenHelper.instance.gameObject.transform.GetChild(3).gameObject.activeSelf)
        {
            if (HintWithAssets.instance != null)
            {
                if (HintWithAssets.instance.gameObject.name.Equals("48(Clone)") || HintWithAssets.instance.gameObject.name.Equals("89(Clone)"))
                {
                    if (Level.doorOpened)
                    {
                        Debug.Log("DO_NOTHING");
                        return;
                    }
                }
            }
            SoundsController.soundsController.GameSounds[indx].PlaySound();
        }
    }

    public void AnimationSoundIsPlaying(int index)
    {
        if (LoadingScreenHelper.instance != null && !LoadingScreenHelper.instance.gameObject.transform.GetChild(3).gameObject.activeSelf)
        {
            if (HintWithAssets.instance != null)
            {
                if (HintWithAssets.instance.gameObject.name.Equals("48(Clone)") || HintWithAssets.instance.gameObject.name.Equals("89(Clone)"))
                {
                    if (Level.doorOpened)
                    {
                        Debug.Log("DO_NOTHING");
                        return;
                    }
                }
            }
            // Starts the sound only when its clip is not already playing, so repeated calls do not
            // restart it.
            if (!SoundsController.soundsController.GameSounds[index].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[index].PlaySound();
            }
        }
    }

    public void AnimationSoundSkipFirst(int index)
    {
        if (LoadingScreenHelper.instance != null && !LoadingScreenHelper.instance.gameObject.transform.GetChild(3).gameObject.activeSelf)
        {
            if (HintWithAssets.instance != null)
            {
                if (HintWithAssets.instance.gameObject.name.Equals("48(Clone)") || HintWithAssets.instance.gameObject.name.Equals("89(Clone)"))
                {
                    if (Level.doorOpened)
                    {
                        Debug.Log("DO_NOTHING");
                        return;
                    }
                }
            }
            // The first call that passes the checks only sets once; every later one plays.
            // Example: three qualifying calls play on the second and third. Calls stopped by the
            // checks above do not count as the first.
            if (once)
            {
                SoundsController.soundsController.GameSounds[index].PlaySound();
            }
            else
            {
                once = true;
            }
        }
    }

    public void TablaMainButton(Animator go)
    {
        // The click sound plays only while the Animator bool Front is false; the log line first
        // reads BackgroundController.instance.opened, so that must be set.
        if (!go.GetBool("Front"))
        {
            Debug.Log(BackgroundController.instance.opened.name);
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK); 
        }
    }

    public void SetOnce(bool b)
    {
        once = b;
    }

    public void StopAnimationSound(int index)
    {
        SoundsController.soundsController.GameSounds[index].StopSound();
    }

    public void StopTime(float after)
    {
        // WaitForSeconds counts scaled time, so the pause lands after the given seconds of game
        // time; StartTime cancels a pending pause.
        StartCoroutine(StopTimeDeley(after));
    }

    public void StartTime()
    {
        // StopAllCoroutines also ends a running Mix, so started is reset here as StopMix does, or
        // PlayMix would stay blocked.
        StopAllCoroutines();
        started = false;
        Time.timeScale = 1;
    }

    IEnumerator StopTimeDeley(float after)
    {
        yield return new WaitForSeconds(after);
        Time.timeScale = 0;
    }

    public void ShowOneObjectRandom()
    {
        foreach (GameObject go in random)
        {
            go.SetActive(false);
        }

        // This local indx hides the field of the same name, so the delayed sound index is
        // untouched. Random.Range with ints excludes the upper bound: with three entries it picks
        // 0, 1 or 2. The random array needs at least one entry.
        int indx = UnityEngine.Random.Range(0, random.Length);
        random[indx].SetActive(true);
    }

    /// <summary>
    /// Hides the dialogs around this object and records them in activeDialogs for ActivateSiblings.
    /// It stops at the first branch that applies: an active native ad hides this object's first two
    /// children and the ad object; else an active ninth sibling (index 8) hides only the first two
    /// children; else it walks the siblings, LevelCanvas, Tutorial and the main camera's first two
    /// children. Each try block swallows exceptions, so a missing singleton only skips that step.
    /// </summary>
    public void DeactivateSiblings()
    {
        Debug.Log(LevelController.instance.LevelUIDialogs.name);
        // Marks that LevelUIDialogs was open, so delay later re-hides the TutorialUI object
        // instead of leaving it shown.
        if (LevelController.instance.LevelUIDialogs.activeSelf)
        {
            tutorial = true;
        }

        // A new list replaces the old one, so calling this twice without ActivateSiblings loses
        // the first record.
        activeDialogs = new List<GameObject>();
        // The parent's Animator stays disabled until ActivateSiblings turns it back on.
        transform.parent.GetComponent<Animator>().enabled = false;
        Debug.Log("gift_screen UNITY gasi aktivne dijaloge");
        try
        {
            Debug.Log("gift_screen UNITY provera nativ gameobj active " + NativeInterstitialAdController.nativeInterstitialAdController.gameObject.activeInHierarchy);
            if (NativeInterstitialAdController.nativeInterstitialAdController.gameObject.activeInHierarchy)
            {
                activeDialogs.Add(transform.GetChild(0).gameObject);
                transform.GetChild(0).gameObject.SetActive(false);
                activeDialogs.Add(transform.GetChild(1).gameObject);
                transform.GetChild(1).gameObject.SetActive(false);
                activeDialogs.Add((NativeInterstitialAdController.nativeInterstitialAdController).gameObject);
                NativeInterstitialAdController.nativeInterstitialAdController.gameObject.SetActive(false);
                Debug.Log("gift_screen UNITY nativ se deaktivira i ubacuje u listu za paljenje");
                return;
            }
        }
        catch (Exception)
        {
            Debug.Log("gift_screen UNITY nativ nije aktivan");
        }

        try
        {
            Debug.Log("gift_screen UNITY provera nativ gameobj active " + NativeInterstitialAdController.nativeInterstitialAdController.gameObject.activeInHierarchy);
            if (transform.parent.GetChild(8).gameObject.activeInHierarchy)
            {
                activeDialogs.Add(transform.GetChild(0).gameObject);
                transform.GetChild(0).gameObject.SetActive(false);
                activeDialogs.Add(transform.GetChild(1).gameObject);
                transform.GetChild(1).gameObject.SetActive(false);
                Debug.Log("gift_screen UNITY after buy");
                return;
            }
        }
        catch (Exception)
        {
            Debug.Log("gift_screen UNITY after buy nije aktivan");
        }

        for (int i = 0; i < transform.parent.childCount; i++)
        {
            GameObject go = transform.parent.GetChild(i).gameObject;

            // Persistent listener 5 of the FinishGame onDisable is turned off before its OnStart
            // is disabled, because disabling the component runs its OnDisable. The object is then
            // hidden by the else branch below like any other active sibling.
            if (go.activeSelf && go.name.Equals("FinishGame"))
            {
                Debug.Log("FINISH SCREEN");
                go.GetComponent<OnStart>().DeactivateListener(5);
                go.GetComponent<OnStart>().enabled = false;
            }

            // LoadingScreen itself stays active; only its first two children are hidden, and it is
            // recorded so ActivateSiblings shows them again.
            if (go.activeSelf && go.name.Equals("LoadingScreen"))
            {
                Debug.Log("LOADER + GIFTSCREEN");
                activeDialogs.Add(go);
                go.transform.GetChild(0).gameObject.SetActive(false);
                go.transform.GetChild(1).gameObject.SetActive(false);

            }
            else if (this.gameObject != go)
            {
                if (go.activeSelf)
                {
                    Debug.Log("gift_screen UNITY gasi se " + go.name);
                    go.SetActive(false);
                    activeDialogs.Add(go);

                }
            }
        }

        try
        {
            // Only the active children of LevelCanvas are hidden; the canvas itself stays active.
            if (LevelCanvas.instance.gameObject.activeSelf)
            {
                for (int i = 0; i < LevelCanvas.instance.transform.childCount; i++)
                {
                    GameObject go = LevelCanvas.instance.transform.GetChild(i).gameObject;
                    if (go.activeSelf)
                    {
                        Debug.Log("gift_screen UNITY gasi se " + go.name);
                        go.SetActive(false);
                        activeDialogs.Add(go);
                    }
                }
            }


        }
        catch (Exception)
        {
            Debug.Log("gift_screen UNITY LevelCanvas nije aktivan");
        }

        try
        {
            if (Tutorial.instance.gameObject.activeSelf)
            {
                Debug.Log("gift_screen UNITY gasi se " + Tutorial.instance.gameObject.name);
                Tutorial.instance.gameObject.SetActive(false);
                activeDialogs.Add(Tutorial.instance.gameObject);
            }
        }
        catch (Exception)
        {
            Debug.Log("gift_screen UNITY tutorial nije aktivan");
        }

        try //privacy
        {
            Debug.Log("Provera PrivacyPolicy");
            // Checks the main camera's first two children; any exception, such as no main camera
            // or fewer children, is caught.
            if (Camera.main.gameObject.transform.GetChild(0).gameObject.activeSelf)
            {
                Camera.main.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                activeDialogs.Add(Camera.main.gameObject.transform.GetChild(0).gameObject);
            }
            if (Camera.main.gameObject.transform.GetChild(1).gameObject.activeSelf)
            {
                activeDialogs.Add(Camera.main.gameObject.transform.GetChild(1).gameObject);
                Camera.main.gameObject.transform.GetChild(1).gameObject.SetActive(false);
            }

        }
        catch
        {
            Debug.Log("No privacy policy dialogs");
        }

    }

    /// <summary>
    /// Re-enables each recorded object, skipping entries destroyed since they were hidden. For
    /// FinishGame it restores listener 5 as RuntimeOnly and re-enables its OnStart; for
    /// LoadingScreen it shows its first two children again.
    /// </summary>
    public void ActivateSiblings()
    {
        foreach (GameObject go in activeDialogs)
        {

            if (go != null && go.name.Equals("FinishGame"))
            {
                Debug.Log("FINISH GAME <><><>");
                go.GetComponent<OnStart>().ActivateListener(5);
                go.GetComponent<OnStart>().enabled = true;
            }

            if (go != null && go.name.Equals("LoadingScreen"))
            {
                Debug.Log("LoaderOnStart><><><><");
                go.transform.GetChild(0).gameObject.SetActive(true);
                go.transform.GetChild(1).gameObject.SetActive(true);

            }
            if (go != null)
            {
                go.SetActive(true);
            }
        }

        transform.parent.GetComponent<Animator>().enabled = true;
        // Invoke uses scaled time, so delay runs only once the short wait has passed; while
        // Time.timeScale is 0 it does not run and the list is not cleared.
        Invoke("delay", 0.002f);
    }

    /// <summary>
    /// After restoring, hides again any object whose name contains TutorialUI if the tutorial flag
    /// is set, keeping it in tutorialObj for TurnOnTutorialObj, then empties the list.
    /// </summary>
    void delay()
    {
        foreach (GameObject go in activeDialogs)
        {
            if (go != null && go.name.Contains("TutorialUI") && tutorial)
            {
                go.SetActive(false);
                tutorialObj = go;
            }
        }

        activeDialogs.Clear();
    }

    public void MuteMaster()
    {
        SoundsController.soundsController.MuteMaster();
    }

    public void UnmuteMaster()
    {
        SoundsController.soundsController.UnmuteMaster();
    }

    public void TurnOnTutorialObj()
    {
        // Shows the kept tutorial object once and clears both statics, so a second call does
        // nothing.
        if (tutorial)
        {
            if (tutorialObj != null)
            {
                Debug.Log("test<<>>");
                tutorialObj.SetActive(true);
                tutorialObj = null;
                tutorial = false;
            }
        }
    }

    public void CheckIfLastLevel()
    {
        if (HintWithAssets.instance.gameObject.name == "99(Clone)")
        {
            Debug.Log("Last level");
        }
    }

    public void DeactivateAndCheckStartScreen(GameObject startScreenObj)
    {
        // activeInHierarchy is false when a parent is inactive too, in which case the object is
        // left alone and not restored later.
        startScreen = startScreenObj.activeInHierarchy;

        if (startScreen)
        {
            startScreenObj.SetActive(false);
        }
    }

    public void ActivateCheckedStartScreen(GameObject startScreenObj)
    {
        if (startScreen)
        {
            startScreen = false;
            startScreenObj.SetActive(true);
        }
    }

    public void GiftScreenEnableZoom()
    {
        Invoke("GiftScreenEnablingZoom", 0.5f);
    }

    /// <summary>
    /// Child 0 of MainCanvas is skipped; any other active child turns zoom off and stops. Example:
    /// children 0 and 2 active, child 1 inactive gives zoom off because of child 2. Otherwise zoom
    /// is on only when LevelUIDialogs is inactive and the native ad controller exists and is
    /// inactive.
    /// </summary>
    void GiftScreenEnablingZoom()
    {
        for (int i = 0; i < LevelController.instance.MainCanvas.transform.childCount; i++)
        {
            if (i != 0)
            {
                if (LevelController.instance.MainCanvas.transform.GetChild(i).gameObject.activeSelf)
                {
                    Debug.Log("log_event Unity - " + LevelController.instance.MainCanvas.transform.GetChild(i).gameObject.name + " active zoom disabled");
                    TouchController.instance.SetZoomEnabled(false);
                    return;
                }
            }
        }

        if (!LevelController.instance.LevelUIDialogs.activeSelf && NativeInterstitialAdController.nativeInterstitialAdController != null && !NativeInterstitialAdController.nativeInterstitialAdController.gameObject.activeSelf)
        {
            TouchController.instance.SetZoomEnabled(true);
        }
        else
        {
            TouchController.instance.SetZoomEnabled(false);
        }
    }

    public void DeactivateListener(int index)
    {
        // The index is the listener's position in the onDisable list set in the inspector;
        // ActivateListener sets it to RuntimeOnly.
        onDisable.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    public void ActivateListener(int index)
    {
        onDisable.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }

    public void MuteMusic()
    {
        MusicController._instance.MuteMusic();
    }

    public void UnmuteMusic()
    {
        MusicController._instance.UnmuteMusic();
    }

    public void DeactivateObjectIfActive(string objectName)
    {
        // GameObject.Find returns only active objects, so a non-null result means the object was
        // active; only such an object is hidden and later restored.
        objectByName = GameObject.Find(objectName);
        objectByNameActive = objectByName != null;

        if (objectByNameActive)
        {
            objectByName.SetActive(false);
        }
    }

    public void ActivateObjectIfActive()
    {
        // Restores at most once per DeactivateObjectIfActive, since the flag is cleared here.
        if (objectByNameActive)
        {
            objectByNameActive = false;
            objectByName.SetActive(true);
        }
    }

    public void PlayAnimationIfPlaying(string s)
    {
        // The state plays only while the MIX_1 sound's clip is not playing.
        if (!SoundsController.soundsController.GameSounds[(int)(SoundsController.SOUND_IDS.MIX_1)].Clip.isPlaying)
        {
            GetComponent<Animator>().Play(s);
        }
    }

    /// <summary>
    /// True while the Mix coroutine is running; PlayMix does nothing while it is set.
    /// </summary>
    bool started = false;

    public void PlayMix()
    {
        if (!started)
        {
            // StopMix first stops every coroutine on this component, including a pending StopTime
            // pause, and silences the three drum sounds.
            StopMix();
            StartCoroutine(Mix());
        }
    }

    public void StopMix()
    {
        StopAllCoroutines();
        SoundsController.soundsController.GameSounds[(int)(SoundsController.SOUND_IDS.DRUM_BIG)].StopSound();
        SoundsController.soundsController.GameSounds[(int)(SoundsController.SOUND_IDS.DRUM_SMALL)].StopSound();
        SoundsController.soundsController.GameSounds[(int)(SoundsController.SOUND_IDS.DRUM_SPLASH)].StopSound();
        started = false;
    }

    /// <summary>
    /// Plays nine drum hits with eight waits totalling 7.9 seconds of scaled time (0.7 + 1.8 + 0.5
    /// + 0.5 + 1.6 + 1.8 + 0.5 + 0.5), then clears started.
    /// </summary>
    IEnumerator Mix()
    {
        started = true;

        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DRUM_BIG);
        yield return new WaitForSeconds(0.7f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DRUM_SPLASH);
        yield return new WaitForSeconds(1.8f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DRUM_BIG);
        yield return new WaitForSeconds(0.5f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DRUM_SMALL);
        yield return new WaitForSeconds(0.5f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DRUM_SPLASH);
        yield return new WaitForSeconds(1.6f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DRUM_SPLASH);
        yield return new WaitForSeconds(1.8f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DRUM_BIG);
        yield return new WaitForSeconds(0.5f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DRUM_SMALL);
        yield return new WaitForSeconds(0.5f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DRUM_SMALL);

        started = false;
        yield break;
    }

    public void SetBetterThan(GameObject obj)
    {
        // Offline or a level ID below 4 hides obj and moves its parent's children 0 to 2 to the
        // positions of children 8 to 10; otherwise obj is shown and they take the positions of
        // children 5 to 7. Example: level 3 online still takes the hidden layout.
        if (Application.internetReachability == NetworkReachability.NotReachable || LevelController.currentLevelID < 4)
        {
            obj.SetActive(false);
            obj.transform.parent.GetChild(0).transform.position = obj.transform.parent.GetChild(8).transform.position;
            obj.transform.parent.GetChild(1).transform.position = obj.transform.parent.GetChild(9).transform.position;
            obj.transform.parent.GetChild(2).transform.position = obj.transform.parent.GetChild(10).transform.position;
        }
        else
        {
            obj.SetActive(true);
            obj.transform.parent.GetChild(0).transform.position = obj.transform.parent.GetChild(5).transform.position;
            obj.transform.parent.GetChild(1).transform.position = obj.transform.parent.GetChild(6).transform.position;
            obj.transform.parent.GetChild(2).transform.position = obj.transform.parent.GetChild(7).transform.position;
        }
    }

    public void EnableZoom(bool b)
    {
        // Writes the static zoomEnabled directly, and only when a TouchController instance exists.
        if (TouchController.instance != null)
        {
            TouchController.zoomEnabled = b;
        }
    }

    public void UseOnDisable()
    {
        // Fires the onDisable listeners without disabling the object.
        onDisable.Invoke();
    }

    public void CheckIfNotFinished()
    {
        // Calls SetDelay(0f) only while stepsDone[1] is false.
        if (!HintWithAssets.instance.stepsDone[1])
        {
            HintWithAssets.instance.SetDelay(0f);
        }
    }
}
