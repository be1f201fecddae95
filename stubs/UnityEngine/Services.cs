// Stand-in for Unity's platform services: Application, Debug, PlayerPrefs (a file under the data path),
// Resources, SceneManager, UnityWebRequest (a real HTTP GET) and the Android bridge, whose activity
// records each call and answers as a device with no ads, no purchases, no video ready and no other app installed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9,
        English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Icelandic = 19,
        Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27,
        Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35,
        Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42, Hungarian = 18
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        internal static string dataPathSetting;
        internal static readonly List<string> openedUrls = new List<string>();
        internal static bool quitRequested;

        // The folder of this run's saved data: the host's setting, else the environment's GAME_DATA_PATH.
        public static string persistentDataPath
        {
            get
            {
                // When neither is set, falls back to a game-data folder in the system temp
                // directory, and creates the folder on every read.
                string p = dataPathSetting ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Platform, editor, mobile and version answers are fixed here, unlike Unity, which reports
        /// the running player and the version from its player settings.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static string version { get { return "1.0"; } }
        public static bool runInBackground { get; set; }

        /// <summary>
        /// Only records the URL and logs it; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("[OpenURL] " + url); }
        /// <summary>
        /// Only sets a flag and logs; Unity closes the running player.
        /// </summary>
        public static void Quit() { quitRequested = true; Debug.Log("[Application.Quit]"); }
        public static AsyncOperation LoadLevelAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index); }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        internal static readonly List<string> lines = new List<string>();
        static void Write(string prefix, object message)
        {
            string s = prefix + (message == null ? "Null" : message.ToString());
            lines.Add(s);
            Console.Out.WriteLine(s);
        }
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // Unity's key-value store, kept in a file under the data path.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store;
        static string loadedFrom;
        static bool dirty;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, object> Store()
        {
            string path = FilePath;
            if (store != null && loadedFrom == path) return store;
            store = new Dictionary<string, object>();
            loadedFrom = path;
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    // Each line holds a type tag (i, f, or anything else for a string), the key
                    // and the value, tab-separated and escaped; Unity keeps PlayerPrefs in a
                    // platform store instead.
                    string[] p = line.Split(new[] { '\t' }, 3);
                    if (p.Length < 3) continue;
                    string key = Unescape(p[1]), v = Unescape(p[2]);
                    if (p[0] == "i") store[key] = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (p[0] == "f") store[key] = float.Parse(v, CultureInfo.InvariantCulture);
                    else store[key] = v;
                }
            return store;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        internal static void Flush()
        {
            if (!dirty || store == null) return;
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in store)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                b.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(loadedFrom, b.ToString(), Encoding.UTF8);
            dirty = false;
        }

        internal static void Forget() { Flush(); store = null; loadedFrom = null; }

        static void Set(string key, object value) { Store()[key] = value; dirty = true; }
        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Store().TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Store().ContainsKey(key); }
        public static void DeleteKey(string key) { if (Store().Remove(key)) dirty = true; }
        public static void DeleteAll() { Store().Clear(); dirty = true; }
        /// <summary>
        /// Changes reach the file only here or through Flush and Forget; Unity also writes them
        /// when the application quits.
        /// </summary>
        public static void Save() { dirty = true; Flush(); }
    }

    // Looks up what the host part registered under a name, else a text file shipped with the game.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        internal static string folder;

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o;
            if (registered.TryGetValue(path, out o) && systemTypeInstance.IsInstanceOfType(o)) return o;
            // Beyond registered objects, only text assets are found, from files with these
            // extensions under folder, and each is then cached in registered; Unity loads any
            // asset type from its Resources folders.
            if (folder != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in new[] { ".txt", ".xml", ".json", ".bytes" })
                {
                    string file = Path.Combine(folder, path + ext);
                    if (File.Exists(file))
                    {
                        TextAsset t = new TextAsset(File.ReadAllText(file, Encoding.UTF8)) { name = Path.GetFileName(path) };
                        registered[path] = t;
                        return t;
                    }
                }
            return null;
        }
        /// <summary>
        /// Finishes at once and frees nothing, unlike Unity.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        /// <summary>
        /// No Java object is made and the arguments are dropped; calls are only recorded and
        /// answered by Android.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { Android.Record(className, methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Android.Record(className, methodName, args);
            return Android.Answer<ReturnType>(methodName, args);
        }
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // Only currentActivity is known; any other static field gives the type's default
            // value.
            if (typeof(FieldType) == typeof(AndroidJavaObject) && fieldName == "currentActivity")
                return (FieldType)(object)new AndroidJavaObject("currentActivity");
            return default(FieldType);
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // The Android activity's side: it records calls and answers them; its callbacks go through UnitySendMessage.
    public static class Android
    {
        public static readonly List<string> calls = new List<string>();

        internal static void Record(string target, string method, object[] args)
        {
            string line = method + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
            calls.Add(line);
            Debug.Log("[Activity] " + line);
        }

        // The apps that the package manager finds a launch intent for; a test installs them.
        public static readonly HashSet<string> installedApps = new HashSet<string>();

        // Ad ids are empty, no video or ad network is ready, nothing is bought, no app is installed unless a test says so.
        internal static T Answer<T>(string method, object[] args)
        {
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(T) == typeof(AndroidJavaObject) && (method == "getPackageManager" || method == "getLaunchIntentForPackage" && installedApps.Contains((string)args[0])))
                return (T)(object)new AndroidJavaObject(method);
            return default(T);
        }

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) { Debug.LogError("UnitySendMessage: no object " + objectName); return; }
            go.SendMessage(methodName, message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int index;
        internal string sceneName;
        public int buildIndex { get { return index; } }
        public string name { get { return sceneName; } }
        public bool IsValid() { return index >= 0; }
    }

    // Scenes are builders that the host part registers by build index.
    public static class SceneManager
    {
        internal static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        internal static Scene active = new Scene { index = 0, sceneName = "" };

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }
        /// <summary>
        /// The mode is ignored, so an additive load replaces the scene as a single load does,
        /// unlike Unity, which keeps the loaded scenes.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadSceneAsync(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { LoadSceneAsync(IndexOf(sceneName)); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(IndexOf(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            KeyValuePair<string, Action> scene;
            if (!scenes.TryGetValue(sceneBuildIndex, out scene))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings");
                return op;
            }
            Engine.pendingScene = () => { Load(sceneBuildIndex, scene.Key, scene.Value); op.done = true; };
            return op;
        }

        static int IndexOf(string name)
        {
            foreach (var kv in scenes) if (kv.Value.Key == name) return kv.Key;
            return -1;
        }

        internal static void Load(int index, string name, Action build)
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (!g.destroyed && g.transform.parentInternal == null && !g.dontDestroy) Engine.DestroyNow(g);
            active = new Scene { index = index, sceneName = name };
            Engine.levelLoadTime = Time.time;
            Engine.loading++;
            try { build(); }
            finally { Engine.loading--; }
            Engine.SyncAll();
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal string content = "";
        public string text { get { return content; } }
        public byte[] data { get { return Encoding.UTF8.GetBytes(content); } }
    }

    // A real HTTP GET; the frame loop waits on it as on any AsyncOperation.
    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Every request times out after 10 seconds; Unity's default timeout is 0, which means
        /// none.
        /// </summary>
        static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        System.Threading.Tasks.Task task;
        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get { return task != null && task.IsCompleted; } }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }

        public AsyncOperation Send() { return SendWebRequest(); }
        public AsyncOperation SendWebRequest()
        {
            task = Fetch();
            return new AsyncOperation { doneWhen = () => task.IsCompleted };
        }

        async System.Threading.Tasks.Task Fetch()
        {
            try
            {
                using (var response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    responseCode = (long)response.StatusCode;
                    downloadHandler.content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    isHttpError = responseCode >= 400;
                    if (isHttpError) error = "HTTP/1.1 " + responseCode;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        /// <summary>
        /// Frees nothing.
        /// </summary>
        public void Dispose() { }
    }
}
