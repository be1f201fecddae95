/*
 * Loads, replaces and restarts level prefabs under one parent transform, and runs the win-screen,
 * hint, skip and room-music behaviour around them. A level is instantiated from Resources by its
 * id as a string and held in currentLvlInstance; ToLevel, nextLevel, DirectToNextLevel and
 * RestartLevel swap that instance in place, while DestroyCurrentNextDeactiveLvl followed by
 * InstantiateNextLvl builds the next level into nextLvlInstance first and promotes it later. The
 * static currentLevelID and hintUsed are shared with other scripts, and RasporedNivoa converts
 * between level ids and their ordinal positions. Several swaps schedule delay 0.02 s later to
 * start the level's hint or start actions and resume room music, and UseHint and UseSkip decrement
 * counters kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Scene-level controller reached through the static instance field; most methods assume
/// currentLvlInstance holds a live level with a Level component.
/// </summary>
public class LevelController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if two controllers exist the one that awoke last wins.
    /// </summary>
    public static LevelController instance;

	/// <summary>
	/// Every instantiated level is reparented here; assigning transform.parent keeps the object's
	/// world position.
	/// </summary>
	public Transform parentForlRooms;
    public Button useHintBtn;
    public Button useSkipBtn;
    public Button YouWinButton;
    public Text percentTextField;
    public GameObject youWinScreen;
    public GameObject winPoints;
    public GameObject pointsScreen;
    public GameObject wellDoneScreen;
    public GameObject LevelUI;
    public GameObject LevelUIDialogs;
    public GameObject MainCanvas;
    public GameObject levelText;
    public GameObject continueWinScreenBtn;
    public Camera TouchCamera;
    /// <summary>
    /// Holds a level id, which is also the Resources prefab name; SetText converts it to a position
    /// with UzmiIndexPoID, while Update shows it plus one without converting.
    /// </summary>
    public static int currentLevelID;
	private GameObject currentLvlInstance;
    public GameObject SelectStatePrefab;
    /// <summary>
    /// Set to true by UseHint when a hint is charged and reported by UseSkip's end-level event;
    /// nothing in this class resets it.
    /// </summary>
    public static bool hintUsed;
    
	/// <summary>
	/// SetText joins these pieces as percentText3, a space, the 1-based position, ": ", then
	/// percentText1, percentText and percentText2.
	/// </summary>
	public static string percentText;
	public static string percentText1;
	public static string percentText2;
	public static string percentText3;

    /// <summary>
    /// Built by Instantianting, then activated and promoted to currentLvlInstance by Destroing,
    /// which clears it again.
    /// </summary>
    private GameObject nextLvlInstance;
    /// <summary>
    /// One-shot flag read by ToLevel: when true the id argument is converted with UzmiIDPoIndexu
    /// before being stored; ToLevel resets it to false on every call.
    /// </summary>
    public static bool transformGivenID;

    /// <summary>
    /// Passed as the delay argument to PlayMusicForCurrentRoom when room music starts.
    /// </summary>
    public float musicFadeInDelay;
    public float musicFadeOutDelay = 1f;

    /// <summary>
    /// Rebuilt on every toast call; element order must match the language switch cases, with
    /// English at index 0 as the fallback.
    /// </summary>
    string[] ToastMsgComplete;
    string[] ToastMsgToPassLevel;
    /// <summary>
    /// Holds the toast text chosen by the most recent call to either toast method.
    /// </summary>
    private string current;

    public void SetText()
    {
        // Example: if UzmiIndexPoID returns 4 for the current id, the label shows 5 after
        // percentText3.
        int realID = RasporedNivoa.instance.UzmiIndexPoID(LevelController.currentLevelID);

        percentTextField.text = percentText3 + " " + (realID + 1) + ": " + percentText1 + percentText + percentText2;
	}

    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Destroys any current level, records the new id and loads the prefab, then silences sounds
    /// and starts the room's music.
    /// </summary>
    public void ToLevel(int id)
    {
		if (currentLvlInstance != null)
        {
			Destroy(currentLvlInstance);
        }
        
        // With the flag set and id 5, currentLevelID becomes UzmiIDPoIndexu(5); without it,
        // currentLevelID becomes 5 as given.
        currentLevelID = transformGivenID == true ? RasporedNivoa.instance.UzmiIDPoIndexu(id) : id;
        transformGivenID = false;

        // The prefab name is always taken from UzmiIDPoIndexu(id), whatever the flag was.
        int realID = RasporedNivoa.instance.UzmiIDPoIndexu(id);
        // Resources.Load returns null when no prefab has that name, and instantiating null throws,
        // so the converted id must name an existing prefab.
        currentLvlInstance = Instantiate(Resources.Load(realID.ToString(), typeof(GameObject))) as GameObject;
		currentLvlInstance.transform.parent = parentForlRooms;
		currentLvlInstance.SetActive(true);
        // CheckBackgroundMusic reads the Level component of currentLvlInstance, so it has to run
        // after the new instance is assigned.
        SoundsController.soundsController.StopAllSoundsIgnore();
        CheckBackgroundMusic();
        Debug.Log("TO LEVEL");
    }

    /// <summary>
    /// Turns off all persistent onDisable listeners of the win screen's OnStart and switches the
    /// continue button from listener 0 to listener 3; CheckLastLevelReturn reverses both. The
    /// indices follow the order in which listeners were assigned in the Inspector.
    /// </summary>
    public void CheckLastLevel()
    {
		for (int i = 0; i < youWinScreen.GetComponent<OnStart>().onDisable.GetPersistentEventCount(); i++)
        {
		    youWinScreen.GetComponent<OnStart>().onDisable.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.Off);
		}
		continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
		continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
	}

	/// <summary>
	/// Restores the win-screen listeners to RuntimeOnly, which in a player means they fire
	/// normally, and gives the continue button back to listener 0 instead of 3.
	/// </summary>
	public void CheckLastLevelReturn()
	{
		for (int i = 0; i < youWinScreen.GetComponent<OnStart>().onDisable.GetPersistentEventCount(); i++)
        {

		    youWinScreen.GetComponent<OnStart>().onDisable.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
		}

		continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
		continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(3, UnityEngine.Events.UnityEventCallState.Off);
	}

	/// <summary>
	/// Re-enables the win-screen onDisable listeners and makes the continue button use listener 0
	/// rather than listener 1, the opposite of TutorialEnd.
	/// </summary>
	public void TutorialReturn()
	{
        Debug.Log("TutorialReturn");
        for (int i = 0; i < youWinScreen.GetComponent<OnStart>().onDisable.GetPersistentEventCount(); i++)
        {
		    youWinScreen.GetComponent<OnStart>().onDisable.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
		}
		continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
		continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.Off);
	}

	public void TutorialEnd()
	{
        // GetInt returns 0 for a missing key, so this block runs only until the first call stores
        // 1; later calls change nothing.
        if (PlayerPrefs.GetInt("tutorialDone") == 0)
        {
            PlayerPrefs.SetInt("tutorialDone", 1);

            Debug.Log("TutorialEnd");
            for (int i = 0; i < youWinScreen.GetComponent<OnStart>().onDisable.GetPersistentEventCount(); i++)
            {
                youWinScreen.GetComponent<OnStart>().onDisable.SetPersistentListenerState(i, UnityEngine.Events.UnityEventCallState.Off);
            }
       
            continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
            continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        }
	}

    /// <summary>
    /// Enabling or disabling the OnStart component switches its enable and disable callbacks on the
    /// win screen.
    /// </summary>
    public void YouwinScreenOnStart(bool b)
    {
        youWinScreen.GetComponent<OnStart>().enabled = b;
    }

    void Update()
    {
        // Runs every frame, so the label follows any change to currentLevelID without explicit
        // refresh calls; id 7 shows as "Level : 8".
        int realID = currentLevelID+1;
        levelText.GetComponent<Text>().text = "Level : " + realID;
    }

    /// <summary>
    /// Advances to the id after the current one, replaces the level instance and starts its timer;
    /// unlike DirectToNextLevel it also fires LevelUI's onEnable event by hand.
    /// </summary>
    public void nextLevel()
    {
        LevelUI.GetComponent<OnStart>().onEnable.Invoke();
        currentLevelID = RasporedNivoa.instance.UzmiSledeci(currentLevelID);
        // Destroy takes effect at the end of the frame, so the old and new levels briefly exist
        // together.
        Destroy(currentLvlInstance);
        // The prefab is loaded by level id, as in ToLevel; an id above 99 wraps to resource "0".
        int realID = LevelController.currentLevelID;
        if (realID > 99)
        {
            realID = 0;
        }

        currentLvlInstance = Instantiate(Resources.Load(realID.ToString(), typeof(GameObject))) as GameObject;
        currentLvlInstance.transform.parent = parentForlRooms;
		currentLvlInstance.SetActive(true);
        // Starts the timer on the newly loaded level's Level component.
        StartTimer(true);
    }

    /// <summary>
    /// Forwards b to the current level's timer; when b is false it also calls Pressed on
    /// HintWithAssets.instance.bc, provided both are present.
    /// </summary>
    public void StartTimer(bool b)
    {
		currentLvlInstance.GetComponent<Level>().StartTimer(b);

        if (b == false)
        {
            if (HintWithAssets.instance != null)
            {
                if (HintWithAssets.instance.bc != null)
                {
                    HintWithAssets.instance.bc.Pressed();
                }
            }
        }
    }

    /// <summary>
    /// Skip path: marks the current level as skipped in saved progress if it has no score yet, then
    /// loads the next level the same way nextLevel does.
    /// </summary>
    public void DirectToNextLevel()
    {
        int realID = RasporedNivoa.instance.UzmiIndexPoID(currentLevelID);

        // Example: current id 12 at position 7 with pointsArray[7] equal to -1 records -2 points
        // through UpdatePointsAndProgress for UzmiIDPoIndexu(7), which converts the position back
        // to an id.
        if (PlayerPrefsController.instance.pointsArray[realID] < 0)
        {
            int id = RasporedNivoa.instance.UzmiIDPoIndexu(realID);
            PlayerPrefsController.instance.UpdatePointsAndProgress(id, -2, 0);
        }

        currentLevelID = RasporedNivoa.instance.UzmiSledeci(currentLevelID);
        // From here realID holds an id, not a position, and is used directly as the prefab name.
        realID = currentLevelID;
        Destroy(currentLvlInstance);
        if (realID > 99)
        {
            realID = 0;
        }

        currentLvlInstance = Instantiate(Resources.Load(realID.ToString(), typeof(GameObject))) as GameObject;
        currentLvlInstance.transform.parent = parentForlRooms;
        currentLvlInstance.SetActive(true);
        StartTimer(true);
    }

    /// <summary>
    /// Moves currentLevelID to the next id and starts building that level in a coroutine, while the
    /// level on screen stays in currentLvlInstance until InstantiateNextLvl swaps them.
    /// </summary>
    public void DestroyCurrentNextDeactiveLvl()
    {
        int realID2 = RasporedNivoa.instance.UzmiIndexPoID(currentLevelID);

        currentLevelID = RasporedNivoa.instance.UzmiSledeci(currentLevelID);
        realID2 = RasporedNivoa.instance.UzmiIndexPoID(currentLevelID);

        // When the next id's position is above 99, the id at position 0 is used, so play wraps to
        // the first level.
        if (realID2 > 99)
        {
            currentLevelID = RasporedNivoa.instance.UzmiIDPoIndexu(0);
        }

        StartCoroutine(Instantianting());
        
    }

    /// <summary>
    /// Creates the next level into nextLvlInstance, shows an interstitial tagged "NEXT_LEVEL",
    /// parents the level, then runs the hint start logic shared with delay.
    /// </summary>
    IEnumerator Instantianting()
    {
        nextLvlInstance = Instantiate(Resources.Load(currentLevelID.ToString(), typeof(GameObject))) as GameObject;

        while (nextLvlInstance == null)
        {
            Debug.Log("stvaraaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
            yield return null;
        }
        
        CommunicationController.communicationController.ShowInterstitial("NEXT_LEVEL");
        // The new instance is only reparented here; activation and promotion to currentLvlInstance
        // happen later in Destroing.
        nextLvlInstance.transform.parent = parentForlRooms;

        Debug.Log("test_za_native ZAVRSIO Instantianting");
        // Tutorial case: HintWithAssets.instance exists, its tutorial flag is set, and the saved
        // points entry at that level's position is -1.
        if (HintWithAssets.instance != null && HintWithAssets.instance.tutorial && (PlayerPrefsX.GetIntArray("points")[RasporedNivoa.instance.UzmiIndexPoID(HintWithAssets.instance.gameObject.GetComponent<Level>().id)] == -1))
        {
            Debug.Log(gameObject.name);
            // Instantiate appends "(Clone)" to the prefab name, so these names match copies of
            // prefabs "2" and "63", which run doAtTheStart instead of an automatic hint.
            if (HintWithAssets.instance.gameObject.name == "2(Clone)" || HintWithAssets.instance.gameObject.name == "63(Clone)") // treci nivo
            {
                HintWithAssets.instance.doAtTheStart.Invoke();
            }
            else
            {
                HintWithAssets.instance.PlayHint();
            }

        }
        else if(HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name == "2(Clone)")
        {
            Debug.Log("Treci Nivo");
        }
        else if (HintWithAssets.instance != null)
        {
            HintWithAssets.instance.doAtTheStart.Invoke();
        }
    }

    public void CheckLvlStarted()
    {
        currentLvlInstance.GetComponent<Level>().CheckLvlStarted();
    }

    /// <summary>
    /// Requires nextLvlInstance to have been set by DestroyCurrentNextDeactiveLvl's coroutine;
    /// otherwise Destroing fails when it activates it.
    /// </summary>
    public void InstantiateNextLvl()
    {
        
        StartCoroutine(Destroing());
    }

    /// <summary>
    /// Hides and destroys the current level, activates the prepared one, promotes it to
    /// currentLvlInstance and schedules delay.
    /// </summary>
    IEnumerator Destroing()
    {
        currentLvlInstance.SetActive(false);
        while (currentLvlInstance.activeSelf)
        {
            Debug.Log("unistavaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
            yield return null;
        }
        Destroy(currentLvlInstance);

        // The prepared level becomes visible only after the old one is deactivated, so the two are
        // never shown together.
        nextLvlInstance.SetActive(true);
        currentLvlInstance = nextLvlInstance;
        nextLvlInstance = null;
        // Invoke finds the method by its name string, so renaming delay would silently stop this
        // call.
        Invoke("delay",0.02f);
    }

	/// <summary>
	/// Builds a fresh copy of the current id's prefab before destroying the old one, then restarts
	/// its timer, resets the camera and schedules delay.
	/// </summary>
	public void RestartLevel()
    {
        // This local variable shadows the static instance field within this method.
        GameObject instance = Instantiate(Resources.Load(currentLevelID.ToString(), typeof(GameObject))) as GameObject;
		instance.transform.parent = parentForlRooms;
        instance.SetActive(true);
        Destroy(currentLvlInstance);
        currentLvlInstance = instance;
        StartTimer(true);
        // Moves the main camera back to the world origin.
        Camera.main.transform.position = Vector3.zero;
        Invoke("delay",0.02f);
        // When a door was opened, all music is stopped and the room loop restarted; otherwise the
        // music keeps playing through the restart.
        if (Level.doorOpened)
        {
            MusicController._instance.StopAllCoroutines();
            MusicController._instance.TurnOffAllMusic();
            CheckBackgroundMusic();
            Debug.Log("RESTART DOOR OPENED");
        }
	}

	/// <summary>
	/// Sets Level.restarted, which Level code can read after a restart.
	/// </summary>
	public void SetLevelRestarted()
	{
		Level.restarted = true;
		Debug.Log("flurry event RestartLevel");
	}

    /// <summary>
    /// Scheduled 0.02 s after a level swap; runs the same tutorial, hint and start-action choice as
    /// Instantianting, then unmutes and resumes room music.
    /// </summary>
    void delay()
    {
        if (HintWithAssets.instance != null && HintWithAssets.instance.tutorial && (PlayerPrefsX.GetIntArray("points")[RasporedNivoa.instance.UzmiIndexPoID(HintWithAssets.instance.gameObject.GetComponent<Level>().id)] == -1))
        {
            // Prefabs "2" and "63" run doAtTheStart here as well, and every other tutorial level
            // plays a hint.
            if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name == "2(Clone)" || HintWithAssets.instance.gameObject.name == "63(Clone)") // treci nivo
            {
                HintWithAssets.instance.doAtTheStart.Invoke();
            }
            else
            {
                HintWithAssets.instance.PlayHint();
            }
        }
        else
        if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name == "2(Clone)")
        {
            Debug.Log("Treci Nivo");
        }
        else if (HintWithAssets.instance != null)
        {
            HintWithAssets.instance.doAtTheStart.Invoke();
        }

        MusicController._instance.UnmuteMusic();
        CheckBackgroundMusic();
    }

	/// <summary>
	/// Resumes the current level without reloading it: restarts its timer, resets the camera and
	/// brings music back, restarting the room loop only if a door was opened.
	/// </summary>
	public void RestartLevelBackBtn()
	{
        StartTimer(true);
        Camera.main.transform.position = Vector3.zero;
        
        if (Level.doorOpened)
        {
            MusicController._instance.StopAllCoroutines();
            MusicController._instance.TurnOffAllMusic();
            CheckBackgroundMusic();
        }

        MusicController._instance.UnmuteMusic();
    }

    /// <summary>
    /// Decides whether a hint can be given: the list-based hint component takes priority, otherwise
    /// HintWithAssets state selects between playing a hint and showing a toast. obj is hidden when
    /// a hint plays and shown when a toast explains why none was given.
    /// </summary>
    public void UseHint(GameObject obj)
    {
        if (HintWihtAssetLIST.instance != null)
        {
            HintWihtAssetLIST.instance.PlayHint();
            
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }
        else
        {
            // While a toast or hint is already playing, the player is told to finish the previous
            // hint, and the early return means no hint is charged.
            if (HintWithAssets.instance.playToastMsg || HintWithAssets.instance.playHint)
            {
                CallToastMsgComplete();
                if (obj != null)
                {
                    obj.SetActive(true);
                }
                else
                {
                    Debug.Log("NO HELP SCREEN GAMEOBJECT");
                }

                return;
            }
            // While not every hint step is done, the next hint plays.
            if (!HintWithAssets.instance.allDone)
            {
                HintWithAssets.instance.PlayHint();
                Debug.Log("JUST HINT");
                if (obj != null)
                {
                    obj.SetActive(false);
                }
                else
                {
                    Debug.Log("NO HELP SCREEN GAMEOBJECT");
                }
            }
            else if (Level.doorOpened && HintWithAssets.instance.pointerAtEnd)
            {
                Debug.Log("POINTER");
                HintWithAssets.instance.PlayHint();
                if (obj != null)
                {
                    obj.SetActive(false);
                }
                else
                {
                    Debug.Log("NO HELP SCREEN GAMEOBJECT");
                }
            }
            else
            {
                // Otherwise the player is told to finish the hinted actions or skip, and the
                // return leaves the hint count unchanged.
                CallToastMsgToPassLevel();
                if (obj != null)
                {
                    obj.SetActive(true);
                }
                else
                {
                    Debug.Log("NO HELP SCREEN GAMEOBJECT");
                }

                return;
            }
        }

		// Reached only after a hint has played; levels whose Level.instance.id is 3 are free.
		// Example: hintsLeft 5 becomes 4. This method does not read the count before charging, and
		// CheckLevelDialogs is where a zero count is checked.
		if (Level.instance.id != 3)
		{
            Debug.Log("-1 Hint");
            hintUsed = true;
            int hintsLeft = PlayerPrefs.GetInt("hintsLeft");
            PlayerPrefs.SetInt("hintsLeft", hintsLeft - 1);
        }
    }

    /// <summary>
    /// Picks the localized "complete the previous hint" text from PlayerPrefs "language" and sends
    /// it to CallToastMsgNoMoreHints.
    /// </summary>
    private void CallToastMsgComplete()
    {
        ToastMsgComplete = new string[]{
            "Complete the action from the previous hint to get a new one.", // ENG
            "Terminez l'action de l'indice précédent pour obtenir un nouvel indice.", // FRA
            "Completa la acción de la pista anterior para poder recibir una nueva.", // ESP
            "Completa a ação da dica anterior para obteres uma nova.", // POR
            "Completa l'azione del indizio precedente per ottenere un nuovo indizio.", // ITA
            "Vervollständigen Sie die Handlungen des vorherigen Ratschlags, um einen neuen zu erhalten.", // GER
            "Заверши действия предыдущей подсказки, чтобы получить новые.", // RUS
            "Yeni ipucu alabilmek için bir önceki ipucu hareketini tamamlayın.", // TUR
            "前回ヒントのアクションを完了して新しいヒントを入手しよう。", //JPN
            "새로운 힌트를 얻기 위해 이전 힌트에서 행동을 취하세요."}; // KOREAN

        // A missing key gives an empty string, which, like any unlisted language value, falls to
        // the English default.
        string language = (PlayerPrefs.HasKey("language") ? PlayerPrefs.GetString("language") : string.Empty);

        switch (language)
        {
            case "francis":
                current = ToastMsgComplete[1];
                break;

            case "espanol":
                current = ToastMsgComplete[2];
                break;

            case "portugales":
                current = ToastMsgComplete[3];
                break;

            case "italiano":
                current = ToastMsgComplete[4];
                break;

            case "deutsch":
                current = ToastMsgComplete[5];
                break;

            case "ruski":
                current = ToastMsgComplete[6];
                break;

            case "turkey":
                current = ToastMsgComplete[7];
                break;
            case "japanese":
                current = ToastMsgComplete[8];
                break;
            case "korean":
                current = ToastMsgComplete[9];
                break;
            default:
                current = ToastMsgComplete[0];
                break;
        }

        Debug.Log(current);
        CommunicationController.communicationController.CallToastMsgNoMoreHints(current);
    }

    /// <summary>
    /// Same selection as CallToastMsgComplete, but with the "complete every action or skip" text.
    /// </summary>
    private void CallToastMsgToPassLevel()
    {
        ToastMsgToPassLevel = new string[]{
             "To pass the level, complete every action suggested by hints, or use skip.", // ENG
             "Pour réussir le niveau, complétez toutes les actions suggérées par les indices ou utilisez l'option ignorer.", // FRA
             "Para pasar el nivel, completa cada acción sugerida por las pistas o usa la opción de Saltar.", // ESP
             "Para passares de nível, completa cada ação sugerida pelas dicas ou utiliza a opção saltar.", // POR
             "Per superare il livello, completa ogni azione suggerita dagli indizi, oppure usa l'opzione saltare.", // ITA
             "Um das Level zu beenden, schließen Sie jede durch die Ratschläge empfohlene Handlung ab oder nutzen Sie überspringen.", // GER
             "Чтобы пройти уровень, выполни все действия, предложенные подсказками, или используй пропуск.", // RUS
             "Seviyeyi geçmek için ipuclarının gösterdiği her hareketi gerçekleştirin ya da geç seçeneğini kullanın.", // TUR
             "レベルを通過するには、ヒントが提案するすべてのアクションを完了させましょう。", // JPN
             "이 레벨을 패스하려면, 힌트에서 제안한 모든 액션을 취하거나 건너뛰기를 이용해야 합니다."}; // KOREAN

        string language = (PlayerPrefs.HasKey("language") ? PlayerPrefs.GetString("language") : string.Empty);

        switch (language)
        {
            case "francis":
                current = ToastMsgToPassLevel[1];
                break;

            case "espanol":
                current = ToastMsgToPassLevel[2];
                break;

            case "portugales":
                current = ToastMsgToPassLevel[3];
                break;

            case "italiano":
                current = ToastMsgToPassLevel[4];
                break;

            case "deutsch":
                current = ToastMsgToPassLevel[5];
                break;

            case "ruski":
                current = ToastMsgToPassLevel[6];
                break;

            case "turkey":
                current = ToastMsgToPassLevel[7];
                break;

            case "japanese":
                current = ToastMsgToPassLevel[8];
                break;
            case "korean":
                current = ToastMsgToPassLevel[9];
                break;
            default:
                current = ToastMsgToPassLevel[0];
                break;
        }
        Debug.Log(current);
        CommunicationController.communicationController.CallToastMsgNoMoreHints(current);
    }

    /// <summary>
    /// Mirrors UseHint's decision without playing or charging anything: shows obj when a hint or
    /// toast is running or when no hint is available, and hides it otherwise.
    /// </summary>
    public void CheckLevelDialogs(GameObject obj)
    {
        if (HintWithAssets.instance.playToastMsg || HintWithAssets.instance.playHint)
        {
            if (obj != null)
            {
                obj.SetActive(true);
            }
            else
            {
                Debug.Log("NO HELP SCREEN GAMEOBJECT");
            }
            return;
        }

        // Unlike UseHint, this also requires hintsLeft to be nonzero; with zero hints left, obj is
        // hidden only if a door is open and the pointer-at-end flag is set.
        if (!HintWithAssets.instance.allDone && PlayerPrefs.GetInt("hintsLeft") != 0)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
            else
            {
                Debug.Log("NO HELP SCREEN GAMEOBJECT");
            }
        }
        else if (Level.doorOpened && HintWithAssets.instance.pointerAtEnd)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
            else
            {
                Debug.Log("NO HELP SCREEN GAMEOBJECT");
            }
        }
        else
        {
            if (obj != null)
            {
                obj.SetActive(true);
            }
            else
            {
                Debug.Log("NO HELP SCREEN GAMEOBJECT");
            }

            return;
        }
    }

    /// <summary>
    /// Skips the current level: logs completion events the first time, handles level 99 in place,
    /// otherwise advances, charges a skip, resets audio, autosaves and unloads unused assets.
    /// </summary>
    public void UseSkip()
    {
        Camera.main.transform.position = Vector3.zero;
        int realID = RasporedNivoa.instance.UzmiIndexPoID(currentLevelID);

        // The events fire only when the saved points at this position are -1, so skipping an
        // already scored level logs nothing.
        if (PlayerPrefsX.GetIntArray("points")[realID] == -1)
        {
            Debug.Log("flurry event level end id=" + (realID + 1) + ", hintUsed=" + hintUsed + ", skipUsed=true" + ", askUsUsed=" +  Level.askUsUsed + ", timePass=" + currentLvlInstance.GetComponent<Level>().timePass);
            // Flurry receives currentLevelID+1, the id, while the logged text and the Firebase
            // names use the 1-based position realID+1.
            CommunicationController.communicationController.LogEventUsingFlurryEndLevel(currentLevelID+1, hintUsed, true, Level.askUsUsed, currentLvlInstance.GetComponent<Level>().timePass);
            string levelString = string.Empty;
            int realLevelID = realID + 1;

            // Zero-pads to three digits: 7 gives "l_007_level_complete", 42 gives
            // "l_042_level_complete", and 100 or more gets no prefix, giving "100_level_complete".
            if (realLevelID < 10)
            {
                levelString = "l_00";
            }
            else if (realLevelID < 100)
            {
                levelString = "l_0";
            }

            levelString = levelString + realLevelID + "_level_complete";
            CommunicationController.communicationController.LogEventUsingFirebase(levelString);

            // Extra Firebase events go only to positions 1 to 5 and to the listed milestone
            // positions.
            if (realLevelID < 6 || realLevelID == 8 || realLevelID == 10 || realLevelID == 15 || realLevelID == 20 || realLevelID == 30 || realLevelID == 40 || realLevelID == 60 || realLevelID == 80 || realLevelID == 99)
            {
                CommunicationController.communicationController.LogEventUsingFirebase("level_" + realLevelID + "_completed");
            }

            if (realLevelID == 10 || realLevelID == 33)
            {
                CommunicationController.communicationController.LogEventUsingAppsflyer("level_" + realLevelID + "_completed");
            }
        }
        
        // check if on level 99
        // if yes, do additional disabling of game objects
        // that are positioned above those objects, on order to close them
        if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name == "99(Clone)")
        {
            // The child indices below are fixed positions in that prefab's hierarchy, so
            // reordering its children changes which objects lose colliders or get destroyed.
            HintWithAssets.instance.gameObject.GetComponent<Level>().FinishLevel();
            useHintBtn.interactable = false;
            HintWithAssets.instance.gameObject.transform.GetChild(1).gameObject.GetComponent<BackgroundController>().CloseOpenedObject();
            Destroy(HintWithAssets.instance.gameObject.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<BoxCollider>());
            Destroy(HintWithAssets.instance.gameObject.transform.GetChild(5).transform.GetChild(0).GetComponent<BoxCollider>());
            Destroy(HintWithAssets.instance.gameObject.transform.GetChild(12).gameObject);
            Destroy(HintWithAssets.instance.gameObject.transform.GetChild(13).gameObject);
            Destroy(HintWithAssets.instance.gameObject.transform.GetChild(14).gameObject);

            // A skip is charged here as well, but the early return keeps the player on this level
            // instead of advancing.
            int skipsLeft = PlayerPrefs.GetInt("skipsLeft");
            PlayerPrefs.SetInt("skipsLeft", skipsLeft-1);
            Invoke("delay",0.02f);
            
            return;
        }
        
        // Advances first so the music calls below read the new level's room.
        DirectToNextLevel();

        int skipsRemaining = PlayerPrefs.GetInt("skipsLeft");
        PlayerPrefs.SetInt("skipsLeft", skipsRemaining-1);

        Invoke("delay",0.02f);

        MusicController._instance.TurnOffAllMusic();
        SoundsController.soundsController.StopAllSoundsIgnore();
        CheckBackgroundMusic();
        MusicController._instance.UnmuteMusic();

		Debug.Log("SKIP");
        // Saves progress after the skip counter has been lowered.
        GPlaySkripta.gPlaySkripta.AutoSave();
        // Started only after the old level has been destroyed, so its assets can be freed by the
        // unload.
        StartCoroutine(ObrisiResurse());
    }

    /// <summary>
    /// Maps the current level's room string to the matching MusicController.Room and starts that
    /// room's loop with fade-in only if it is not already playing, so repeated calls do not restart
    /// music; an unlisted room starts nothing but is still logged.
    /// </summary>
    public void CheckBackgroundMusic()
    {
        switch (currentLvlInstance.GetComponent<Level>().room)
        {
            case "Informatika":
            if (!MusicController._instance.room[(int)MusicController.Room.Informatika].musicLoop.isPlaying)
            {
				MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Informatika, true, musicFadeInDelay);
            }
                break;

            case "Geografija":
            if (!MusicController._instance.room[(int)MusicController.Room.Geografija].musicLoop.isPlaying)
            {
				MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Geografija, true, musicFadeInDelay);
            }
                break;

            case "Basta":
            if (!MusicController._instance.room[(int)MusicController.Room.Basta].musicLoop.isPlaying)
            {
				MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Basta, true, musicFadeInDelay);
            }
                break;

            case "Biblioteka":
            if (!MusicController._instance.room[(int)MusicController.Room.Biblioteka].musicLoop.isPlaying)
            {
				MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Biblioteka, true, musicFadeInDelay);
            }
                break;

            case "Biologija":
            if (!MusicController._instance.room[(int)MusicController.Room.Biologija].musicLoop.isPlaying)
            {
				MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Biologija, true, musicFadeInDelay);
            }
                break;

            case "Matematika":
            if (!MusicController._instance.room[(int)MusicController.Room.Matematika].musicLoop.isPlaying)
            {
				MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Matematika, true, musicFadeInDelay);
            }
                break;

            case "Fizicko":
            if (!MusicController._instance.room[(int)MusicController.Room.Fizicko].musicLoop.isPlaying)
            {
				MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Fizicko, true, musicFadeInDelay);
            }
                break;

            case "Likovno":
            if (!MusicController._instance.room[(int)MusicController.Room.Likovno].musicLoop.isPlaying)
            {
				MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Likovno, true, musicFadeInDelay);
            }
                break;

            case "Muzicko":
            if (!MusicController._instance.room[(int)MusicController.Room.Muzicko].musicLoop.isPlaying)
            {
				MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Muzicko, true, musicFadeInDelay);
            }
                break;

            case "Hemija":
            if (!MusicController._instance.room[(int)MusicController.Room.Hemija].musicLoop.isPlaying)
            {
				MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Hemija, true, musicFadeInDelay);
            }
				break;
			case "Kantina":
                    if (!MusicController._instance.room[(int)MusicController.Room.Kantina].musicLoop.isPlaying)
                    {
                        MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Kantina, true, musicFadeInDelay);
                    }
                break;
            case "Istorija":
                    if (!MusicController._instance.room[(int)MusicController.Room.Istorija].musicLoop.isPlaying)
                    {
                        MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Istorija, true, musicFadeInDelay);
                    }
				break;

			default:
                break;
        }

		Debug.Log("<color=white>Playing " + currentLvlInstance.GetComponent<Level>().room + " background music</color>");
    }

    /// <summary>
    /// Same room mapping as CheckBackgroundMusic, but passes false as the second argument instead
    /// of true.
    /// </summary>
    public void CheckBackgroundMusicNoDelay()
    {
        switch (currentLvlInstance.GetComponent<Level>().room)
        {
            case "Informatika":
            if (!MusicController._instance.room[(int)MusicController.Room.Informatika].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Informatika, false, 0f);
            }
                break;

            case "Geografija":
            if (!MusicController._instance.room[(int)MusicController.Room.Geografija].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Geografija, false, musicFadeInDelay);
            }
                break;

            case "Basta":
            if (!MusicController._instance.room[(int)MusicController.Room.Basta].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Basta, false, musicFadeInDelay);
            }
                break;

            case "Biblioteka":
            if (!MusicController._instance.room[(int)MusicController.Room.Biblioteka].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Biblioteka, false, musicFadeInDelay);
            }
                break;

            case "Biologija":
            if (!MusicController._instance.room[(int)MusicController.Room.Biologija].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Biologija, false, musicFadeInDelay);
            }
                break;

            case "Matematika":
            if (!MusicController._instance.room[(int)MusicController.Room.Matematika].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Matematika, false, musicFadeInDelay);
            }
                break;

            case "Fizicko":
            if (!MusicController._instance.room[(int)MusicController.Room.Fizicko].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Fizicko, false, musicFadeInDelay);
            }
                break;

            case "Likovno":
            if (!MusicController._instance.room[(int)MusicController.Room.Likovno].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Likovno, false, musicFadeInDelay);
            }
                break;

            case "Muzicko":
            if (!MusicController._instance.room[(int)MusicController.Room.Muzicko].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Muzicko, false, musicFadeInDelay);
            }
                break;

            case "Hemija":
            if (!MusicController._instance.room[(int)MusicController.Room.Hemija].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Hemija, false, musicFadeInDelay);
            }
                break;
			case "Kantina":
            if (!MusicController._instance.room[(int)MusicController.Room.Kantina].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Kantina, false, musicFadeInDelay);
            }
                break;
            case "Istorija":
            if (!MusicController._instance.room[(int)MusicController.Room.Istorija].musicLoop.isPlaying)
            {
                MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Istorija, false, musicFadeInDelay);
            }
				break;

			default:
                break;
        }

		Debug.Log("<color=white>Playing " + currentLvlInstance.GetComponent<Level>().room + " background music</color>");
    }

    /// <summary>
    /// Leaves currentLvlInstance pointing at a destroyed object, so a level must be loaded again
    /// before any method that reads it is called.
    /// </summary>
    public void DestroyCurrentLvlInstance()
    {
        Destroy(currentLvlInstance);
    }

    /// <summary>
    /// Static coroutine that calls Resources.UnloadUnusedAssets and polls the returned operation
    /// once per frame until it finishes; it runs only when started through StartCoroutine on a live
    /// behaviour.
    /// </summary>
    public static IEnumerator ObrisiResurse()
    {
        Debug.Log("resursi pozvano ObrisiResurse");
        AsyncOperation async = Resources.UnloadUnusedAssets();
        while (!async.isDone)
        {
            Debug.Log("resursi jos nije zavrsio");
            yield return null;
        }
        Debug.Log("resursi zavrsio");
    }
}
