/*
 * Runs tutorial scenarios against the main scene under xUnit. Each test first builds extra objects
 * into the running level or level UI inside Build, or registers a prepared level prefab, and links
 * their events with persistent listeners through UnityEventTools. It then drives the game with
 * taps, clicks, the Escape key, pointer drags and two-finger touches, and asserts on which objects
 * are active, the level id, hint steps and PlayerPrefs. FinishLevel, TutorialLevel and Pinch are
 * shared steps, and every test ends by calling NoExceptions.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// The tutorial, on a level of the main scene.
public class TutorialTests : MainSceneTest
{
    /// <summary>
    /// Completes the current level by tapping Puzzle, then taps ToNextLevel after a one-second
    /// wait, so the next test step starts from the level's end screen.
    /// </summary>
    static void FinishLevel()
    {
        Tap("Puzzle");
        Wait(1f);
        Tap("ToNextLevel");
    }

    [Fact]
    public void TapsMoveTheTutorialThroughItsDialogsToTheEnd()
    {
        Tap("PlayButton");
        // The three dialogs start hidden, so only the tutorial's dialog events can show them.
        GameObject[] dialog = new GameObject[3];
        Tutorial tutorial = null;
        GameObject background = null;
        Build(() =>
        {
            GameObject ui = new GameObject("TutorialUI", typeof(RectTransform));
            // Passing false to SetParent keeps the new object's local values, so it sits under the
            // level's transform with its own layout.
            ui.transform.SetParent(Level.instance.transform, false);
            // A sorting order of 1 draws this canvas above canvases left at the default order 0.
            ui.AddComponent<Canvas>().sortingOrder = 1;
            ui.AddComponent<TutorialUIHelper>();
            tutorial = ui.AddComponent<Tutorial>();
            background = UI("Background", ui.transform, new Vector2(540, 960), new Vector2(1080, 1920));
            background.AddComponent<Image>();
            // Clicks on the full-screen background reach TutorialBackgroundClick on the same
            // component, and every Click(background) below goes through this listener.
            UnityEventTools.AddPersistentListener(background.AddComponent<UIObjectClickEvents>().onPointerClick, background.GetComponent<UIObjectClickEvents>().TutorialBackgroundClick);
            tutorial.dialogs = new UnityEvent[3];
            for (int i = 0; i < 3; i++)
            {
                dialog[i] = UI("Dialog" + i, ui.transform, new Vector2(540, 1700), new Vector2(600, 200));
                dialog[i].SetActive(false);
                tutorial.dialogs[i] = new UnityEvent();
                // Event i hides dialog i-1 and shows dialog i, so firing the events in order
                // leaves one dialog visible. For example, event 2 hides dialog 1 and shows dialog
                // 2, and event 0 has no earlier dialog to hide.
                if (i > 0) UnityEventTools.AddBoolPersistentListener(tutorial.dialogs[i], dialog[i - 1].SetActive, false);
                UnityEventTools.AddBoolPersistentListener(tutorial.dialogs[i], dialog[i].SetActive, true);
            }
            // The tutorial's text goes on dialog 0, and the first assertion reads it from there.
            tutorial.txt1 = dialog[0].AddComponent<Text>();
            // When all dialogs are finished, Level.TutorialEnd runs. The win-screen checks at the
            // end of this test rely on that call.
            UnityEventTools.AddPersistentListener(tutorial.onAllFinishedDialogs, Level.instance.TutorialEnd);
        });
        Wait(0.5f);
        Assert.Equal("Find a way out of the classroom.", tutorial.txt1.text);
        Assert.True(dialog[0].activeSelf);
        Assert.True(MainScene.TutorialCover.activeSelf);

        // A tap within 0.3 s of the last one is held, and moves the tutorial on when the time is up.
        Click(background);
        // The first click showed dialog 1 at once, and this second click comes inside 0.3 s. It is
        // held until the half-second wait below, and only then is dialog 2 shown.
        Click(background);
        Assert.True(dialog[1].activeSelf);
        Assert.False(dialog[0].activeSelf || dialog[2].activeSelf);
        Wait(0.5f);
        Assert.True(dialog[2].activeSelf);
        Assert.False(dialog[1].activeSelf);
        Assert.True(tutorial.gameObject.activeSelf);
        Wait(0.5f);
        // The third click, made after the wait, ends the tutorial: its object and the cover are
        // hidden and tutorialDone is saved as 1.
        Click(background);
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.False(MainScene.TutorialCover.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorialDone"));

        // The tutorial's end switched the continue button from the next level to closing the win screen.
        FinishLevel();
        Tap("ContinueButton");
        Wait(2f);
        // The id stays 0, so Continue closed the win screen and did not load the next level.
        Assert.Equal(0, Level.instance.id);
        Assert.False(MainScene.YouWinScreen.activeSelf);
        Assert.False(MainScene.LoadNext.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void PlayStartsTheTutorialOnAFirstVisitAndALevelButtonRunsTheLevelsStartActions()
    {
        GameObject started = null;
        Build(() =>
        {
            // The level behind the start screen is a tutorial level, not played yet.
            HintWithAssets.instance.tutorial = true;
            // The level as a level button loads it again: its start actions show a marker.
            started = Make("StartActions");
            // The marker is shown by the start actions of the prefab loaded as resource "0". It
            // shows only when a load runs those actions.
            UnityEventTools.AddBoolPersistentListener(Resources.Load<GameObject>("0").GetComponent<HintWithAssets>().doAtTheStart, started.SetActive, true);
            started.SetActive(false);
        });
        Tap("PlayButton");
        Assert.True(HintWithAssets.instance.playHint);
        Transform pointer = Find("HintPointer").transform, target = Find("HintTarget").transform;
        // The loop is capped at 300 frames, so a pointer that never arrives fails the assertion
        // below and the test does not hang.
        for (int i = 0; i < 300 && pointer.position != target.position; i++) Frames(1);
        Assert.Equal(target.position, pointer.position);
        // The first play on a tutorial level leaves one hint, and it does not run the level's
        // start actions.
        Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
        Assert.False(started.activeSelf);

        Tap("BackButton");
        Tap("LevelsButton");
        // Reaching the level through its level button runs the start actions and leaves the hint
        // not playing.
        Tap("LevelButton1");
        Assert.True(started.activeSelf);
        Assert.False(HintWithAssets.instance.playHint);
        NoExceptions();
    }

    // The fourth level (id 3) with its tutorial hint steps, its background and the tutorial's replay check.
    static GameObject TutorialLevel()
    {
        // The changes are made inside Host.Prefab's builder, and the returned root is what the
        // replay test registers as resource "3".
        GameObject root = MainScene.LevelPrefab(3);
        return Host.Prefab(() =>
        {
            HintWithAssets hint = root.AddComponent<HintWithAssets>();
            hint.steps = new[] { new UnityEvent(), new UnityEvent() };
            hint.stepsHint = new[] { 0, 1 };
            hint.tutorial = true;
            hint.stepObject = new GameObject[2];
            GameObject bg = MainScene.Child(root, "Background");
            // Moving Background to sibling index 1 lets the replay test find its
            // BackgroundController with GetChild(1).
            bg.transform.SetSiblingIndex(1);
            bg.AddComponent<ObjectClickEvents>();
            // The controller starts disabled, and the replay test expects it enabled once the
            // level is replayed after a finish.
            bg.AddComponent<BackgroundController>().enabled = false;
            GameObject pointer = MainScene.Child(root, "HintPointer");
            pointer.SetActive(false);
            // The pointer starts hidden and onFinishLevel shows it, so its state after a finish
            // tells whether these listeners ran. The replay test expects it to be hidden after the
            // second finish.
            UnityEventTools.AddBoolPersistentListener(root.GetComponent<Level>().onFinishLevel, pointer.SetActive, true);
            root.AddComponent<TutorialAfterFinished>();
            return root;
        });
    }

    [Fact]
    public void AReplayMarksTheTutorialDoneAndOnlyTheFirstPlayGrantsAHint()
    {
        Android.UnitySendMessage("RasporedNivoa", "SetujZamenjeneNivoe", "1-4");
        Relaunch();
        // The level prefab with tutorial parts is registered as resource "3". Later the test
        // asserts that level id 3 is the one replayed.
        Host.RegisterResource("3", TutorialLevel());
        // hintsLeft starts at 0, so a 1 after the first play shows that it granted one hint. The
        // same 1 after the replay shows that no second hint was granted.
        PlayerPrefs.SetInt("hintsLeft", 0);
        Tap("PlayButton");
        Tap("RestartButton");
        Wait(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
        Assert.False(HintWithAssets.instance.stepsDone[0]);
        Assert.True(HintWithAssets.instance.playHint);

        FinishLevel();
        Tap("RestartButton");
        Wait(0.5f);
        Assert.Equal(3, Level.instance.id);
        // After the finish, the restart counts as a replay: step 0 is marked done and the hint
        // does not play.
        Assert.True(HintWithAssets.instance.stepsDone[0]);
        Assert.False(HintWithAssets.instance.playHint);
        Assert.True(Level.instance.transform.GetChild(1).GetComponent<BackgroundController>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
        FinishLevel();
        Assert.False(Level.instance.transform.Find("HintPointer").gameObject.activeSelf);
        NoExceptions();
    }

    // The level UI's level-4 tutorial pieces at children 11-14, as TutorialLvl4Helper finds them: the
    // help screen that fades in with its use-hint button (child 0, child 5), the help button's glow,
    // the tutorial text and the pointer. The helper also logs the name at child 3, 2, 6.
    [Fact]
    public void TheLevel4TutorialPointsAtHelpAndUseHintAndHoldsTheBackKeyMeanwhile()
    {
        Tap("PlayButton");
        Transform ui = MainScene.LevelUI.transform;
        GameObject use = null, pointer = null, step = null;
        Build(() =>
        {
            // The helper is added to the level, and the step object and the UI's child 0 button
            // call its two pointer methods.
            TutorialLvl4Helper helper = Level.instance.gameObject.AddComponent<TutorialLvl4Helper>();
            step = Clickable("TutorialStep", new Vector3(4f, 4f, 8f), Level.instance.transform);
            UnityEventTools.AddPersistentListener(step.AddComponent<ObjectClickEvents>().onClick, helper.SetPointerOnHelpBtn);
            UnityEventTools.AddPersistentListener(ui.GetChild(0).GetComponent<Button>().onClick, helper.SetPointOnUseHintBtn);
            Transform back = ui.GetChild(3);
            back.gameObject.AddComponent<BackButton>();
            for (int i = 0; i < 3; i++) MainScene.Panel("Part" + i, back);
            // These panels create the path child 3, then child 2, then child 6, which the helper
            // reads for logging.
            for (int i = 0; i < 7; i++) MainScene.Panel("Part" + i, back.GetChild(2));
            // The help screen, HelpGlow, HelpText and HelpPointer are added to the level UI in
            // that order, so they take children 11 to 14 only if the UI already has 11 children.
            GameObject help = MainScene.Panel("Lvl4HelpScreen", ui);
            help.AddComponent<FadeInImage>();
            GameObject panel = MainScene.Panel("Panel", help.transform);
            for (int i = 0; i < 5; i++) MainScene.Panel("Part" + i, panel.transform);
            // The five parts before it put the use-hint button at child 5 of the help screen's
            // panel.
            use = UI("UseHint", panel.transform, new Vector2(540f, 300f), new Vector2(300f, 120f));
            use.AddComponent<Image>();
            Button useBtn = use.AddComponent<Button>();
            MainScene.Panel("Glow", MainScene.Panel("HelpGlow", ui).transform);
            GameObject text = MainScene.Panel("HelpText", ui);
            pointer = MainScene.Panel("HelpPointer", ui);
            HintBtnHelper pointTo = pointer.AddComponent<HintBtnHelper>();
            pointTo.target = ui.GetChild(0).gameObject;
            pointTo.canvas = MainScene.MainCanvas.GetComponent<Canvas>();
            // The use-hint button's listeners 0-6 hide the pointer; listener 7 frees the back key and starts off.
            for (int i = 0; i < 7; i++) UnityEventTools.AddBoolPersistentListener(useBtn.onClick, pointer.SetActive, false);
            UnityEventTools.AddPersistentListener(useBtn.onClick, use.AddComponent<onPressButton>().SetDisableFalse);
            // Index 7 is the onPressButton listener, the eighth one added, so that call starts
            // switched off.
            useBtn.onClick.SetPersistentListenerState(7, UnityEventCallState.Off);
            foreach (GameObject g in new[] { help, text, pointer }) g.SetActive(false);
        });
        Click(step);
        // Clicking the step shows the pointer, the help text (child 13) and the help screen (child
        // 11), but the children of the help screen and the glow are still hidden.
        Assert.True(pointer.activeSelf && ui.GetChild(13).gameObject.activeSelf && ui.GetChild(11).gameObject.activeSelf);
        Assert.False(ui.GetChild(11).GetChild(0).gameObject.activeSelf || ui.GetChild(12).GetChild(0).gameObject.activeSelf);
        // Escape is pressed while the tutorial holds the back key, and the level UI is expected to
        // stay open.
        Host.Key(KeyCode.Escape);
        Frames(2);
        Assert.True(MainScene.LevelUI.activeSelf);
        Wait(0.7f);
        // After 0.7 s the help screen's panel and the glow have appeared.
        Assert.True(ui.GetChild(11).GetChild(0).gameObject.activeSelf && ui.GetChild(12).GetChild(0).gameObject.activeSelf);

        Tap("HelpButton");
        Click(use);
        // Pressing the use-hint button hides the pointer through its first seven listeners.
        Assert.False(pointer.activeSelf);
        Host.Key(KeyCode.Escape);
        Frames(2);
        // From here Escape leaves the level UI and returns to the start screen.
        Assert.False(MainScene.LevelUI.activeSelf);
        Assert.True(MainScene.StartScreen.activeSelf);
        NoExceptions();
    }

    /// <summary>
    /// Centre is the middle of 1080 by 1920, the size the first test gives the tutorial background.
    /// </summary>
    static readonly Vector2 Centre = new Vector2(540f, 960f);

    // Two fingers on the screen's middle line, their gap going from one width to another, then lifted.
    static void Pinch(float from, float to)
    {
        // Runs 11 frames with i from 0 to 10, moving the gap linearly. For example, Pinch(200,
        // 1800) at i = 5 gives a gap of 1000, with the fingers at y 460 and 1460.
        for (int i = 0; i <= 10; i++)
        {
            Vector2 half = new Vector2(0f, Mathf.Lerp(from, to, i / 10f) / 2f);
            Host.Touches(new Touch { fingerId = 0, position = Centre - half, phase = TouchPhase.Moved }, new Touch { fingerId = 1, position = Centre + half, phase = TouchPhase.Moved });
            Host.Frame();
        }
        // With no touches passed, both fingers lift, and one more frame lets the game see the
        // release.
        Host.Touches();
        Host.Frame();
    }

    [Fact]
    public void TheZoomTutorialMarksZoomInPanToTheKeyAndZoomOutAsThePlayerDoesThem()
    {
        Tap("PlayButton");
        ZoomTutorial zoom = null;
        GameObject key = null;
        HintWithAssets hint = null;
        Build(() =>
        {
            Transform level = Level.instance.transform;
            hint = level.gameObject.AddComponent<HintWithAssets>();
            hint.steps = new[] { new UnityEvent(), new UnityEvent(), new UnityEvent() };
            // Each of the three steps maps to hint 0.
            hint.stepsHint = new int[3];
            hint.stepObject = new GameObject[3];
            GameObject background = Clickable("Background", new Vector3(0f, 0f, 10f), level);
            // The large collider lets drags anywhere near the level hit the background.
            background.GetComponent<BoxCollider>().size = new Vector3(80f, 80f, 0.1f);
            background.AddComponent<ObjectClickEvents>();
            background.AddComponent<BackgroundController>();
            key = Make("Key", level);
            // The key is placed at x 1 and y 6, the same values given to camPosX and camPosY.
            key.transform.position = new Vector3(1f, 6f, 8f);
            zoom = Make<FallowObject>("ZoomTutorial", level).gameObject.AddComponent<ZoomTutorial>();
            zoom.zoomPointer = Make<FallowObject>("PinchPointer", zoom.transform);
            zoom.pointerPokret = Make("PanPointer", zoom.transform).transform;
            zoom.pointerPokret.localScale = Vector3.zero;
            zoom.pointerDestination = Make("PanTarget", zoom.transform);
            zoom.kljuc = key.transform;
            zoom.camPosX = 1f;
            zoom.camPosY = 6f;
            // Maximum zoom marks step 0. Reaching the right position marks step 1 and starts the
            // hint. Minimum zoom marks step 2.
            UnityEventTools.AddIntPersistentListener(zoom.onMaxZoom, hint.SetStepDone, 0);
            UnityEventTools.AddIntPersistentListener(zoom.onRightZoomPosition, hint.SetStepDone, 1);
            UnityEventTools.AddPersistentListener(zoom.onRightZoomPosition, zoom.SetHintPlaying);
            UnityEventTools.AddIntPersistentListener(zoom.onMinZoom, hint.SetStepDone, 2);
        });
        Transform cam = Camera.main.transform;
        Frames(1);
        Assert.Equal(new[] { false, false, false }, hint.stepsDone);

        // Two pinch-outs bring the camera's z to 4 and mark step 0, and the pan target is moved
        // onto the key.
        for (int i = 0; i < 2; i++) Pinch(200f, 1800f);
        Assert.Equal(4f, cam.position.z);
        Assert.Equal(new[] { true, false, false }, hint.stepsDone);
        Assert.Equal(key.transform.position, zoom.pointerDestination.transform.position);
        // Zooming out is held back until the pan is done.
        Pinch(1800f, 200f);
        Assert.Equal(4f, cam.position.z);

        // The player drags the key to the middle of the screen.
        Host.Pointer(Host.ScreenPointOf(key));
        // The key is pressed at its screen point and dragged to Centre. Then the release marks
        // step 1.
        Host.PointerDown();
        Frames(2);
        Host.Pointer(Centre);
        Host.Frame();
        Host.PointerUp();
        Host.Frame();
        Assert.Equal(new[] { true, true, false }, hint.stepsDone);

        Wait(0.5f);
        // Three pinch-ins after the pan return the camera to the origin and complete all steps.
        // The pan pointer, scaled to zero at build, now has scale one.
        for (int i = 0; i < 3; i++) Pinch(1800f, 200f);
        Assert.Equal(Vector3.zero, cam.position);
        Assert.True(hint.allDone);
        Assert.Equal(Vector3.one, zoom.pointerPokret.localScale);
        NoExceptions();
    }
}
