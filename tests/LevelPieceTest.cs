using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;

// A puzzle test on the level that the start has loaded: Play is tapped, the puzzle's objects are
// built under the level's root on the level plane (z = 8) in front of the main camera, and taps
// reach them through the scene's TouchController.
public abstract class LevelPieceTest : MainSceneTest
{
    protected LevelPieceTest() { Tap("PlayButton"); }

    protected static Transform LevelRoot { get { return Level.instance.transform; } }

    // An object of the level at (x, y) with a box collider of the given size.
    protected static GameObject Piece(string name, Transform parent, float x, float y, float size = 0.8f)
    {
        GameObject go = Make(name, parent);
        go.transform.position = new Vector3(x, y, 8f);
        go.AddComponent<BoxCollider>().size = new Vector3(size, size, 0.1f);
        return go;
    }

    // Wires a click of the object to a method, as the Inspector does on its ObjectClickEvents.
    protected static void OnClick(GameObject go, UnityAction call)
    {
        ObjectClickEvents e = go.GetComponent<ObjectClickEvents>() ?? go.AddComponent<ObjectClickEvents>();
        UnityEventTools.AddPersistentListener(e.onClick, call);
    }

    protected static void Tap(params GameObject[] gos) { foreach (GameObject go in gos) Click(go); }

    // The level's hint steps, as puzzles that report their steps need them.
    protected static void Hints(int steps)
    {
        HintWithAssets hints = LevelRoot.gameObject.AddComponent<HintWithAssets>();
        hints.steps = new UnityEvent[steps];
        hints.stepsHint = new int[steps];
        hints.stepObject = new GameObject[steps];
    }

    // The level's background behind the puzzle, that touch and the puzzles switch off and on.
    protected static GameObject Background()
    {
        GameObject bg = Piece("Background", LevelRoot, 0f, 0f, 10f);
        bg.transform.position = new Vector3(0f, 0f, 9f);
        bg.tag = "Background";
        bg.AddComponent<ObjectClickEvents>();
        bg.AddComponent<BackgroundController>();
        return bg;
    }
}
