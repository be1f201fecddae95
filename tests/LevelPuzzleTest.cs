using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Hosting;
using Xunit;

// A puzzle inside a level of the main scene: Play is tapped, and the loaded level root (its Level
// component) gets the hint steps and the touchable background that a level holds.
public abstract class LevelPuzzleTest : MainSceneTest
{
    protected readonly GameObject Root;
    protected BackgroundController Background;

    protected LevelPuzzleTest()
    {
        Tap("PlayButton");
        Wait(1f);
        Root = Level.instance.gameObject;
        Build(() =>
        {
            HintWithAssets hint = Root.GetComponent<HintWithAssets>() ?? Root.AddComponent<HintWithAssets>();
            hint.stepsDone = new bool[8];
            hint.steps = new UnityEvent[8];
            hint.stepsHint = new int[8];
            hint.stepObject = new GameObject[8];
            GameObject bg = Clickable("Background", new Vector3(0f, 0f, 9f), Root.transform);
            bg.GetComponent<BoxCollider>().size = new Vector3(20f, 20f, 0.1f);
            bg.AddComponent<ObjectClickEvents>();
            Background = bg.AddComponent<BackgroundController>();
        });
        Frames(2);
    }

    // An object the player clicks: a box of the given size, its click event reaching the game through TouchController.
    protected static ObjectClickEvents Touchable(string name, Transform parent, Vector3 position, float size = 0.5f)
    {
        GameObject go = Clickable(name, position, parent);
        go.GetComponent<BoxCollider>().size = new Vector3(size, size, 0.1f);
        return go.AddComponent<ObjectClickEvents>();
    }

    // A collider box of the given size; a trigger carries a kinematic body, as a moved trigger does.
    protected static GameObject Solid(string name, Transform parent, Vector3 position, Vector2 size, bool trigger = false)
    {
        GameObject go = Clickable(name, position, parent);
        BoxCollider b = go.GetComponent<BoxCollider>();
        b.size = new Vector3(size.x, size.y, 0.2f);
        b.isTrigger = trigger;
        if (trigger) go.AddComponent<Rigidbody>().isKinematic = true;
        return go;
    }

    protected static void OnClick(ObjectClickEvents o, UnityAction call) { UnityEventTools.AddPersistentListener(o.onClick, call); }
    protected static void OnClick(ObjectClickEvents o, UnityAction<string> call, string arg) { UnityEventTools.AddStringPersistentListener(o.onClick, call, arg); }

    protected static void Click(string name) { Host.Tap(Find(name)); }
    protected static void Clicks(params string[] names) { foreach (string n in names) Click(n); }

    protected static AudioSource Sound(SoundsController.SOUND_IDS id)
    {
        return GameObject.Find("SoundsController").transform.Find(id.ToString()).GetComponent<AudioSource>();
    }

    protected static bool LevelFinished { get { return Level.instance.toNextLvl.activeSelf; } }

    // Waits for the level's door to open and the way on to show.
    protected static void AssertLevelFinishes()
    {
        Wait(3f);
        Assert.True(LevelFinished);
        NoExceptions();
    }
}
