using System;
using System.IO;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Shared by the tests: a fresh engine and data folder for each test, objects built as a scene
// holds them, and the pointer and frame loop of the host.
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath;

    protected GameTest()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Host.Reset(DataPath);
        PlayerPrefs.listaItemaPrefs.Clear();
    }

    public virtual void Dispose()
    {
        Host.Reset(null);
        VideoController.VideoAdsAreReady = false;
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    // Starts the engine again on the same data folder, as a second launch of the app.
    protected void Restart()
    {
        Host.Quit();
        Host.Reset(DataPath);
    }

    protected static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    protected static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    // An object under the pointer: a box collider of the given size at a world position.
    protected static GameObject Clickable(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = Make(name, parent);
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        return go;
    }

    // The main camera, orthographic, looking along +z from z = -10.
    protected static Camera MainCamera()
    {
        GameObject go = Make("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0f, 0f, -10f);
        Camera cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        return cam;
    }

    // A UI object of the given size on an overlay canvas, centred on a screen point.
    protected static GameObject UI(string name, Transform canvas, Vector2 screen, Vector2 size)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(canvas, false);
        go.transform.position = screen;
        ((RectTransform)go.transform).sizeDelta = size;
        return go;
    }

    protected static Transform Canvas()
    {
        GameObject go = new GameObject("Canvas", typeof(RectTransform));
        go.AddComponent<Canvas>();
        return go.transform;
    }

    protected static void Build(Action build) { Host.Build(build); }
    protected static void Click(GameObject go) { Host.Tap(go); }
    protected static void Frames(int n) { Host.Frames(n); }
    protected static void Wait(float seconds) { Host.Wait(seconds); }

    protected static void NoExceptions()
    {
        Assert.True(Host.Exceptions.Count == 0, Host.Exceptions.Count == 0 ? "" : Host.Exceptions[0].ToString());
    }
}

// A test that runs from the program's start: the main scene as the start builds it.
public abstract class MainSceneTest : GameTest
{
    protected MainSceneTest()
    {
        MainScene.StartAndLoad(DataPath);
    }

    // Starts the program again on the same data folder.
    protected void Relaunch()
    {
        Host.Quit();
        MainScene.StartAndLoad(DataPath);
    }

    protected static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, "no active object " + name);
        return go;
    }

    protected static void Tap(string name) { Host.Tap(Find(name)); }

    // Starts the wheel with a spin button, stops it a second later and lets it come to rest.
    protected static void Spin(string button)
    {
        Tap(button);
        Wait(1f);
        Tap("SpinStopInner");
        Wait(10f);
    }
}
