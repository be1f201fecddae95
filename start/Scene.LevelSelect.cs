using UnityEngine;
using UnityEngine.UI;

// Level select: the scroll view over the level buttons, whose content keeps the current level in
// view and shows the scroll arrows, and the start screen's zoom guard. A level button, like Play,
// runs the level's tutorial check as it leaves for the level.
public static partial class MainScene
{
    public static GameObject ScrollLeftArrow, ScrollRightArrow;

    static partial void BuildLevelSelect(LevelController lc, PlayerPrefsController ppc, CommunicationController comm)
    {
        GameObject scroll = Panel("LevelsScroll", LevelsScreen.transform);
        ScrollRect rect = scroll.AddComponent<ScrollRect>();
        GameObject content = Panel("LevelsContent", Panel("LevelsViewport", scroll.transform).transform);
        rect.content = (RectTransform)content.transform;
        content.AddComponent<ContentGridWeight>();
        ScrollProgress progress = content.AddComponent<ScrollProgress>();
        progress.oneFieldWidth = 320f;
        progress.currentLvlPlace = 2;
        progress.velocity = 2000f;
        progress.left = ScrollLeftArrow = Button("ScrollLeft", LevelsScreen.transform, progress.ScrollLeft).gameObject;
        progress.right = ScrollRightArrow = Button("ScrollRight", LevelsScreen.transform, progress.ScrollRight).gameObject;
        Listen(Button("CloseLevels", LevelsScreen.transform, null), LevelsScreen.SetActive, false);
        StartScreen.AddComponent<StartScreenZoom>();

        OnEnableOnDisable check = LevelUI.GetComponent<OnEnableOnDisable>();
        foreach (LevelsHelper slot in LevelsScreen.GetComponentsInChildren<LevelsHelper>(true))
            Listen(slot.transform.GetChild(0).GetChild(6).GetComponent<Button>(), check.CheckTutorial);
    }
}
