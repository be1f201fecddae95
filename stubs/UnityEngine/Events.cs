// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and the persistent listeners
// that the Unity editor stores (added here through UnityEditor.Events.UnityEventTools).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    [Serializable]
    public abstract class UnityEventBase
    {
        internal sealed class PersistentCall
        {
            public Object target;
            public string methodName;
            public object argument;
            public bool hasArgument;
            public UnityEventCallState callState = UnityEventCallState.RuntimeOnly;
        }

        internal List<PersistentCall> persistent = new List<PersistentCall>();
        internal List<Delegate> runtime = new List<Delegate>();

        public int GetPersistentEventCount() { return persistent.Count; }
        public Object GetPersistentTarget(int index) { return persistent[index].target; }
        public string GetPersistentMethodName(int index) { return persistent[index].methodName; }
        /// <summary>
        /// Unity runs a RuntimeOnly listener only in play mode, but this stub never checks the
        /// mode, so RuntimeOnly and EditorAndRuntime behave the same here; only Off is skipped
        /// below.
        /// </summary>
        public void SetPersistentListenerState(int index, UnityEventCallState state) { persistent[index].callState = state; }
        public void RemoveAllListeners() { runtime.Clear(); }

        internal void AddPersistent(Object target, string method, object argument, bool hasArgument)
        {
            persistent.Add(new PersistentCall { target = target, methodName = method, argument = argument, hasArgument = hasArgument });
        }

        // The same event for a copy of the object, its targets pointed at the copy's objects.
        internal UnityEventBase CloneFor(Func<Object, Object> map)
        {
            UnityEventBase e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall p in persistent)
                e.persistent.Add(new PersistentCall { target = map(p.target), methodName = p.methodName, argument = p.argument is Object ? map((Object)p.argument) : p.argument, hasArgument = p.hasArgument, callState = p.callState });
            return e;
        }

        protected void InvokeAll(object[] args)
        {
            foreach (PersistentCall p in persistent.ToArray())
            {
                if (p.callState == UnityEventCallState.Off || !Object.Alive(p.target)) continue;
                object[] callArgs = p.hasArgument ? new[] { p.argument } : args;
                MethodInfo m = Find(p.target.GetType(), p.methodName, callArgs.Length);
                if (m == null) { Debug.LogError("Missing method " + p.methodName + " on " + p.target.name); continue; }
                try { m.Invoke(p.target, callArgs); }
                catch (Exception e) { Engine.Report(e); }
            }
            foreach (Delegate d in runtime.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (Exception e) { Engine.Report(e); }
            }
        }

        /// <summary>
        /// This stub takes the first method found, walking up from the target's own type, whose
        /// name and parameter count match, ignoring parameter types, whereas Unity also matches the
        /// argument types.
        /// </summary>
        static MethodInfo Find(Type t, string name, int args)
        {
            for (; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) return m;
            return null;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { runtime.Add(call); }
        public void RemoveListener(UnityAction call) { runtime.Remove(call); }
        public void Invoke() { InvokeAll(new object[0]); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { runtime.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { runtime.Remove(call); }
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine;
    using UnityEngine.Events;

    // How the editor adds a persistent listener; the host part and tests wire the Inspector with it.
    public static class UnityEventTools
    {
        static Object Target(Delegate call)
        {
            Object t = call.Target as Object;
            if (t == null) throw new ArgumentException("A persistent listener needs a UnityEngine.Object target.");
            return t;
        }
        public static void AddPersistentListener(UnityEventBase unityEvent, UnityAction call) { unityEvent.AddPersistent(Target(call), call.Method.Name, null, false); }
        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call) { unityEvent.AddPersistent(Target(call), call.Method.Name, null, false); }
        public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call) { AddPersistentListener(unityEvent, call); }
        public static void AddBoolPersistentListener(UnityEventBase unityEvent, UnityAction<bool> call, bool argument) { unityEvent.AddPersistent(Target(call), call.Method.Name, argument, true); }
        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument) { unityEvent.AddPersistent(Target(call), call.Method.Name, argument, true); }
        public static void AddFloatPersistentListener(UnityEventBase unityEvent, UnityAction<float> call, float argument) { unityEvent.AddPersistent(Target(call), call.Method.Name, argument, true); }
        public static void AddStringPersistentListener(UnityEventBase unityEvent, UnityAction<string> call, string argument) { unityEvent.AddPersistent(Target(call), call.Method.Name, argument, true); }
        public static void AddObjectPersistentListener<T>(UnityEventBase unityEvent, UnityAction<T> call, T argument) where T : Object { unityEvent.AddPersistent(Target(call), call.Method.Name, argument, true); }
    }
}
