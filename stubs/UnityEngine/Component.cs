// Part of the stand-in for the Unity engine (this project's own code, not Unity's): Component, Behaviour,
// MonoBehaviour, and the life cycle: message methods (Awake, OnEnable, Start, Update, ...) found by
// reflection and called in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Message methods are found once per component type by reflection and cached in Messages, then
    /// sent through Lifecycle, which catches any exception and logs it with the reflection frames
    /// removed from its stack trace. ActivateTree sends Awake once, then OnEnable to enabled
    /// components, on a live and active object: first its own components, then its children.
    /// DeactivateTree stops each MonoBehaviour's coroutines and sends OnDisable only to components
    /// that were sent OnEnable, then does the same for the children. While Engine.s_DeferDepth is
    /// above zero, ActivateComponent puts the component in Engine.s_DeferredActivations and sends
    /// nothing.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_EnableCalled;
        internal bool m_Started;
        internal bool m_DestroyCalled;
        internal bool m_Registered;

        // The GameObject a component is being constructed for, so that constructors can already use it.
        static GameObject s_Constructing;

        public Component()
        {
            m_GameObject = s_Constructing;
            s_Constructing = null;
        }

        internal static Component Construct(Type type, GameObject owner)
        {
            GameObject previous = s_Constructing;
            s_Constructing = owner;
            try
            {
                var c = (Component)Activator.CreateInstance(type, true);
                c.m_GameObject = owner;
                return c;
            }
            finally { s_Constructing = previous; }
        }

        internal override bool IsDestroyedInternal
        {
            get { return m_Destroyed || ReferenceEquals(m_GameObject, null) || m_GameObject.m_Destroyed; }
        }

        internal override string GetNameInternal() { return ReferenceEquals(m_GameObject, null) ? "" : m_GameObject.name; }
        internal override void SetNameInternal(string value) { if (!ReferenceEquals(m_GameObject, null)) m_GameObject.name = value; }

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return ReferenceEquals(m_GameObject, null) ? null : m_GameObject.m_Transform; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

        /// <summary>Is the component switched on (Behaviour.enabled; always true for other components)?</summary>
        internal virtual bool IsEnabledInternal { get { return true; } }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (ReferenceEquals(m_GameObject, null) || !m_GameObject.IsLiveActive || m_Destroyed) return;
                if (value) Lifecycle.ActivateComponent(this);
                else if (m_EnableCalled)
                {
                    m_EnableCalled = false;
                    Lifecycle.Send(this, Messages.Of(this).OnDisable);
                }
            }
        }

        internal override bool IsEnabledInternal { get { return m_Enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        /// <summary>Runs the routine now up to its first yield; it then resumes as the yielded value says.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (ReferenceEquals(m_GameObject, null) || !m_GameObject.IsLiveActive || IsDestroyedInternal)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return CoroutineRunner.Start(this, routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) CoroutineRunner.Stop(c);
            m_Coroutines.Clear();
        }
    }

    /// <summary>The message methods a component type defines (any access, declared in its class chain).</summary>
    internal sealed class Messages
    {
        public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnGUI;
        public MethodInfo OnApplicationFocus, OnApplicationQuit;

        static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();

        public static Messages Of(Component c) { return Of(c.GetType()); }

        public static Messages Of(Type type)
        {
            if (s_Cache.TryGetValue(type, out Messages m)) return m;
            m = new Messages
            {
                Awake = Find(type, "Awake", null),
                OnEnable = Find(type, "OnEnable", null),
                Start = Find(type, "Start", null),
                FixedUpdate = Find(type, "FixedUpdate", null),
                Update = Find(type, "Update", null),
                LateUpdate = Find(type, "LateUpdate", null),
                OnDisable = Find(type, "OnDisable", null),
                OnDestroy = Find(type, "OnDestroy", null),
                OnGUI = Find(type, "OnGUI", null),
                OnApplicationFocus = Find(type, "OnApplicationFocus", typeof(bool)),
                OnApplicationQuit = Find(type, "OnApplicationQuit", null),
            };
            s_Cache[type] = m;
            return m;
        }

        static MethodInfo Find(Type type, string name, Type arg)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition || mi.IsAbstract) continue;
                    ParameterInfo[] ps = mi.GetParameters();
                    if (arg == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType == arg) return mi;
                }
            }
            return null;
        }
    }

    /// <summary>Calls message methods in Unity's order.</summary>
    internal static class Lifecycle
    {
        static readonly object[] s_NoArgs = new object[0];

        /// <summary>Calls a message; an exception is logged (with its stack trace) and does not escape.</summary>
        internal static object Send(Component c, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try
            {
                return m.Invoke(c, args == null || args.Length == 0 ? s_NoArgs : args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return null;
        }

        internal static void LogException(Exception e)
        {
            // the frames of the reflection call that ran the message are not the game's
            var lines = new List<string>();
            foreach (string line in (e.StackTrace ?? "").Split('\n'))
                if (!line.TrimStart().StartsWith("at System.Reflection.") && !line.Contains("at InvokeStub_")) lines.Add(line.TrimEnd('\r'));
            Debug.LogErrorWithTrace(e.GetType().FullName + ": " + e.Message, string.Join(Environment.NewLine, lines));
        }

        /// <summary>Awake (once) then OnEnable, if the component's object is live and active.</summary>
        internal static void ActivateComponent(Component c)
        {
            if (Engine.s_DeferDepth > 0)
            {
                Engine.s_DeferredActivations.Add(c);
                return;
            }
            GameObject go = c.m_GameObject;
            if (c.m_Destroyed || ReferenceEquals(go, null) || !go.IsLiveActive) return;
            Messages m = Messages.Of(c);
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Send(c, m.Awake);
                if (c.m_Destroyed || !go.IsLiveActive) return;
            }
            if (c.IsEnabledInternal && !c.m_EnableCalled)
            {
                c.m_EnableCalled = true;
                Send(c, m.OnEnable);
            }
        }

        /// <summary>The object has become active in the hierarchy: its components, then its active children.</summary>
        internal static void ActivateTree(GameObject go)
        {
            if (!go.IsLiveActive) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.IsLiveActive) return;
                if (!ReferenceEquals(c.m_GameObject, go)) continue;
                ActivateComponent(c);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (!go.IsLiveActive) return;
                if (!ReferenceEquals(child.m_Parent, go.m_Transform)) continue;
                ActivateTree(child.gameObject);
            }
        }

        /// <summary>The object has stopped being active in the hierarchy: OnDisable on what was enabled,
        /// coroutines stopped, then the same for its children.</summary>
        internal static void DeactivateTree(GameObject go, bool destroying = false)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c.m_EnableCalled)
                {
                    c.m_EnableCalled = false;
                    Send(c, Messages.Of(c).OnDisable);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (!ReferenceEquals(child.m_Parent, go.m_Transform)) continue;
                GameObject cg = child.gameObject;
                if (!destroying && cg.activeInHierarchy) continue; // re-activated meanwhile
                DeactivateTree(cg, destroying);
            }
        }

        /// <summary>May the per-frame messages (Update, ...) be sent to this component now?</summary>
        internal static bool Runs(Component c)
        {
            return !c.m_Destroyed && c.m_Started && c.IsEnabledInternal && !ReferenceEquals(c.m_GameObject, null) && c.m_GameObject.IsLiveActive;
        }
    }
}
