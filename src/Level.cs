/*
 * Drives one playable level. Start, or Test, which repeats that setup and also restores the
 * starting points, does the setup: it picks room ambience, resets shared static flags, wires the
 * win screens from LevelController and derives the rate at which points drain. Update then counts
 * time while LevelUI is active and drains points past maxTime, down to a floor of 50. FinishLevel
 * runs once per opened door: it fires onFinishLevel, adjusts the hint buttons, submits the score
 * and starts FinishLevelSynchorization, which opens the door and shows toNextLvl. ToYouWinScreen
 * shows points and logs completion on a first clear, and GoToNextLvl moves on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so with more than one Level alive the last one awakened wins.
	/// </summary>
	public static Level instance;

	/// <summary>
	/// Compared with Equals, so it must match the room strings in Start, Test,
	/// FinishLevelSynchorization and CheckMusic exactly, case included; an unmatched value gets no
	/// ambience and only a log from CheckMusic.
	/// </summary>
	public string room;
	public int id;
	/// <summary>
	/// Limited to 0 through 10 in the inspector and handed to ArrowToHelp.StartCountingTimeForHelp
	/// by StartTimer.
	/// </summary>
	[Range(0,10)]
	public int tezina;

	public GameObject door;
	private GameObject youWinScreen;
	private GameObject pointsScreen;
	private Text youWinPoints;
	private GameObject wellDoneScreen;

	/// <summary>
	/// Stays hidden until FinishLevelSynchorization activates it 0.3 s after the door animation
	/// starts.
	/// </summary>
	public GameObject toNextLvl;
	/// <summary>
	/// Seconds FinishLevelSynchorization waits after YouWinHelper.CheckAd before playing the door
	/// animation.
	/// </summary>
	public float enebleToNextLvlAfter;

	/// <summary>
	/// Invoked once by FinishLevel; its persistent listeners can be switched by index with
	/// ActivateListenerOnFinish and DeactivateListenerOnFinish.
	/// </summary>
	public UnityEngine.Events.UnityEvent onFinishLevel;

	/// <summary>
	/// Current score; Update drains it after maxTime, and FinishLevel and ToYouWinScreen read it as
	/// an int, dropping the fraction.
	/// </summary>
	public float points;
	/// <summary>
	/// Seconds of play before points start draining. Keep it below zeroPointsTime: at equal values
	/// the rate divisor is zero and the float rate becomes infinite, and above it the rate is
	/// negative.
	/// </summary>
	public float maxTime;
	/// <summary>
	/// Overwritten with 600 in Start and Test, so a value set in the inspector is not used for the
	/// rate.
	/// </summary>
	public float zeroPointsTime;
	/// <summary>
	/// Set to 30 in Start and Test and passed to UpdatePointsAndProgress on a first completion.
	/// </summary>
	private int coins;

	/// <summary>
	/// Static, so every Level shares it; Start and Test clear it, FinishLevel sets it, and Update
	/// mirrors it onto the skip button each frame.
	/// </summary>
	public static bool doorOpened;

    public static string roomString;
    /// <summary>
    /// Appended after the point count in the win text.
    /// </summary>
    public static string pointsText;

    bool startTimer = false;
	/// <summary>
	/// When true, Update stops draining; set by TimerFinish, by FinishLevel, or by
	/// StartTimer(false).
	/// </summary>
	bool finished = false;

	/// <summary>
	/// Points lost per second once timePass passes maxTime.
	/// </summary>
	float pointsPerSecound;
	public float timePass;

	private Animator doorAnimator;
	
	/// <summary>
	/// Holds the colliders that DisableTouch or DisableTouchFor switched off, for EnableTouch to
	/// restore; null until one of them runs.
	/// </summary>
	private List<Collider> colliders;

    private GameObject winScreen;

    public static Camera levelCamera;
    /// <summary>
    /// Reported with the level-start event and cleared once that event is sent.
    /// </summary>
    public static bool restarted = false;

    /// <summary>
    /// Captured in Awake before any drain, so Test can put points back to the inspector value.
    /// </summary>
    private float startPoints;

    private void Awake()
    {
        instance = this;
        startPoints = points;
    }

    /// <summary>
    /// Per instance: keeps the level-start event to one per Level object even if CheckLvlStarted
    /// schedules the check again.
    /// </summary>
    private bool lvlStarted = false;

    /// <summary>
    /// Cleared at each level setup and reported in the level-end event.
    /// </summary>
    public static bool askUsUsed = false;

    /// <summary>
    /// Repeats Start's setup and, unlike Start, restores points from startPoints before deriving
    /// pointsPerSecound, so a replay starts from the full score.
    /// </summary>
    public void Test()
    {     
            // roomString is static, so it tracks the room of whichever Level ran setup last.
            roomString = room;
            if (room.Equals("Basta"))
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.BASTA_BACKGROUND);
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GARDEN_BIRDS);
            }
            if (room.Equals("Istorija"))
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HISTORY_FAN);
            }
            if (room.Equals("Muzicko"))
            {
                StartCoroutine(MetronomDelay());
            }
            if (room.Equals("Hemija"))
            {
                Debug.Log(gameObject.name);
                // Compares the instantiated object's name, so this extra sound depends on the
                // object being named 61 with Instantiate's (Clone) suffix.
                if (gameObject.name.Equals("61(Clone)"))
                {
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GORIONIK);
                }
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HEMIJA_POTION_BOILING);
            }
            if (room.Equals("Informatika"))
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.INFORMATIKA_MOUSE_CLICK);
            }
            if (room.Equals("Fizicko"))
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GYM_ROPE);
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GYM_RINGS);

                // Only Fizicko sets these exposed mixer parameters to 0; every other room sets
                // both to -80, so one branch runs on every setup.
                SoundsController.soundsController.mixer.SetFloat("reverb", 0f);
                SoundsController.soundsController.mixer.SetFloat("sendLevel", 0f);
            }
            else
            {
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                SoundsController.soundsController.mixer.SetFloat("sendLevel", -80);
            }
            if (room.Equals("Kantina"))
            {
                if (gameObject.name.Equals("91(Clone)"))
                {
                    // Checked first so a hum that is already playing is not restarted.
                    if (!SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.ELECTRICAL_HUM].Clip.isPlaying)
                        SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.ELECTRICAL_HUM].Clip.Play();              
               
                }
                if (gameObject.name.Equals("27(Clone)"))
                {
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_1);
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_2);
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_3);
                }
            }
     
        if (ArrowToHelp.instance != null)
        {
            ArrowToHelp.instance.RestartTimeForHelp();
        }

        zeroPointsTime = 600;
        LevelController.hintUsed = false;
        askUsUsed = false;
        if (LevelController.instance.LevelUI.activeInHierarchy)
        {
            // Reaches the coin label by child position, child 5 and then its child 1, so
            // reordering LevelUI's children breaks this lookup.
            PlayerPrefsController.instance.LoadCoins(LevelController.instance.LevelUI.transform.GetChild(5).transform.GetChild(1).gameObject.GetComponent<Text>());
            // CancelInvoke with no name drops every pending Invoke on this component, including
            // HidePointerWhenPresent and EnableZoom, before the start check is rescheduled. When
            // LevelUI is inactive nothing is scheduled here, and CheckLvlStarted has to do it
            // later.
            CancelInvoke();
            Invoke("CheckingLvlStarted", 1.5f);
        }

        // Zoom is allowed only while LevelUI is showing.
        TouchController.zoomEnabled = LevelController.instance.LevelUI.activeInHierarchy;

        doorOpened = false;
        levelCamera = GetComponentInChildren<Camera>();
        youWinScreen = LevelController.instance.youWinScreen;
        pointsScreen = LevelController.instance.pointsScreen;
        youWinPoints = LevelController.instance.winPoints.GetComponent<Text>();
        wellDoneScreen = LevelController.instance.wellDoneScreen;

        coins = 30;
       

        LevelController.instance.useHintBtn.interactable = true;
        LevelController.instance.useSkipBtn.interactable = true;

        Debug.Log("RASPORED NIVOA Test currentLevelID=" + LevelController.currentLevelID);
        // Uses LevelController.currentLevelID, while CheckingLvlStarted and ToYouWinScreen look up
        // the index by this Level's id.
        var indexForBackPack = RasporedNivoa.instance.UzmiIndexPoID(LevelController.currentLevelID);
        PlayerPrefs.SetInt("lastPlayed", indexForBackPack);

        timePass = 0;
        points = startPoints;
        doorAnimator = door.GetComponent<Animator>();
        // Example: points 1000, maxTime 100 and zeroPointsTime 600 give 1000 / 500 = 2 points per
        // second, so points fall below 51 at about 575 s, where TimerFinish pins them at 50.
        pointsPerSecound = points / (zeroPointsTime - maxTime);

        // Turns input back on after ToYouWinScreen switched it off.
        TouchController.instance.enabled = true;
        AssetItemMouseController.counter = 0;
    }

    

    /// <summary>
    /// Same setup as Test, except that points is not reset from startPoints, so the level runs with
    /// whatever points holds when the object starts.
    /// </summary>
    void Start()
	{

        roomString = room;
        if (room.Equals("Basta"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.BASTA_BACKGROUND);
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GARDEN_BIRDS);
        }
        if (room.Equals("Istorija"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HISTORY_FAN);
        }
        if (room.Equals("Muzicko"))
        {
            StartCoroutine(MetronomDelay());
        }
        if (room.Equals("Hemija"))
        {
            Debug.Log(gameObject.name);
            if (gameObject.name.Equals("61(Clone)"))
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GORIONIK);
            }
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HEMIJA_POTION_BOILING);
        }
        if (room.Equals("Informatika"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.INFORMATIKA_MOUSE_CLICK);
        }
        if (room.Equals("Fizicko"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GYM_ROPE);
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GYM_RINGS);

            SoundsController.soundsController.mixer.SetFloat("reverb", 0f);
            SoundsController.soundsController.mixer.SetFloat("sendLevel", 0f);
        }
        else
        {
            SoundsController.soundsController.mixer.SetFloat("reverb", -80);
            SoundsController.soundsController.mixer.SetFloat("sendLevel", -80);
        }
        if (room.Equals("Kantina"))
        {
            if (gameObject.name.Equals("91(Clone)"))
            {
                if (!SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.ELECTRICAL_HUM].Clip.isPlaying)
                {
                    SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.ELECTRICAL_HUM].Clip.Play();
                }
            }
            if (gameObject.name.Equals("27(Clone)"))
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_1);
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_2);
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_3);
            }
        }

        if(ArrowToHelp.instance!= null)
        {
            ArrowToHelp.instance.RestartTimeForHelp();
        }
        
        zeroPointsTime = 600;
        LevelController.hintUsed = false;
        askUsUsed = false;
        if (LevelController.instance.LevelUI.activeInHierarchy)
        {
            PlayerPrefsController.instance.LoadCoins(LevelController.instance.LevelUI.transform.GetChild(5).transform.GetChild(1).gameObject.GetComponent<Text>());
            CancelInvoke();
            Invoke("CheckingLvlStarted", 1.5f);
        }

        TouchController.zoomEnabled = LevelController.instance.LevelUI.activeInHierarchy;

		doorOpened = false;
		levelCamera = GetComponentInChildren<Camera>();
		youWinScreen = LevelController.instance.youWinScreen;
        pointsScreen = LevelController.instance.pointsScreen;
        youWinPoints = LevelController.instance.winPoints.GetComponent<Text>();
        wellDoneScreen = LevelController.instance.wellDoneScreen;

		coins = 30;
       
  
        LevelController.instance.useHintBtn.interactable = true;
        LevelController.instance.useSkipBtn.interactable = true;

        Debug.Log("RASPORED NIVOA Start currentLevelID=" + LevelController.currentLevelID);
        var indexForBackPack = RasporedNivoa.instance.UzmiIndexPoID(LevelController.currentLevelID);
        PlayerPrefs.SetInt("lastPlayed", indexForBackPack);

        timePass = 0;
		doorAnimator = door.GetComponent<Animator>();
		pointsPerSecound = points / (zeroPointsTime - maxTime);

        TouchController.instance.enabled = true;
        AssetItemMouseController.counter = 0;
    }

    private IEnumerator delay(float delay, SoundsController.SOUND_IDS sound)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log(sound);
        SoundsController.soundsController.PlaySound(sound);
    }

    /// <summary>
    /// Public entry for scheduling the start check when LevelUI becomes active after setup; like
    /// setup, it cancels every pending Invoke first.
    /// </summary>
    public void CheckLvlStarted()
    {
        CancelInvoke();
        Invoke("CheckingLvlStarted", 1.5f);
    }

    private void CheckingLvlStarted()
    {
        // Does nothing if LevelUI is still hidden at the 1.5 s mark, and then another
        // CheckLvlStarted call is needed.
        if (!lvlStarted && LevelController.instance.LevelUI.activeInHierarchy)
        {
            lvlStarted = true;
            Debug.Log("flurry event level start id=" + (id + 1) + ", restarted=" + restarted);
            var indexForBackPack = RasporedNivoa.instance.UzmiIndexPoID(id);
            // Sends the one-based schedule index, not the id + 1 that the log line prints.
            CommunicationController.communicationController.LogEventUsingFlurryLevelStart((indexForBackPack+1), restarted);
            restarted = false;
        }

    }

    void Update()
	{
		if (!finished)
		{
            // Time advances only while LevelUI is active, so hiding it pauses the drain.
            if (LevelController.instance.LevelUI.activeInHierarchy)
            {
                timePass += Time.deltaTime;
                if (timePass > maxTime)
                {
                    // Below 51, TimerFinish stops further draining and pins points at 50;
                    // otherwise points drop by the rate times frame time, for example about 0.033
                    // per frame at 2 points per second and 60 fps.
                    points = points < 51 ? TimerFinish() : points -= pointsPerSecound * Time.deltaTime;
                }
            }
		}
        // Runs every frame whatever finished holds, so the skip button stays disabled once the
        // door is open.
        if (doorOpened)
        {
            if (HintWithAssets.instance != null)
            {
                HintWithAssets.instance.SetSkipBtnInteractive(false);
            }
        } else
        {
            if (HintWithAssets.instance != null)
            {
                HintWithAssets.instance.SetSkipBtnInteractive(true);
            }
        }
	}

	float TimerFinish()
	{
		finished = true;
		return 50;
	}

	/// <summary>
	/// finished is set to the opposite of b, so StartTimer(false) freezes the drain and
	/// StartTimer(true) resumes it; ArrowToHelp.instance must exist, because it is not null-checked
	/// here.
	/// </summary>
	public void StartTimer(bool b)
	{
		startTimer = b;
		finished = !b;
		ArrowToHelp.instance.StartCountingTimeForHelp(b, tezina);
	}

	/// <summary>
	/// The argument goes straight to CoinsPlus, and this method adds nothing of its own.
	/// </summary>
	public void AddCoins(int index)
	{
		PlayerPrefsController.instance.CoinsPlus(index);
	}

    public void TutorialEnd()
    {
        LevelController.instance.TutorialEnd();
    }

    public void End()
    {
        LevelController.instance.CheckLastLevel();
    }

    public void FinishLevel()
	{
		// doorOpened is static and is cleared only by setup, so repeat calls from any Level return
		// here until the next level starts.
		if (doorOpened)
			return;
		doorOpened = true;
		finished = true;

		// Listeners run before the hint buttons and zoom change below.
		onFinishLevel.Invoke();

		if (GetComponent<HintWithAssets>() != null && GetComponent<HintWithAssets>().pointerAtEnd)
		{
			HintWithAssets.useHintBtn.interactable = true;
		}
        if (GetComponent<HintWihtAssetLIST>() != null && GetComponent<HintWihtAssetLIST>().pointerAtEnd)
        {
            HintWihtAssetLIST.useHintBtn.interactable = true;
        }
        // Checked after pointerAtEnd, so a component with both flags set leaves the hint button
        // disabled.
        if (GetComponent<HintWithAssets>() != null && GetComponent<HintWithAssets>().playHint)
        {
            HintWithAssets.useHintBtn.interactable = false;
        }
        if (GetComponent<HintWihtAssetLIST>() != null && GetComponent<HintWihtAssetLIST>().playHint)
        {
            HintWihtAssetLIST.useHintBtn.interactable = false;
        }

        // Called twice on TouchController, the second time with 0.75.
        TouchController.instance.ZoomOutAndDisableZoom();
        TouchController.instance.ZoomOutAndDisableZoom(0.75f);
        if (HintWithAssets.instance != null)
        {
            HintWithAssets.instance.SetDoneExceptLast();
        }

        StartCoroutine(FinishLevelSynchorization());

        // Submits the score truncated to an int at the moment of finishing, before ToYouWinScreen
        // can replace it.
        CommunicationController.communicationController.InsertUserScoreToFirebase("level_" + (id + 1), (int)points);
    }

    /// <summary>
    /// Fade time in seconds that CheckMusic passes to PlayMusicFadeOut.
    /// </summary>
    private float soundDelay = 2f;
    public void StopAllSoundsIgnore()
    {
        SoundsController.soundsController.StopAllSoundsIgnore();
    }

    IEnumerator FinishLevelSynchorization()
    {
        YouWinHelper.instance.CheckAd();
        yield return new WaitForSeconds(enebleToNextLvlAfter);

        doorAnimator.Play("openDoor");
        CheckMusic();
        // Random.Range with int bounds excludes the upper one, so this is 0 or 1 and picks
        // DOOR_OPENED_2 or DOOR_OPENED_1 with equal odds; Fizicko always plays its own sound
        // instead.
        var randomMelody = Random.Range(0, 2);

        Debug.Log("DOOR ANIMATION");

        if (room.Equals("Fizicko"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DOOR_OPEN_FIZICKO);
        }
        else if(randomMelody == 1)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DOOR_OPENED_1);
        }
        else
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DOOR_OPENED_2);
        }
        // Staggered waits: toNextLvl appears 0.3 s after the door sound, then MELODY_ENDING plays
        // 0.4 s later.
        yield return new WaitForSeconds(0.3f);
        toNextLvl.SetActive(true);
        yield return new WaitForSeconds(0.4f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MELODY_ENDING);
    }

    public void ToYouWinScreen()
    {

        Debug.Log("RASPORED NIVOA ToYouWinScreen id=" + id);
        var indexForBackPack = RasporedNivoa.instance.UzmiIndexPoID(id);
        // A negative stored score means the level has no score yet; only then are points shown,
        // and otherwise the well-done screen appears without points.
        if (PlayerPrefsX.GetIntArray("points")[indexForBackPack] < 0)
        {
            //koristiti za testiranje zbog malih tezina
            if (id < 4)
                points = 1000;
            // For ids below 4, the shown and saved points are replaced by 1000.
            var printPoints = (int)points;
            youWinPoints.text = printPoints + " " + pointsText;

            LevelController.instance.SetText();
            wellDoneScreen.SetActive(false);
            pointsScreen.SetActive(true);
            if (PlayerPrefsController.instance != null)
            {
                Debug.Log("RASPORED NIVOA ToYouWinScreen id=" + id);
                indexForBackPack = RasporedNivoa.instance.UzmiIndexPoID(id);
                // Only exactly -1 triggers the end events and the save; other negative values
                // still show points but record nothing.
                if (PlayerPrefsX.GetIntArray("points")[indexForBackPack] == -1)
                {
                    Debug.Log("flurry event level end id=" + (id + 1) + ", hintUsed=" + LevelController.hintUsed + ", skipUsed=false, askUsUsed=" + askUsUsed + ", timePass=" + timePass);
                    CommunicationController.communicationController.LogEventUsingFlurryEndLevel((indexForBackPack+1), LevelController.hintUsed, false, askUsUsed, timePass);
                    string levelString = string.Empty;
                    // Zero-pads to three digits: levelN 7 gives l_007_level_complete, 42 gives
                    // l_042_level_complete, and 120 takes neither branch and gives
                    // 120_level_complete.
                    var levelN = indexForBackPack + 1;
                    if (levelN < 10)
                    {
                        levelString = "l_00";
                    }
                    else
                    {
                        if (levelN < 100)
                        {
                            levelString = "l_0";
                        }
                    }
                    levelString = levelString + levelN + "_level_complete";
                    CommunicationController.communicationController.LogEventUsingFirebase(levelString);
                    // Milestone list: levels 1 to 5 and levels 8, 10, 15, 20, 30, 40, 60, 80 and
                    // 99 also send level_N_completed.
                    if (levelN < 6 || levelN == 8 || levelN == 10 || levelN == 15 || levelN == 20 || levelN == 30 || levelN == 40 || levelN == 60 || levelN == 80 || levelN == 99)
                    {
                        CommunicationController.communicationController.LogEventUsingFirebase("level_" + levelN + "_completed");
                    }
                    if (levelN == 10 || levelN == 33)
                    {
                        // Only levels 10 and 33 send this event to AppsFlyer.
                        CommunicationController.communicationController.LogEventUsingAppsflyer("level_" + levelN + "_completed");
                    }

                    // Saved under id, not under the schedule index used for the stored-points
                    // lookup above.
                    PlayerPrefsController.instance.UpdatePointsAndProgress(id, points, coins);
                }
            }
        }
        else
        {
            wellDoneScreen.SetActive(true);
            pointsScreen.SetActive(false);
        }
        // Blocks level input while the win screen is up; setup turns it back on.
        TouchController.instance.enabled = false;
        youWinScreen.SetActive(true);

        if(HintWithAssets.instance != null)
        {
            // Marks the final hint step as done.
            HintWithAssets.instance.SetStepDone(HintWithAssets.instance.steps.Length-1);
        }
        Invoke("HidePointerWhenPresent", .02f);

    }

    void HidePointerWhenPresent()
    {
        // Polls every 0.02 s until an active object tagged pointerKlik exists, then hides it and
        // stops rescheduling.
        if(GameObject.FindGameObjectWithTag("pointerKlik") != null)
        {
            GameObject.FindGameObjectWithTag("pointerKlik").SetActive(false);
        } else
        {
            Invoke("HidePointerWhenPresent", .02f);
        }
    }

    public void GoToNextLvl()
	{
        LevelController.instance.LevelUI.GetComponent<OnStart>().onEnable.Invoke();
        // nextLevel itself moves currentLevelID on to the next level.
        Camera.main.GetComponent<LevelController>().nextLevel();
    }

	/// <summary>
	/// Disables only colliders that were enabled, so colliders that were already off stay off after
	/// the wait, and destroyed ones are skipped; it shares the colliders list with DisableTouch and
	/// EnableTouch.
	/// </summary>
	public IEnumerator DisableTouchFor(float secounds)
	{
		colliders = new List<Collider>();
		var allColliders = transform.GetComponentsInChildren<Collider>();
		foreach (var collider in allColliders)
		{
			if (collider.enabled)
			{
				colliders.Add(collider);
                collider.enabled = false;
			}
		}
		yield return new WaitForSeconds(secounds);
		foreach (var collider in colliders)
		{
            if(collider != null)
            collider.enabled = true;
		}
	}

    IEnumerator MetronomDelay()
    {
        Debug.Log("MUZICKO Uso");
        // Realtime wait, so it ignores Time.timeScale.
        yield return new WaitForSecondsRealtime(.4f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MUSIC_ART_METRONOME);
        Debug.Log("MUZICKO Posle");
    }

	/// <summary>
	/// Pair each call with EnableTouch before calling again: a second call records only colliders
	/// that are still enabled and replaces the list, so the earlier ones would not be restored.
	/// </summary>
	public void DisableTouch()
	{
		colliders = new List<Collider>();
		var allColliders = transform.GetComponentsInChildren<Collider>();
		foreach (var collider in allColliders)
		{
			if (collider.enabled)
			{
				colliders.Add(collider);
				collider.enabled = false;
			}
		}
	}

	/// <summary>
	/// DisableTouch or DisableTouchFor must have run first, because colliders is null until then.
	/// </summary>
	public void EnableTouch()
	{
		foreach (var collider in colliders)
		{
            if (collider != null)
                collider.enabled = true;
		}
	}

	public void ActivateListenerOnFinish(int index)
	{
		// RuntimeOnly lets the persistent listener at this index fire in play mode, and Off mutes
		// it.
		onFinishLevel.SetPersistentListenerState(index, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
	}

	public void DeactivateListenerOnFinish(int index)
	{
		onFinishLevel.SetPersistentListenerState(index, UnityEngine.Events.UnityEventCallState.Off);
	}

	public void SetZoom(bool b)
	{
		TouchController.instance.SetZoomEnabled(b);
	}

	public void SetZoomTrueDelay(float delay)
	{
		// Invoke goes by name, so renaming EnableZoom breaks this without a compile error.
		Invoke("EnableZoom", delay);
	}

	void EnableZoom()
	{
		TouchController.instance.SetZoomEnabled(true);
	}

    void CheckMusic()
    {
        // Maps the room string to its MusicController.Room with the soundDelay fade; Geografija,
        // Biblioteka, Biologija, Matematika and Likovno get music here but no ambience in setup,
        // and an unknown room only logs.
        switch (room)
        {
            case "Informatika":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Informatika, soundDelay);
                break;
            case "Geografija":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Geografija, soundDelay);
                break;
            case "Basta":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Basta, soundDelay);
                break;
            case "Biblioteka":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Biblioteka, soundDelay);
                break;
            case "Biologija":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Biologija, soundDelay);
                break;
            case "Matematika":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Matematika, soundDelay);
                break;
            case "Fizicko":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Fizicko, soundDelay);
                break;
            case "Likovno":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Likovno, soundDelay);
                break;
            case "Muzicko":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Muzicko, soundDelay);
                break;
            case "Hemija":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Hemija, soundDelay);
                break;
            case "Kantina":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Kantina, soundDelay);
                break;
            case "Istorija":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Istorija, soundDelay);
                break;
            default:
                Debug.Log("ERROR ROOM NAME NOT SET");
                break;
        }
    }

    private static Dictionary<string, int> vw;
}
