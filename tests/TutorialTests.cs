using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Job 12: the tutorial, on a level of the main scene.
public class TutorialTests : MainSceneTest
{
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
        GameObject[] dialog = new GameObject[3];
        Tutorial tutorial = null;
        GameObject background = null;
        Build(() =>
        {
            GameObject ui = new GameObject("TutorialUI", typeof(RectTransform));
            ui.transform.SetParent(Level.instance.transform, false);
            ui.AddComponent<Canvas>().sortingOrder = 1;
            ui.AddComponent<TutorialUIHelper>();
            tutorial = ui.AddComponent<Tutorial>();
            background = UI("Background", ui.transform, new Vector2(540, 960), new Vector2(1080, 1920));
            background.AddComponent<Image>();
            UnityEventTools.AddPersistentListener(background.AddComponent<UIObjectClickEvents>().onPointerClick, background.GetComponent<UIObjectClickEvents>().TutorialBackgroundClick);
            tutorial.dialogs = new UnityEvent[3];
            for (int i = 0; i < 3; i++)
            {
                dialog[i] = UI("Dialog" + i, ui.transform, new Vector2(540, 1700), new Vector2(600, 200));
                dialog[i].SetActive(false);
                tutorial.dialogs[i] = new UnityEvent();
                if (i > 0) UnityEventTools.AddBoolPersistentListener(tutorial.dialogs[i], dialog[i - 1].SetActive, false);
                UnityEventTools.AddBoolPersistentListener(tutorial.dialogs[i], dialog[i].SetActive, true);
            }
            tutorial.txt1 = dialog[0].AddComponent<Text>();
            UnityEventTools.AddPersistentListener(tutorial.onAllFinishedDialogs, Level.instance.TutorialEnd);
        });
        Wait(0.5f);
        Assert.Equal("Find a way out of the classroom.", tutorial.txt1.text);
        Assert.True(dialog[0].activeSelf);
        Assert.True(MainScene.TutorialCover.activeSelf);

        Click(background);
        Click(background);
        Assert.True(dialog[1].activeSelf);
        Assert.False(dialog[0].activeSelf || dialog[2].activeSelf);
        Wait(0.5f);
        Click(background);
        Wait(0.5f);
        Assert.True(dialog[2].activeSelf);
        Click(background);
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.False(MainScene.TutorialCover.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorialDone"));

        // The tutorial's end switched the continue button from the next level to closing the win screen.
        FinishLevel();
        Tap("ContinueButton");
        Wait(2f);
        Assert.Equal(0, Level.instance.id);
        Assert.False(MainScene.YouWinScreen.activeSelf);
        Assert.False(MainScene.LoadNext.activeSelf);
        NoExceptions();
    }

    // The fourth level (id 3) with its tutorial hint steps, its background and the tutorial's replay check.
    static GameObject TutorialLevel()
    {
        GameObject root = MainScene.LevelPrefab(3);
        return Host.Prefab(() =>
        {
            HintWithAssets hint = root.AddComponent<HintWithAssets>();
            hint.steps = new[] { new UnityEvent(), new UnityEvent() };
            hint.stepsHint = new[] { 0, 1 };
            hint.tutorial = true;
            hint.stepObject = new GameObject[2];
            GameObject bg = MainScene.Child(root, "Background");
            bg.transform.SetSiblingIndex(1);
            bg.AddComponent<ObjectClickEvents>();
            bg.AddComponent<BackgroundController>().enabled = false;
            GameObject pointer = MainScene.Child(root, "HintPointer");
            pointer.SetActive(false);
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
        Host.RegisterResource("3", TutorialLevel());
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
        Assert.True(HintWithAssets.instance.stepsDone[0]);
        Assert.False(HintWithAssets.instance.playHint);
        Assert.True(Level.instance.transform.GetChild(1).GetComponent<BackgroundController>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
        FinishLevel();
        Assert.False(Level.instance.transform.Find("HintPointer").gameObject.activeSelf);
        NoExceptions();
    }

    // The level UI's level-4 tutorial pieces at children 11-14, as TutorialLvl4Helper finds them:
    // the help screen that fades in with its use-hint button (child 0, child 5), the help button's
    // glow, the tutorial text and the pointer. The helper also logs the name at child 3, 2, 6.
    static Button Lvl4UI(TutorialLvl4Helper helper, out GameObject pointer)
    {
        Transform ui = MainScene.LevelUI.transform;
        Transform back = ui.GetChild(3);
        back.gameObject.AddComponent<BackButton>();
        for (int i = 0; i < 3; i++) MainScene.Panel("Part" + i, back);
        for (int i = 0; i < 7; i++) MainScene.Panel("Part" + i, back.GetChild(2));
        GameObject help = MainScene.Panel("Lvl4HelpScreen", ui);
        help.AddComponent<FadeInImage>();
        GameObject panel = MainScene.Panel("Panel", help.transform);
        for (int i = 0; i < 5; i++) MainScene.Panel("Part" + i, panel.transform);
        GameObject useGo = UI("UseHint", panel.transform, new Vector2(540f, 300f), new Vector2(300f, 120f));
        useGo.AddComponent<Image>();
        Button use = useGo.AddComponent<Button>();
        MainScene.Panel("Glow", MainScene.Panel("HelpGlow", ui).transform);
        GameObject text = MainScene.Panel("HelpText", ui);
        pointer = MainScene.Panel("HelpPointer", ui);
        HintBtnHelper pointTo = pointer.AddComponent<HintBtnHelper>();
        pointTo.target = ui.GetChild(0).gameObject;
        pointTo.canvas = MainScene.MainCanvas.GetComponent<Canvas>();
        pointTo.startScale = new Vector3(2f, 2f, 1f);
        pointTo.speed = 0.05f;
        pointTo.minValue = 1f;
        // The use-hint button's listeners 0-6 hide the pointer; listener 7 frees the back key and starts off.
        for (int i = 0; i < 7; i++) UnityEventTools.AddBoolPersistentListener(use.onClick, pointer.SetActive, false);
        UnityEventTools.AddPersistentListener(use.onClick, useGo.AddComponent<onPressButton>().SetDisableFalse);
        use.onClick.SetPersistentListenerState(7, UnityEventCallState.Off);
        UnityEventTools.AddPersistentListener(ui.GetChild(0).GetComponent<Button>().onClick, helper.SetPointOnUseHintBtn);
        foreach (GameObject g in new[] { help, text, pointer }) g.SetActive(false);
        return use;
    }

    [Fact]
    public void TheLevel4TutorialPointsAtHelpAndUseHintAndHoldsTheBackKeyMeanwhile()
    {
        Tap("PlayButton");
        Transform ui = MainScene.LevelUI.transform;
        Button use = null;
        GameObject pointer = null, step = null;
        Build(() =>
        {
            TutorialLvl4Helper helper = Level.instance.gameObject.AddComponent<TutorialLvl4Helper>();
            use = Lvl4UI(helper, out pointer);
            step = Clickable("TutorialStep", new Vector3(4f, 4f, 8f), Level.instance.transform);
            UnityEventTools.AddPersistentListener(step.AddComponent<ObjectClickEvents>().onClick, helper.SetPointerOnHelpBtn);
        });
        Click(step);
        Assert.True(pointer.activeSelf && ui.GetChild(13).gameObject.activeSelf && ui.GetChild(11).gameObject.activeSelf);
        Assert.False(ui.GetChild(11).GetChild(0).gameObject.activeSelf || ui.GetChild(12).GetChild(0).gameObject.activeSelf);
        Host.Key(KeyCode.Escape);
        Frames(2);
        Assert.True(MainScene.LevelUI.activeSelf);
        Wait(0.7f);
        Assert.True(ui.GetChild(11).GetChild(0).gameObject.activeSelf && ui.GetChild(12).GetChild(0).gameObject.activeSelf);

        Tap("HelpButton");
        Click(use.gameObject);
        Assert.False(pointer.activeSelf);
        Host.Key(KeyCode.Escape);
        Frames(2);
        Assert.False(MainScene.LevelUI.activeSelf);
        Assert.True(MainScene.StartScreen.activeSelf);
        NoExceptions();
    }
}
