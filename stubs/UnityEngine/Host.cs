// The host's part of the engine stand-in: what the Unity player does outside the game's code.
// The start and the tests use it to build scenes, register resources and scenes, move the pointer
// and run frames.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine.Hosting
{
    public static class Host
    {
        public const float FrameTime = Engine.Step;

        // Empties the scene and the engine's state, and points the saved data at a folder.
        public static void Reset(string dataPath)
        {
            PlayerPrefs.Forget();
            Engine.Reset();
            Input.Reset();
            Physics.Reset();
            Resources.registered.Clear();
            SceneManager.scenes.Clear();
            SceneManager.active = new Scene { index = 0, sceneName = "" };
            Android.calls.Clear();
            Android.installedApps.Clear();
            Application.openedUrls.Clear();
            Application.quitRequested = false;
            Application.dataPathSetting = dataPath;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.systemLanguage = SystemLanguage.English;
            AudioListener.pause = false;
            Debug.lines.Clear();
        }

        public static string ResourcesFolder { get { return Resources.folder; } set { Resources.folder = value; } }
        public static IList<Exception> Exceptions { get { return Engine.exceptions; } }
        public static IList<string> Log { get { return Debug.lines; } }
        public static IList<string> ActivityCalls { get { return Android.calls; } }
        public static ICollection<string> InstalledApps { get { return Android.installedApps; } }
        public static IList<string> OpenedUrls { get { return Application.openedUrls; } }
        public static bool QuitRequested { get { return Application.quitRequested; } }

        // Builds objects as a scene file holds them: Awake and OnEnable run once the build is done.
        public static void Build(Action build)
        {
            Engine.loading++;
            try { build(); }
            finally { Engine.loading--; }
            if (Engine.loading == 0) Engine.SyncAll();
        }

        // Builds an asset (a prefab): it stays out of the scene until it is instantiated.
        public static GameObject Prefab(Func<GameObject> build)
        {
            Engine.buildingAsset++;
            try { return build(); }
            finally { Engine.buildingAsset--; }
        }

        public static void RegisterResource(string name, Object asset) { Resources.registered[name] = asset; }
        public static void RegisterScene(int buildIndex, string name, Action build) { SceneManager.scenes[buildIndex] = new KeyValuePair<string, Action>(name, build); }
        public static void LoadScene(int buildIndex)
        {
            KeyValuePair<string, Action> s = SceneManager.scenes[buildIndex];
            SceneManager.Load(buildIndex, s.Key, s.Value);
        }

        public static void Frame() { Engine.Frame(); }
        public static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }
        public static void Wait(float seconds) { Frames(Mathf.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4))); }

        // Application messages that Unity sends to every object.
        public static void SendToAll(string message, object arg)
        {
            foreach (GameObject g in Engine.SceneObjects())
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) Engine.CallMessage(c, message, arg);
        }
        public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused); }
        public static void Focus(bool focused) { SendToAll("OnApplicationFocus", focused); }
        public static void Quit() { SendToAll("OnApplicationQuit", null); PlayerPrefs.Save(); }

        // Input

        public static void Pointer(Vector2 screen) { Input.mouse = new Vector3(screen.x, screen.y, 0f); }
        public static void PointerDown() { Input.held[0] = true; Input.down[0] = true; }
        public static void PointerUp() { Input.held[0] = false; Input.up[0] = true; }
        public static void Key(KeyCode key) { Input.keysDown.Add(key); Input.keysUp.Add(key); }
        public static void Touches(params Touch[] touches) { Input.touches = touches.Length == 0 ? null : touches; }
        public static void Acceleration(Vector3 value) { Input.acceleration = value; }
        public static void Axis(string name, float value) { Input.axes[name] = value; }
        public static void ScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }

        // Where an object is on the screen: a UI rectangle's centre, else its collider's centre as Camera.main sees it.
        public static Vector2 ScreenPointOf(GameObject go)
        {
            RectTransform rt = go.transform as RectTransform;
            Canvas canvas = go.GetComponentInParent<Canvas>();
            if (rt != null && canvas != null)
            {
                Vector3 centre = rt.TransformPoint(rt.rect.center);
                if (canvas.renderMode == RenderMode.ScreenSpaceOverlay || canvas.worldCamera == null) return centre;
                return canvas.worldCamera.WorldToScreenPoint(centre);
            }
            Vector3 world = go.transform.position;
            Collider c = go.GetComponent<Collider>();
            Collider2D c2 = go.GetComponent<Collider2D>();
            if (c != null) world = c.bounds.center;
            else if (c2 != null) world = c2.bounds.center;
            Camera cam = Camera.main;
            return cam == null ? (Vector2)world : (Vector2)cam.WorldToScreenPoint(world);
        }

        // Presses and releases the pointer over an object, one frame each.
        public static void Tap(GameObject go) { Tap(ScreenPointOf(go)); }
        public static void Tap(Vector2 screen)
        {
            Pointer(screen);
            PointerDown();
            Frame();
            PointerUp();
            Frame();
        }

        // Presses on one point, moves to another over some frames, and releases there.
        public static void Drag(Vector2 from, Vector2 to, int frames = 5)
        {
            Pointer(from);
            PointerDown();
            Frame();
            for (int i = 1; i <= frames; i++) { Pointer(Vector2.Lerp(from, to, (float)i / frames)); Frame(); }
            PointerUp();
            Frame();
        }

        public static GameObject ObjectUnderPointer() { return Input.ColliderUnder(Input.mouse); }
        public static GameObject UIUnderPointer() { return Input.UIUnder(Input.mouse); }
    }
}
