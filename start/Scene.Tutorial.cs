using UnityEngine;
using UnityEngine.UI;

// Tutorial: the level UI's cover (child 7) that a running tutorial shows over the level's buttons.
// The tutorial canvases themselves are part of the first levels' prefabs.
public static partial class MainScene
{
    public static GameObject TutorialCover;

    static partial void BuildTutorial(LevelController lc, PlayerPrefsController ppc, CommunicationController comm)
    {
        TutorialCover = Panel("TutorialCover", LevelUI.transform);
        TutorialCover.transform.SetSiblingIndex(7);
        TutorialCover.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        ((RectTransform)TutorialCover.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        TutorialCover.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        TutorialCover.SetActive(false);
    }
}
