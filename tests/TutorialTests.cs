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
}
