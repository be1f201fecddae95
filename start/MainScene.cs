/*
 * Builds the game's scenes in code for a host that runs them. Start resets the host on a data
 * folder, registers 100 level prefabs under their id strings and one builder for each of the three
 * scenes, then loads scene 0. BuildLoading sets up a SceneLoader aimed at scene 1, and BuildGame
 * creates the main scene's camera, controllers and screens and links their buttons with persistent
 * listeners, as the editor would store them. On the first load BuildGame first calls BuildKept for
 * the objects that outlive reloads; later reloads skip it, and BuildGame then reads those objects'
 * static instance fields. All UI builders share the static cell counter, which Place advances so
 * that each UI object gets its own spot on screen.
 */
using System;
using System.Collections.Generic;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Hosting;
using UnityEngine.UI;

// The scenes as the host holds them: the loading scene (0), the main scene with the game's
// persistent objects (1), and the empty scene the game passes through to reload (2). Each level
// prefab that Resources.Load("<id>") asks for is a blank placeholder with its Level component.
// Objects get the Inspector fields that their code reads; buttons get the persistent listeners
// that the editor would hold.
public static partial class MainScene
{
    /// <summary>
    /// One mixer for every scene, handed to the loader, the music controller and the sounds
    /// controller.
    /// </summary>
    public static AudioMixer Mixer;
    /// <summary>
    /// Next free screen cell for Place; it grows by one for each object placed without a sameAs.
    /// </summary>
    static int cell;

    // Resets the engine on a data folder, registers the scenes and level prefabs, and loads scene 0.
    public static void Start(string dataPath)
    {
        // Start can run again on another folder, because everything it relies on is reset or
        // registered here first.
        Host.Reset(dataPath);
        // Clears the prefs items list, so values from an earlier start do not carry into this one.
        PlayerPrefs.listaItemaPrefs.Clear();
        Host.ResourcesFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        // The geo service link comes from GEO_SERVICE_URL when it is set; otherwise a fixed
        // default is used.
        GeoLocationHelper.LINK_ON_IP_SERVICE = Environment.GetEnvironmentVariable("GEO_SERVICE_URL") ?? "http://127.0.0.1:9/json";
        Mixer = new AudioMixer { name = "Mixer" };
        cell = 0;
        // Ids 0 to 99, one prefab for each of the 100 level slots that BuildGame creates, each
        // found by its id as a string.
        for (int id = 0; id < 100; id++) Host.RegisterResource(id.ToString(), LevelPrefab(id));
        Host.RegisterScene(0, "Loading", BuildLoading);
        Host.RegisterScene(1, "Game", BuildGame);
        Host.RegisterScene(2, "Reload", () => { });
        Host.LoadScene(0);
    }

    // Starts and runs frames until the main scene is up and its start screen has loaded the last level.
    public static void StartAndLoad(string dataPath)
    {
        Start(dataPath);
        // The wait of 2 seconds is longer than the 0.5 seconds of loadingTime that BuildLoading
        // gives the loader.
        Host.Wait(2f);
    }

    /// <summary>
    /// Room names in enum order; a level's room is picked from them by its id modulo their count.
    /// </summary>
    static readonly string[] Rooms = Enum.GetNames(typeof(MusicController.Room));

    // A blank level: its root with the Level component, the door it opens and the way on to the win screen.
    public static GameObject LevelPrefab(int id)
    {
        return Host.Prefab(() =>
        {
            // The root is deactivated before any component is added, so none of them wakes while
            // the prefab is still being assembled.
            GameObject root = new GameObject(id.ToString());
            root.SetActive(false);
            Level level = root.AddComponent<Level>();
            level.id = id;
            // With five room names, level 12 would get Rooms[2], since 12 % 5 is 2.
            level.room = Rooms[id % Rooms.Length];
            level.points = 1000;
            level.maxTime = 120;
            level.enebleToNextLvlAfter = 0.5f;
            level.door = Child(root, "Door");
            level.door.AddComponent<Animator>();
            level.toNextLvl = Child(root, "ToNextLevel");
            level.toNextLvl.transform.localPosition = new Vector3(0f, 0f, 8f);
            level.toNextLvl.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 0.1f);
            ObjectClickEvents toNext = level.toNextLvl.AddComponent<ObjectClickEvents>();
            // A click on ToNextLevel calls ToYouWinScreen; the object is built inactive below, so
            // it takes no clicks until something turns it on.
            UnityEventTools.AddPersistentListener(toNext.onClick, level.ToYouWinScreen);
            level.toNextLvl.SetActive(false);
            // The level's puzzle: a tap on it solves it and finishes the level.
            GameObject puzzle = Child(root, "Puzzle");
            puzzle.transform.localPosition = new Vector3(-4f, -8f, 8f);
            puzzle.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 0.1f);
            // The puzzle's click calls FinishLevel on the same Level instance.
            UnityEventTools.AddPersistentListener(puzzle.AddComponent<ObjectClickEvents>().onClick, level.FinishLevel);
            return root;
        });
    }

    /// <summary>
    /// The loading scene: a camera, a loading canvas with a hidden Continue button, and the
    /// SceneLoader that holds them.
    /// </summary>
    static void BuildLoading()
    {
        Camera cam = new GameObject("LoadingCamera").AddComponent<Camera>();
        GameObject screen = Canvas("LoadingScreen").gameObject;
        // Sorting order 2 draws the loading screen over the kept canvases (1) and over the main
        // canvas.
        screen.GetComponent<Canvas>().sortingOrder = 2;
        GameObject cont = Button("Continue", screen.transform, null).gameObject;
        Text contText = Text("ContinueText", cont.transform, "");
        cont.SetActive(false);
        Panel("Loading", screen.transform);
        GameObject native = new GameObject("Native");
        Child(native, "NativeAd").SetActive(false);
        SceneLoader loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
        Child(loader.gameObject, "Part0");
        Child(loader.gameObject, "Part1");
        loader.native = native;
        loader.loadingCam = cam;
        loader.loadingScreen = screen;
        loader.continueTextField = contText;
        loader.loadingTime = 0.5f;
        // Scene 1 is the main scene that BuildGame fills.
        loader.scene = 1;
        loader.mixer = Mixer;
        // Continue calls PustiReklamu on the loader; the button stays hidden until that loader
        // shows it.
        Listen(cont.GetComponent<Button>(), loader.PustiReklamu);
    }

    // The main scene.
    public static Transform MainCanvas;
    /// <summary>
    /// Kept as statics so LevelSlot and the area builders can reach the screens after BuildGame has
    /// made them.
    /// </summary>
    public static GameObject StartScreen, LevelsScreen, LevelUI, LevelUIDialogs, HelpScreenDialog, YouWinScreen, LoadNext, ShopScreen;

    // True while the main scene loads for the first time: the objects that keep themselves with
    // DontDestroyOnLoad are built then, with the screens they hold, and a reload finds them.
    public static bool FirstLoad;
    /// <summary>
    /// How many cells BuildKept used on the first load; a reload starts numbering after them, so
    /// new UI does not land on the cells of kept objects that still exist.
    /// </summary>
    static int keptCells;

    static void BuildGame()
    {
        // Each load restarts cell numbering, so a reload lays out the same objects on the same
        // cells.
        cell = 0;
        // The communication controller is made only in BuildKept, so while its static instance is
        // null the kept objects do not exist yet.
        FirstLoad = CommunicationController.communicationController == null;
        if (FirstLoad) { BuildKept(); keptCells = cell; }
        else cell = keptCells;
        MainCanvas = Canvas("MainCanvas");
        SoundsController sounds = SoundsController.soundsController;
        VideoController video = VideoController.videoController;
        CommunicationController comm = CommunicationController.communicationController;

        GameObject musicGo = new GameObject("MusicController");
        MusicController music = musicGo.AddComponent<MusicController>();
        music.mixer = Mixer;
        // One RoomLevel for each Room value, each with an AudioSource on a child named after the
        // room.
        foreach (MusicController.Room r in Enum.GetValues(typeof(MusicController.Room)))
            music.room.Add(new MusicController.RoomLevel { name = r.ToString(), room = r, musicLoop = Child(musicGo, r.ToString()).AddComponent<AudioSource>(), musicLoopVolume = 0.5f });

        GameObject rooms = new GameObject("Rooms");

        // The main camera carries the level controller, the prefs controller and touch.
        GameObject camGo = new GameObject("Main Camera");
        // The tag lets Camera.main find this camera.
        camGo.tag = "MainCamera";
        Camera cam = camGo.AddComponent<Camera>();
        cam.fieldOfView = 60f;
        LevelController lc = camGo.AddComponent<LevelController>();
        PlayerPrefsController ppc = camGo.AddComponent<PlayerPrefsController>();
        TouchController touch = camGo.AddComponent<TouchController>();
        touch.touchCamera = cam;
        // Touch handling and the field-of-view helper share the one camera.
        camGo.AddComponent<SetCameraFieldOfView>().touchCamera = cam;
        camGo.AddComponent<FrameControl>();

        // Start screen: loads the last played level behind it; Play shows the level's UI.
        StartScreen = Panel("StartScreen", MainCanvas);
        StartScreen startScreen = StartScreen.AddComponent<StartScreen>();
        OnStart startOnStart = StartScreen.AddComponent<OnStart>();
        UnityEventTools.AddPersistentListener(startOnStart.onStart, ppc.StartScreenLoad);
        // One text object is held in two fields, so both controllers write the same points label.
        ppc.numOfPointsField = startScreen.numOfPoints = Text("Points", StartScreen.transform, "0");
        ppc.currentLevel = Text("CurrentLevel", StartScreen.transform, "");
        ppc.playButtonMainText = Text("PlayText", StartScreen.transform, "Play").transform;
        ppc.coins = Text("Coins", StartScreen.transform, "0");
        Button play = Button("PlayButton", StartScreen.transform, null);
        Button levels = Button("LevelsButton", StartScreen.transform, null);
        // Escape on the start screen asks to quit; in a level the back button takes it.
        BackQuitGame backQuit = Panel("BackQuitGame", StartScreen.transform).AddComponent<BackQuitGame>();

        // The level's own UI: hint, skip, restart, back, the level label and the coins.
        LevelUI = Panel("LevelUI", MainCanvas);
        LevelUI.tag = "levelUI";
        OnStart levelUIOnStart = LevelUI.AddComponent<OnStart>();
        // EnableZoom(true) runs each time the level UI is enabled.
        UnityEventTools.AddBoolPersistentListener(levelUIOnStart.onEnable, levelUIOnStart.EnableZoom, true);
        LevelUIDialogs = Panel("LevelUIDialogs", MainCanvas);
        HelpScreenDialog = Panel("HelpScreen", LevelUIDialogs.transform);
        HelpScreen help = HelpScreenDialog.AddComponent<HelpScreen>();
        Button helpBtn = Button("HelpButton", LevelUI.transform, null);
        // Restart calls RestartLevel first and then SetLevelRestarted, in the order the listeners
        // were added.
        Button restart = Button("RestartButton", LevelUI.transform, lc.RestartLevel);
        Listen(restart, lc.SetLevelRestarted);
        lc.levelText = Text("LevelText", LevelUI.transform, "").gameObject;
        Button back = Button("BackButton", LevelUI.transform, null);
        back.gameObject.AddComponent<BackButton>();
        lc.percentTextField = Text("PercentText", LevelUI.transform, "");
        GameObject coinsPanel = Panel("CoinsPanel", LevelUI.transform);
        Panel("CoinIcon", coinsPanel.transform);
        ppc.coins2 = Text("LevelCoins", coinsPanel.transform, "0");

        // The idle help arrow and pointer over the level.
        GameObject helpArrow = Panel("HelpArrow", LevelUI.transform);
        ArrowToHelp arrowToHelp = helpArrow.AddComponent<ArrowToHelp>();
        arrowToHelp.startArrowAfter = 60f;
        arrowToHelp.arrowEvery = 120f;
        arrowToHelp.arrow = Panel("Arrow", helpArrow.transform);
        // Four blank parts under the arrow, so the arrow has children to show and hide.
        for (int i = 0; i < 4; i++) Panel("ArrowPart" + i, arrowToHelp.arrow.transform);
        arrowToHelp.pointer = Panel("Pointer", helpArrow.transform);
        arrowToHelp.arrow.SetActive(false);
        arrowToHelp.pointer.SetActive(false);

        // Both buttons are shared: the level controller and HelpScreen hold the same two objects.
        lc.useHintBtn = CountButton("UseHintButton", HelpScreenDialog.transform);
        lc.useSkipBtn = CountButton("UseSkipButton", HelpScreenDialog.transform);
        help.useHintBtn = lc.useHintBtn;
        help.useSkipBtn = lc.useSkipBtn;
        help.close = Button("CloseHelp", HelpScreenDialog.transform, null).gameObject;
        ppc.hs = help;
        ppc.helpScreen = HelpScreenDialog;
        ppc.getHintScreen = Panel("GetHintScreen", LevelUIDialogs.transform);
        ppc.getSkipScreen = Panel("GetSkipScreen", LevelUIDialogs.transform);
        Button("BuyHintButton", ppc.getHintScreen.transform, ppc.BuySingleHint);
        Button("BuySkipButton", ppc.getSkipScreen.transform, ppc.BuySingleSkip);
        ShopScreen = Panel("ShopScreen", MainCanvas);
        for (int i = 0; i < 16; i++) Panel("ShopPart" + i, ShopScreen.transform);
        // One panel serves as the help screen's shop, the shop screen and the regular shop.
        help.ShopScreen = ppc.shopScreen = ppc.regularShop = ShopScreen;

        // Hint button listeners, as HelpScreen switches them: 1 gets more, 2 uses one.
        UnityEventTools.AddIntPersistentListener(lc.useHintBtn.onClick, sounds.PlaySoundID, (int)SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
        Listen(lc.useHintBtn, ppc.getHintScreen.SetActive, true);
        // UseHint is given the dialogs panel as its argument.
        Listen(lc.useHintBtn, lc.UseHint, LevelUIDialogs);
        Listen(lc.useHintBtn, LevelUIDialogs.SetActive, false);
        UnityEventTools.AddIntPersistentListener(lc.useSkipBtn.onClick, sounds.PlaySoundID, (int)SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
        Listen(lc.useSkipBtn, ppc.getSkipScreen.SetActive, true);
        Listen(lc.useSkipBtn, lc.UseSkip);
        Listen(lc.useSkipBtn, LevelUIDialogs.SetActive, false);
        Listen(help.close.GetComponent<Button>(), LevelUIDialogs.SetActive, false);
        Listen(helpBtn, LevelUIDialogs.SetActive, true);
        Listen(helpBtn, HelpScreenDialog.SetActive, true);

        // Win screen: points or well done, then continue to the next level through the fade.
        YouWinScreen = Panel("YouWinScreen", MainCanvas);
        OnStart winOnStart = YouWinScreen.AddComponent<OnStart>();
        YouWinHelper winHelper = YouWinScreen.AddComponent<YouWinHelper>();
        lc.youWinScreen = YouWinScreen;
        lc.pointsScreen = Panel("PointsScreen", YouWinScreen.transform);
        lc.winPoints = Text("WinPoints", lc.pointsScreen.transform, "").gameObject;
        lc.wellDoneScreen = Panel("WellDoneScreen", YouWinScreen.transform);
        Button cont = Button("ContinueButton", YouWinScreen.transform, null);
        // The continue button is held by both the level controller and the win helper.
        lc.continueWinScreenBtn = winHelper.continueBtn = cont.gameObject;
        winHelper.freeHint = Button("FreeHintButton", YouWinScreen.transform, null).gameObject;
        lc.YouWinButton = cont;

        // The loading screen between levels: its child 3 shows while the next level loads.
        GameObject fader = Panel("NextLevelFader", MainCanvas);
        fader.AddComponent<Animator>();
        fader.AddComponent<LoadingScreenHelper>();
        for (int i = 0; i < 3; i++) Panel("FaderPart" + i, fader.transform);
        // The three FaderPart panels are children 0 to 2 of the fader, so LoadNextLevel becomes
        // child 3.
        LoadNext = Panel("LoadNextLevel", fader.transform);
        LoadNext.SetActive(false);
        LoadNextLevel loadNext = LoadNext.AddComponent<LoadNextLevel>();
        Image("Fade", LoadNext.transform);
        Panel("LoadingLabel", LoadNext.transform);
        // Short delays of 0.1 seconds each, so the move from one level to the next takes little
        // time.
        loadNext.toInterstitialDeley = 0.1f;
        loadNext.changeLvlAfter = 0.1f;
        loadNext.fadeOutAfter = 0.1f;

        // Continue: 0 goes on to the next level, 1 ends the tutorial, 2 closes the screen, 3 ends the game.
        Listen(cont, LoadNext.SetActive, true);
        Listen(cont, lc.TutorialReturn);
        Listen(cont, YouWinScreen.SetActive, false);
        Listen(cont, StartScreen.SetActive, true);
        // With listeners 1 and 3 off, a click as built only starts the fade and hides the win
        // screen.
        cont.onClick.SetPersistentListenerState(1, UnityEventCallState.Off);
        cont.onClick.SetPersistentListenerState(3, UnityEventCallState.Off);
        // Hiding the win screen calls CheckLvlStarted.
        UnityEventTools.AddPersistentListener(winOnStart.onDisable, lc.CheckLvlStarted);

        // The interstitial between levels is not shown here, so the fade goes on at once.
        InterstitialController.interstitialController.onNextLevelInterstitial = new UnityEvent();
        UnityEventTools.AddPersistentListener(InterstitialController.interstitialController.onNextLevelInterstitial, loadNext.EndLoading);

        // Level select: a slot a level, its button (tagged LevelButton) and its lock overlay.
        LevelsScreen = Panel("LevelsScreen", MainCanvas);
        // LevelChoese is given the start screen and the level UI as the two screens it switches
        // between.
        LevelChoese choose = LevelsScreen.AddComponent<LevelChoese>();
        choose.startScreen = StartScreen;
        choose.levelsScreen = LevelUI;
        // One slot for each of the 100 level prefabs; the slot, button and lock names count from
        // 1.
        for (int i = 0; i < 100; i++) LevelSlot(i, choose);

        // Play shows the level UI, hides the start screen, starts the timer and checks the
        // tutorial, in that order.
        Listen(play, LevelUI.SetActive, true);
        Listen(play, StartScreen.SetActive, false);
        Listen(play, lc.StartTimer, true);
        Listen(play, LevelUI.AddComponent<OnEnableOnDisable>().CheckTutorial);
        Listen(levels, LevelsScreen.SetActive, true);
        // Back undoes Play: the start screen returns, the level UI hides and the timer stops.
        Listen(back, StartScreen.SetActive, true);
        Listen(back, LevelUI.SetActive, false);
        Listen(back, lc.StartTimer, false);

        lc.parentForlRooms = rooms.transform;
        lc.LevelUI = LevelUI;
        lc.LevelUIDialogs = LevelUIDialogs;
        lc.MainCanvas = MainCanvas.gameObject;
        lc.TouchCamera = cam;
        // The selected item's highlight: an image that lets taps through to the item under it.
        lc.SelectStatePrefab = Host.Prefab(() => { GameObject s = new GameObject("SelectState", typeof(RectTransform), typeof(Image)); s.GetComponent<Image>().raycastTarget = false; return s; });
        lc.musicFadeInDelay = 1f;

        backQuit.dialog = Panel("ExitDialog", MainCanvas);
        // Quit, through onPressButton (which reads three parents up); close, after which Escape opens the dialog again.
        Transform exitButtons = Panel("ExitButtons", backQuit.dialog.transform).transform;
        Button quit = Button("QuitGame", exitButtons, null);
        // Quit calls Izlaz on an onPressButton added to the quit button itself.
        Listen(quit, quit.gameObject.AddComponent<onPressButton>().Izlaz);
        Button closeExit = Button("CloseExitDialog", exitButtons, null);
        Listen(closeExit, backQuit.dialog.SetActive, false);
        // Besides closing the dialog, this turns the BackQuitGame object back on.
        Listen(closeExit, backQuit.gameObject.SetActive, true);

        GameObject langGo = new GameObject("LanguageController");
        LanguageContoller lang = langGo.AddComponent<LanguageContoller>();
        lang.xmlFile = Resources.Load<TextAsset>("Lokalizacija/Languages");
        lang.logo = Panel("Logo", StartScreen.transform).AddComponent<LogoHelper>();
        lang.logo.gameObject.AddComponent<Image>();
        Panel("DefaultLogo", lang.logo.transform);
        lang.logo.logos = new Sprite[10];
        // Ten blank sprites stand for the logos, named Logo0 to Logo9.
        for (int i = 0; i < 10; i++) lang.logo.logos[i] = Blank("Logo" + i);
        ppc.spinTxt = Text("SpinText", MainCanvas, "");
        ppc.stopTxt = Text("StopText", MainCanvas, "");
        ppc.spinAgainTxt = Text("SpinAgainText", MainCanvas, "");

        // The native ad overlay; its ad parts are registered with the ad SDK as objects.
        GameObject nativeAd = Panel("NativeInterstitial", MainCanvas);
        NativeInterstitialAdController nac = nativeAd.AddComponent<NativeInterstitialAdController>();
        nac.nativeAdImage = Image("NativeAdImage", nativeAd.transform);
        nac.nativeAdIcon = Image("NativeAdIcon", nativeAd.transform);
        nac.xCloseButtonText = Text("CloseNativeAd", nativeAd.transform, "");
        nac.xCloseButtonText.gameObject.AddComponent<Button>();
        nac.nativeAdTitle = Text("NativeAdTitle", nativeAd.transform, "");
        nac.nativeAdSocialContext = Text("NativeAdSocialContext", nativeAd.transform, "");
        nac.nativeAdCallToActionTxt = Text("NativeAdCallToActionText", nativeAd.transform, "");
        nac.nativeAdCallToActionBtn = Panel("NativeAdCallToAction", nativeAd.transform);
        nac.adChoissesGameObject = Panel("AdChoices", nativeAd.transform);
        // The HUD camera is a new object of its own, not a child of the ad overlay.
        nac.HudCamera = new GameObject("HudCamera").AddComponent<Camera>();
        nac.bgColiderBtn = Button("NativeAdBackground", nativeAd.transform, null);

        // The other areas' objects, each in its own file (Scene.<Area>.cs).
        BuildSettings(lc, ppc, comm);
        BuildShop(lc, ppc, comm);
        BuildRewards(lc, ppc, comm);
        BuildTutorial(lc, ppc, comm);
        BuildSharing(lc, ppc, comm);
        BuildAds(lc, ppc, comm);
        BuildLevelSelect(lc, ppc, comm);
        BuildHints(lc, ppc, comm);
        BuildSaveLoad(lc, ppc, comm);

        // Screens are hidden only after every builder has attached its parts; StartScreen stays
        // active, so the game opens on it.
        foreach (GameObject g in new[] { LevelsScreen, LevelUI, LevelUIDialogs, HelpScreenDialog, ppc.getHintScreen, ppc.getSkipScreen, ShopScreen, YouWinScreen, winHelper.freeHint, backQuit.dialog, nativeAd })
            g.SetActive(false);
    }

    // The objects that keep themselves with DontDestroyOnLoad, each with the screens it holds on a
    // canvas of its own, drawn over the main one, so that the screens stay with it.
    static void BuildKept()
    {
        // Sounds: one AudioSource for each sound id, at the id's index.
        GameObject soundsGo = new GameObject("SoundsController");
        // Only made on the first load; later loads reach it through
        // SoundsController.soundsController.
        SoundsController sounds = soundsGo.AddComponent<SoundsController>();
        sounds.mixer = Mixer;
        List<SoundsController.SoundClass> list = new List<SoundsController.SoundClass>();
        foreach (SoundsController.SOUND_IDS sid in Enum.GetValues(typeof(SoundsController.SOUND_IDS)))
            list.Add(new SoundsController.SoundClass { SoundID = sid, Clip = Child(soundsGo, sid.ToString()).AddComponent<AudioSource>() });
        sounds.GameSounds = list.ToArray();

        new GameObject("RasporedNivoa").AddComponent<RasporedNivoa>();
        new GameObject("SaveLoad").AddComponent<SaveLoadControll>();
        new GameObject("GPlay").AddComponent<GPlaySkripta>();
        new GameObject("NativeAds").AddComponent<NativeAdsManager>();
        new GameObject("Interstitial").AddComponent<InterstitialController>();
        VideoController video = new GameObject("Video").AddComponent<VideoController>();
        // The country helper sets up the external apps once, so they stay with it.
        GameObject geo = new GameObject("GeoLocation");
        geo.AddComponent<GeoLocationHelper>();
        Child(geo, "ExternalApps").AddComponent<CheckExternalApps>();
        // The accept button sits on a canvas under the video controller's object, so it stays
        // alive with it.
        video.acceptWatchVideoBTN = Button("AcceptWatchVideo", KeptCanvas(video.gameObject), null);

        // The communication controller, as Manager2P finds it by name.
        GameObject komunikacija = new GameObject("Komunikacija");
        // The object is created first, since its canvas is named after it and parented to it.
        CommunicationController comm = komunikacija.AddComponent<CommunicationController>();
        Transform screens = KeptCanvas(komunikacija);
        comm.noConnectionScreen = Panel("NoConnection", screens);
        comm.AfterBuy = Panel("AfterBuy", screens);
        for (int i = 0; i < 4; i++) Panel("AfterBuy" + i, comm.AfterBuy.transform);
        // Child 3 is AfterBuy3, the last of the four panels just made.
        Transform afterBuy3 = comm.AfterBuy.transform.GetChild(3);
        for (int i = 0; i < 4; i++) Panel("AfterBuyPart" + i, afterBuy3);
        Text("AfterBuyCoins", afterBuy3, "");
        GameObject gift = Panel("GiftScreen", screens);
        comm.giftScreenOnStart = gift.AddComponent<OnStart>();
        comm.numOfHintsText = Text("GiftHints", gift.transform, "");
        Listen(Button("CloseGift", gift.transform, null), gift.SetActive, false);
        // onChurnNoifEnter shows the gift screen.
        UnityEventTools.AddBoolPersistentListener(comm.onChurnNoifEnter, gift.SetActive, true);
        comm.rateYesNo = Panel("RateYesNo", screens);
        // The kept screens start hidden.
        foreach (GameObject g in new[] { comm.noConnectionScreen, comm.AfterBuy, gift, comm.rateYesNo })
            g.SetActive(false);
    }

    /// <summary>
    /// A kept canvas is parented to its owner; a child stays alive with its owner when the owner is
    /// kept across loads.
    /// </summary>
    static Transform KeptCanvas(GameObject owner)
    {
        Transform canvas = Canvas(owner.name + "Canvas");
        // Order 1 draws these screens over the main canvas but under the loading screen at 2.
        canvas.GetComponent<Canvas>().sortingOrder = 1;
        // worldPositionStays false keeps the canvas's local placement unchanged under its owner.
        canvas.SetParent(owner.transform, false);
        return canvas;
    }

    static partial void BuildSettings(LevelController lc, PlayerPrefsController ppc, CommunicationController comm);
    static partial void BuildShop(LevelController lc, PlayerPrefsController ppc, CommunicationController comm);
    static partial void BuildRewards(LevelController lc, PlayerPrefsController ppc, CommunicationController comm);
    static partial void BuildTutorial(LevelController lc, PlayerPrefsController ppc, CommunicationController comm);
    static partial void BuildSharing(LevelController lc, PlayerPrefsController ppc, CommunicationController comm);
    static partial void BuildAds(LevelController lc, PlayerPrefsController ppc, CommunicationController comm);
    static partial void BuildLevelSelect(LevelController lc, PlayerPrefsController ppc, CommunicationController comm);
    static partial void BuildHints(LevelController lc, PlayerPrefsController ppc, CommunicationController comm);
    static partial void BuildSaveLoad(LevelController lc, PlayerPrefsController ppc, CommunicationController comm);

    /// <summary>
    /// Builds level slot i + 1; its button is placed at double size, and its lock overlay covers
    /// the same cell.
    /// </summary>
    static void LevelSlot(int i, LevelChoese choose)
    {
        GameObject slot = Panel("LevelSlot" + (i + 1), LevelsScreen.transform);
        slot.AddComponent<LevelsHelper>();
        GameObject button = Panel("LevelButton" + (i + 1), slot.transform);
        button.tag = "LevelButton";
        // Size 2 gives the button a cell 120 pixels wide, with a grid of its own and fewer columns
        // in a row.
        Place(button, 2);
        for (int c = 0; c < 11; c++)
        {
            GameObject part = Panel("Part" + c, button.transform);
            // Part 5 shows the number counting from 1, so slot index 4 reads 5.
            if (c == 5) { part.AddComponent<Text>().text = (i + 1).ToString(); part.AddComponent<Outline>(); }
            if (c == 6)
            {
                Image img = part.AddComponent<Image>();
                // Part 6 takes the button's position and size, so the clickable area matches the
                // slot.
                Place(part, 2, button);
                Button b = part.AddComponent<Button>();
                // The button starts not interactable; only other code can make the level playable.
                b.interactable = false;
                // SelectLevel gets the zero-based index first, then PlaySelected runs, then the
                // level list hides.
                UnityEventTools.AddIntPersistentListener(b.onClick, choose.SelectLevel, i);
                Listen(b, choose.PlaySelected);
                Listen(b, LevelsScreen.SetActive, false);
            }
            // Of the eleven parts, only parts 4, 5 and 6 start active.
            part.SetActive(c == 4 || c == 5 || c == 6);
        }
        GameObject locked = Panel("Locked" + (i + 1), slot.transform);
        locked.AddComponent<Image>();
        // The lock overlay is added after the button, so it is drawn over the button in the same
        // cell.
        Place(locked, 2, button);
    }

    // Builders

    // Missing art is a blank placeholder.
    public static Sprite Blank(string name)
    {
        // A 4 by 4 texture with its pivot in the middle.
        Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static Transform Canvas(string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.AddComponent<Canvas>();
        return go.transform;
    }

    public static GameObject Panel(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    // Gives a UI object a screen cell of its own (or the cell of another object), so taps reach it.
    public static void Place(GameObject go, int size = 1, GameObject sameAs = null)
    {
        const int w = 60;
        if (sameAs != null)
        {
            // With sameAs, the object copies that object's position and size and takes no new
            // cell.
            go.transform.position = sameAs.transform.position;
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)sameAs.transform).sizeDelta;
            return;
        }
        // Example: on an 800-pixel-wide screen with size 1, perRow is 800 / 60 = 13; cell 14 is
        // column 1, row 1, so its centre is at x = 90 and y = Screen.height - 90.
        int perRow = Screen.width / (w * size);
        // The counter advances even across objects of different sizes.
        int n = cell++;
        // Rows run down from the top of the screen, each cell centred in its square.
        go.transform.position = new Vector3((n % perRow) * w * size + w * size / 2f, Screen.height - (n / perRow) * w * size - w * size / 2f, 0f);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w * size - 4, w * size - 4);
    }

    public static Image Image(string name, Transform parent)
    {
        // Images and texts each take a cell of their own as well.
        GameObject go = Panel(name, parent);
        Place(go);
        return go.AddComponent<Image>();
    }

    public static Text Text(string name, Transform parent, string text)
    {
        GameObject go = Panel(name, parent);
        Place(go);
        Text t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = Panel(name, parent);
        Place(go);
        // The Image is added before the Button, so the Button has a graphic to take taps.
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        // A null onClick adds no listener, so the caller can add listeners later with Listen.
        if (onClick != null) Listen(b, onClick);
        return b;
    }

    // A button with the count label that HelpScreen reads at child 7, child 1.
    static Button CountButton(string name, Transform parent)
    {
        // Child layout: Label at 0, Part1 to Part6 at 1 to 6, Count at 7, and Number is child 1 of
        // Count after Icon.
        Button b = Button(name, parent, null);
        Text("Label", b.transform, "");
        for (int i = 1; i < 7; i++) Panel("Part" + i, b.transform);
        GameObject count = Panel("Count", b.transform);
        Panel("Icon", count.transform);
        Text("Number", count.transform, "0");
        return b;
    }

    /// <summary>
    /// Persistent listeners go into the event's stored list in order, and
    /// SetPersistentListenerState uses that order to switch them.
    /// </summary>
    public static void Listen(Button b, UnityAction call) { UnityEventTools.AddPersistentListener(b.onClick, call); }
    public static void Listen(Button b, UnityAction<bool> call, bool arg) { UnityEventTools.AddBoolPersistentListener(b.onClick, call, arg); }
    public static void Listen(Button b, UnityAction<int> call, int arg) { UnityEventTools.AddIntPersistentListener(b.onClick, call, arg); }
    public static void Listen(Button b, UnityAction<string> call, string arg) { UnityEventTools.AddStringPersistentListener(b.onClick, call, arg); }
    public static void Listen(Button b, UnityAction<GameObject> call, GameObject arg) { UnityEventTools.AddObjectPersistentListener(b.onClick, call, arg); }
}
