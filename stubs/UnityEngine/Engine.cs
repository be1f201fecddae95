// Stand-in for Unity's player loop: the scene's objects, the lifecycle messages, the frame loop on a
// fixed step, coroutines, Invoke, deferred Destroy, Instantiate and the serialiser's field defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitUntil : CustomYieldInstruction { Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; } public override bool keepWaiting { get { return !p(); } } }
    public sealed class WaitWhile : CustomYieldInstruction { Func<bool> p; public WaitWhile(Func<bool> predicate) { p = predicate; } public override bool keepWaiting { get { return p(); } } }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> doneWhen;
        internal bool done;
        /// <summary>
        /// Done only when doneWhen says so, and progress jumps from 0 to 1, unlike Unity, which
        /// reports progress along the way and holds a scene load at 0.9 while allowSceneActivation
        /// is false; that flag and priority change nothing here.
        /// </summary>
        public bool isDone { get { if (!done && doneWhen != null && doneWhen()) done = true; return done; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator Root;
        internal string MethodName;
        internal bool done;
        internal object waiting;
        internal float resumeAt;
        internal int yieldFrame;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get { return time - Engine.levelLoadTime; } }
        /// <summary>
        /// Frame always advances by Step, so setting fixedDeltaTime changes no timing in this stub,
        /// unlike Unity, where it sets the length of the physics step.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = Engine.Step;
        public static float fixedTime { get { return time; } }
        public static int frameCount { get; internal set; }
        static float scale = 1f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
    }

    internal static class Engine
    {
        internal const float Step = 0.02f;
        internal static GameObject constructingFor;
        internal static int buildingAsset;
        internal static int loading;
        internal static float levelLoadTime;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        internal static Action pendingScene;
        internal static readonly List<Exception> exceptions = new List<Exception>();

        class InvokeEntry { public MonoBehaviour target; public string method; public float at; public float repeat; }

        internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }
        internal static List<GameObject> SceneObjects() { return objects.FindAll(g => !g.destroyed); }
        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (GameObject g in objects) { if (g.transform == t) return i; if (g.transform.parentInternal == null) i++; }
            return -1;
        }

        internal static void Reset()
        {
            // The old app's objects are gone: the game's singletons that point at them compare == null.
            foreach (GameObject g in objects) { foreach (Component c in g.components) c.destroyed = true; g.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); timedDestroys.Clear();
            pendingScene = null; exceptions.Clear(); loading = 0; buildingAsset = 0; levelLoadTime = 0f;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0; Time.timeScale = 1f;
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // Components and the serialiser

        internal static Component CreateComponent(GameObject go, Type type)
        {
            GameObject prev = constructingFor;
            constructingFor = go;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { Report(e); c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
            finally { constructingFor = prev; }
            c.owner = go;
            if (c is Transform)
            {
                Transform old = go.transform;
                if (old != null) go.components.Remove(old);
                go.components.Insert(0, c);
                go.SwapTransform((Transform)c);
            }
            else go.components.Add(c);
            if (!(type.Assembly == typeof(Engine).Assembly)) FillDefaults(c, 0);
            return c;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t != typeof(string) && !t.IsArray && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                && (!t.IsGenericType || typeof(Events.UnityEventBase).IsAssignableFrom(t));
        }

        // What Unity's serialiser gives a field that holds nothing: "", an empty array, a new list or a new serialisable object.
        internal static void FillDefaults(object o, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(o.GetType()))
            {
                if (f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray && t.GetArrayRank() == 1) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (IsSerializableClass(t))
                {
                    v = Activator.CreateInstance(t, true);
                    FillDefaults(v, depth + 1);
                }
                if (v != null) f.SetValue(o, v);
            }
        }

        // Lifecycle

        internal static void ComponentAdded(Component c) { if (loading == 0) Sync(c.gameObject, false); }
        internal static void ActiveChanged(GameObject go, bool active) { if (loading == 0) Sync(go, true); }
        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && loading == 0) SyncBehaviour(mb);
        }

        // Brings Awake/OnEnable/OnDisable up to date with the object's active and enabled state.
        internal static void Sync(GameObject go, bool children)
        {
            if (go.destroyed || go.isAsset) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed) SyncBehaviour(mb);
            }
            if (children)
                foreach (Transform t in go.transform.children.ToArray()) Sync(t.gameObject, true);
        }

        internal static void SyncBehaviour(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            bool active = go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                active = go.activeInHierarchy;
            }
            bool shouldEnable = active && mb.enabledFlag && !mb.destroyed;
            if (shouldEnable && !mb.enabledSent) { mb.enabledSent = true; Call(mb, "OnEnable"); }
            else if (!shouldEnable && mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable"); }
            if (!go.activeInHierarchy) StopCoroutines(mb, co => true);
        }

        internal static void SyncAll()
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parentInternal == null) Sync(g, true);
        }

        // Messages by name

        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo[] found;
            if (methodCache.TryGetValue(key, out found)) return found;
            List<MethodInfo> l = new List<MethodInfo>();
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) l.Add(m);
            methodCache[key] = found = l.ToArray();
            return found;
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            foreach (MethodInfo m in Methods(type, name)) if (m.GetParameters().Length == args) return m;
            return null;
        }

        // Calls a method by name, with the argument when it takes one; an IEnumerator result runs as a coroutine.
        internal static bool CallMessage(Component c, string name, object arg)
        {
            MethodInfo[] ms = Methods(c.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo pick = null;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { pick = m; break; }
            }
            if (pick == null) foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) { pick = m; break; }
            if (pick == null) pick = ms[0];
            object[] args = pick.GetParameters().Length == 1 ? new[] { arg } : new object[0];
            try
            {
                object r = pick.Invoke(c, args);
                IEnumerator e = r as IEnumerator;
                if (e != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, e, null);
            }
            catch (Exception e) { Report(e); }
            return true;
        }

        internal static void Call(MonoBehaviour mb, string name) { CallMessage(mb, name, null); }

        // Sends a message to every behaviour of the object, disabled ones too, as Unity does for physics and mouse events.
        internal static void Message(GameObject go, string name, object arg)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && Methods(c.GetType(), name).Length > 0) CallMessage(c, name, arg);
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, Root = routine, MethodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)mb && which(co)) { co.done = true; coroutines.Remove(co); }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); moved = false; co.stack.Clear(); }
                if (co.done) return;
                if (!moved)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction)) { co.stack.Push((IEnumerator)y); continue; }
                co.waiting = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WaitForSecondsRealtime) co.resumeAt = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)y).seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waiting;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
            if (co.yieldFrame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt - 1e-5f;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= co.resumeAt - 1e-5f;
            // WaitForFixedUpdate and null both end up here, so they resume in the next frame's
            // coroutine pass after Update, unlike Unity, which resumes WaitForFixedUpdate right
            // after the physics step.
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !Object.Alive(co.owner)) { coroutines.Remove(co); continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        // Invoke

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { target = mb, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return invokes.Exists(i => i.target == (object)mb && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (!Object.Alive(i.target)) { invokes.Remove(i); continue; }
                if (Time.time < i.at - 1e-5f) continue;
                if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
                MethodInfo m = FindMethod(i.target.GetType(), i.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called."); continue; }
                try { m.Invoke(i.target, null); } catch (Exception e) { Report(e); }
            }
        }

        // Destroy

        internal static void QueueDestroy(Object o) { if (!o.destroyQueued) { o.destroyQueued = true; destroyQueue.Add(o); } }
        internal static void DestroyLater(Object o, float t) { timedDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            Component c = o as Component;
            if (c is Transform) go = c.gameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    go.activeSelfFlag = false;
                    Sync(go, true);
                }
                Transform p = go.transform.parentInternal;
                if (p != null) p.children.Remove(go.transform);
                go.transform.parentInternal = null;
                Kill(go);
                return;
            }
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.enabledFlag = false;
                    SyncBehaviour(mb);
                    StopCoroutines(mb, co => true);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            o.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    StopCoroutines(mb, co => true);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
            }
            foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        // Instantiate

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldStays)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // MemberwiseClone shares every reference field with the original, so a cloned
                // Material keeps the same colour and float tables as its source, unlike Unity,
                // where an instantiated material is independent.
                Object copy = (Object)ShallowCopy(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            int savedAsset = buildingAsset;
            buildingAsset = 0;
            loading++;
            GameObject root;
            try
            {
                root = CloneTree(srcGo, map);
                root.name = srcGo.name + "(Clone)";
                foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                    if (kv.Key is Component) CopyFields((Component)kv.Key, (Component)kv.Value, map);
                Transform rt = root.transform, st = srcGo.transform;
                if (parent != null) rt.SetParent(parent, false);
                if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
                else if (parent == null || worldStays) { rt.position = st.position; rt.rotation = st.rotation; }
            }
            finally { loading--; buildingAsset = savedAsset; }
            if (loading == 0 && buildingAsset == 0) Sync(root, true);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag; go.layer = src.layer;
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            foreach (Component c in src.components)
            {
                if (c.destroyed) continue;
                Component n = c is Transform ? (c is RectTransform ? CreateComponent(go, typeof(RectTransform)) : go.transform) : CreateComponent(go, c.GetType());
                map[c] = n;
                if (c is Behaviour) ((Behaviour)n).enabledFlag = ((Behaviour)c).enabledFlag;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentInternal = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static readonly HashSet<string> engineFields = new HashSet<string> { "owner", "id", "destroyed", "destroyQueued", "parentInternal", "children", "awoken", "started", "enabledSent", "enabledFlag" };

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            bool engine = src.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((t.Assembly == typeof(Engine).Assembly && engineFields.Contains(f.Name)) || f.IsStatic) continue;
                    if (engine ? t.Assembly != typeof(Engine).Assembly : !IsSerialized(f)) continue;
                    if (f.IsInitOnly && !engine) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0, engine));
                }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth, bool shallow)
        {
            if (v == null) return null;
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (depth > 7) return v;
            if (v is Events.UnityEventBase) return ((Events.UnityEventBase)v).CloneFor(o => o != null && map.TryGetValue(o, out mapped) ? (Object)mapped : o);
            if (shallow && !(v is Array) && !(v is IList)) return v;
            if (v is Array)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1, false), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(CopyValue(e, map, depth + 1, false));
                return l;
            }
            if (IsSerializableClass(t))
            {
                object n = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in SerializedFields(t)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1, false));
                return n;
            }
            return v;
        }

        static object ShallowCopy(object o)
        {
            MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            Object copy = (Object)mc.Invoke(o, null);
            copy.id = new Object().id;
            copy.destroyed = false; copy.destroyQueued = false;
            return copy;
        }

        internal static Object CopyAsset(Object o) { return (Object)ShallowCopy(o); }

        // Queries

        internal static GameObject FindByName(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                GameObject r = FindByName(slash < 0 ? path : path.Substring(0, slash));
                if (r == null || slash < 0) return r;
                Transform t = r.transform.Find(path.Substring(slash + 1));
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            foreach (GameObject g in objects) if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> l = new List<Object>();
            foreach (GameObject g in objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) l.Add(g);
                foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) l.Add(c);
            }
            return l;
        }

        internal static List<T> Collect<T>(GameObject go, bool children, bool includeInactive, bool firstOnly)
        {
            List<T> l = new List<T>();
            foreach (Component c in Collect(go, typeof(T), children, includeInactive, firstOnly)) l.Add((T)(object)c);
            return l;
        }

        internal static List<Component> Collect(GameObject go, Type type, bool children, bool includeInactive, bool firstOnly)
        {
            List<Component> l = new List<Component>();
            CollectInto(go, type, children, includeInactive, firstOnly, l, true);
            return l;
        }

        static void CollectInto(GameObject go, Type type, bool children, bool includeInactive, bool firstOnly, List<Component> l, bool top)
        {
            if (children && !includeInactive && !go.activeInHierarchy && !go.isAsset) return;
            if (children && !includeInactive && go.isAsset && !go.activeSelfFlag) return;
            foreach (Component c in go.components)
            {
                if (c.destroyed || !type.IsInstanceOfType(c)) continue;
                l.Add(c);
                if (firstOnly) return;
            }
            if (!children) return;
            foreach (Transform t in go.transform.children)
            {
                CollectInto(t.gameObject, type, true, includeInactive, firstOnly, l, false);
                if (firstOnly && l.Count > 0) return;
            }
        }

        // The frame

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> l = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components)
                    if (c is MonoBehaviour) l.Add((MonoBehaviour)c);
            return l;
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabledSent; }

        static void StartIfNeeded(MonoBehaviour mb)
        {
            if (mb.started || !Live(mb)) return;
            mb.started = true;
            Call(mb, "Start");
        }

        internal static void Frame()
        {
            // Every frame lasts exactly Step (0.02 s) of unscaled time and runs FixedUpdate at
            // most once, unlike Unity, whose frames vary in length and may run FixedUpdate several
            // times or not at all.
            float step = Step;
            Time.frameCount++;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += step;
            // realtimeSinceStartup advances with frames, not with the clock, so
            // WaitForSecondsRealtime(1) resumes after 50 frames (1 / 0.02), unlike Unity, where it
            // follows real time.
            Time.realtimeSinceStartup += step;

            List<MonoBehaviour> all = new List<MonoBehaviour>(Behaviours());
            foreach (MonoBehaviour mb in all) StartIfNeeded(mb);
            if (Time.timeScale > 0f)
            {
                foreach (MonoBehaviour mb in all) if (Live(mb) && mb.started) Call(mb, "FixedUpdate");
                Physics.Simulate();
            }
            Input.Dispatch();
            foreach (MonoBehaviour mb in new List<MonoBehaviour>(Behaviours()))
            {
                StartIfNeeded(mb);
                if (Live(mb)) Call(mb, "Update");
            }
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour mb in new List<MonoBehaviour>(Behaviours())) if (Live(mb) && mb.started) Call(mb, "LateUpdate");
            RunCoroutines(true);
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> kv in timedDestroys.ToArray())
                if (Time.time >= kv.Value - 1e-5f) { timedDestroys.Remove(kv); if (Object.Alive(kv.Key)) QueueDestroy(kv.Key); }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            Input.EndFrame();
            PlayerPrefs.Flush();
            if (pendingScene != null)
            {
                Action load = pendingScene;
                pendingScene = null;
                load();
            }
        }
    }
}
