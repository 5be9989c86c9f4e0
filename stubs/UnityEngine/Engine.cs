// Part of the stand-in for the Unity engine (this project's own code, not Unity's): the player loop.
// EngineHost is the API of the host program and the tests (run a frame, register scene builders, reset the
// world, send application focus/pause/quit); Engine holds the scene's state (live objects, components,
// pending destroys and scene load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the Unity player does around the game's scripts, driven by the host.</summary>
    public static class EngineHost
    {
        /// <summary>
        /// One frame of dt unscaled seconds, in Unity's order: fixed steps for the accumulated scaled time
        /// (Start of new behaviours, FixedUpdate, Physics2D step, WaitForFixedUpdate), Start of behaviours
        /// not started yet, Update, coroutines (null, WaitForSeconds, finished nested coroutines and
        /// operations), LateUpdate, OnGUI, then the deferred Destroys and a pending
        /// scene load.
        /// </summary>
        public static void Frame(float dt)
        {
            if (Engine.s_InFrame) throw new InvalidOperationException("EngineHost.Frame is not re-entrant");
            Engine.s_InFrame = true;
            try
            {
                Engine.RunFrame(dt);
            }
            finally { Engine.s_InFrame = false; }
        }

        /// <summary>Runs frames of dt seconds until at least `seconds` of unscaled time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            if (dt <= 0f) throw new ArgumentOutOfRangeException("dt");
            double end = Time.s_UnscaledTime + seconds - 1e-6;
            do Frame(dt); while (Time.s_UnscaledTime < end);
        }

        /// <summary>The code that builds the named scene's objects (what SceneManager.LoadScene runs).</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (name == null) throw new ArgumentNullException("name");
            Engine.s_Scenes[name] = build ?? throw new ArgumentNullException("build");
        }

        public static void ClearScenes() { Engine.s_Scenes.Clear(); }

        /// <summary>The scene loaded last by SceneManager.LoadScene (null before any).</summary>
        public static string ActiveScene { get { return Engine.s_ActiveScene; } }

        /// <summary>
        /// Runs `build` with Awake/OnEnable held back: objects it creates are in the scene (Find sees them)
        /// but their Awake and OnEnable run only when it returns, in the order they would have run, as when
        /// Unity loads a scene (fields set by the builder are in place before Awake).
        /// </summary>
        public static void BuildDeferred(Action build)
        {
            Engine.s_DeferDepth++;
            try { build(); }
            finally { Engine.s_DeferDepth--; }
            if (Engine.s_DeferDepth == 0) Engine.FlushDeferred();
        }

        /// <summary>Destroys every object in the scene at once (no messages), clears the clock (time 0,
        /// frame 0, timeScale 1), the coroutines, pending destroys and a pending scene load. Registered
        /// scenes and prefab assets are kept.</summary>
        public static void Reset() { Engine.Reset(); }

        public static void SendApplicationFocus(bool hasFocus)
        {
            Engine.SendToActive(m => m.OnApplicationFocus, hasFocus);
        }

        public static void SendApplicationQuit()
        {
            Engine.SendToActive(m => m.OnApplicationQuit);
        }

        /// <summary>Every object in the scene (not prefab assets), in creation order.</summary>
        public static IEnumerable<GameObject> AllGameObjects { get { return Engine.LiveGameObjects(); } }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly HashSet<Object> s_PendingDestroySet = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static string s_PendingScene;
        internal static string s_ActiveScene;
        internal static int s_DeferDepth;
        internal static readonly List<Component> s_DeferredActivations = new List<Component>();
        internal static bool s_InFrame;
        static double s_FixedAccumulator;

        internal static bool HasScene(string name) { return name != null && s_Scenes.ContainsKey(name); }

        // ---------------------------------------------------------------- registry

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            for (int i = 0; i < s_GameObjects.Count; i++)
            {
                GameObject go = s_GameObjects[i];
                if (go.m_Live && !go.m_Destroyed) yield return go;
            }
        }

        /// <summary>Puts the object and its children in the scene (not assets any more).</summary>
        internal static void MakeLive(GameObject go)
        {
            go.m_IsAsset = false;
            if (!go.m_Live && !go.m_Destroyed)
            {
                go.m_Live = true;
                s_GameObjects.Add(go);
                foreach (Component c in go.m_Components) RegisterComponent(c);
            }
            foreach (Transform child in go.m_Transform.m_Children) MakeLive(child.gameObject);
        }

        /// <summary>Takes the object and its children out of the scene: prefab asset parts.</summary>
        internal static void MakeAsset(GameObject go)
        {
            go.m_IsAsset = true;
            if (go.m_Live)
            {
                go.m_Live = false;
                s_GameObjects.Remove(go);
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Registered) continue;
                    c.m_Registered = false;
                    s_Components.Remove(c);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children) MakeAsset(child.gameObject);
        }

        internal static void RegisterComponent(Component c)
        {
            if (c.m_Registered) return;
            c.m_Registered = true;
            s_Components.Add(c);
        }

        static void Compact()
        {
            s_GameObjects.RemoveAll(g => g.m_Destroyed || !g.m_Live);
            s_Components.RemoveAll(c => c.m_Destroyed || !c.m_Registered);
        }

        internal static void FlushDeferred()
        {
            while (s_DeferredActivations.Count > 0)
            {
                Component[] list = s_DeferredActivations.ToArray();
                s_DeferredActivations.Clear();
                foreach (Component c in list) Lifecycle.ActivateComponent(c);
            }
        }

        // ---------------------------------------------------------------- destroy

        internal static void QueueDestroy(Object obj)
        {
            if (s_PendingDestroySet.Add(obj)) s_PendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] list = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                s_PendingDestroySet.Clear();
                foreach (Object o in list) DestroyNow(o, true);
            }
        }

        internal static void DestroyNow(Object obj, bool callbacks)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go) DestroyGameObject(go, callbacks);
            else if (obj is Transform)
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (obj is Component c) DestroyComponent(c, callbacks);
            else obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go, bool callbacks)
        {
            if (go.m_Destroyed) return;
            if (go.m_IsAsset && !go.m_Live && callbacks)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss ('" + go.name + "').");
                return;
            }
            if (callbacks)
            {
                if (go.activeInHierarchy) Lifecycle.DeactivateTree(go, true);
                SendOnDestroy(go);
                if (go.m_Destroyed) return;
            }
            go.m_Transform.AttachTo(null);
            MarkDestroyed(go);
        }

        static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || !c.m_Awoken || c.m_DestroyCalled) continue;
                c.m_DestroyCalled = true;
                Lifecycle.Send(c, Messages.Of(c).OnDestroy);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (!child.gameObject.m_Destroyed) SendOnDestroy(child.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            go.m_Live = false;
            foreach (Component c in go.m_Components)
            {
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                c.m_Destroyed = true;
                c.m_EnableCalled = false;
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (!child.gameObject.m_Destroyed) MarkDestroyed(child.gameObject);
        }

        static void DestroyComponent(Component c, bool callbacks)
        {
            if (c.m_Destroyed) return;
            if (callbacks && c.m_EnableCalled)
            {
                c.m_EnableCalled = false;
                Lifecycle.Send(c, Messages.Of(c).OnDisable);
            }
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (callbacks && c.m_Awoken && !c.m_DestroyCalled)
            {
                c.m_DestroyCalled = true;
                Lifecycle.Send(c, Messages.Of(c).OnDestroy);
            }
            c.m_Destroyed = true;
            c.m_EnableCalled = false;
            if (!ReferenceEquals(c.m_GameObject, null)) c.m_GameObject.m_Components.Remove(c);
        }

        // ---------------------------------------------------------------- scenes

        static void LoadPendingScene()
        {
            string name = s_PendingScene;
            s_PendingScene = null;
            var roots = new List<GameObject>();
            foreach (GameObject go in LiveGameObjects())
                if (ReferenceEquals(go.m_Transform.m_Parent, null) && !go.m_DontDestroyOnLoad) roots.Add(go);
            foreach (GameObject root in roots) DestroyGameObject(root, true);
            Compact();
            s_ActiveScene = name;
            if (!s_Scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' has no builder");
                return;
            }
            try { build(); }
            catch (Exception e) { Lifecycle.LogException(e); }
        }

        // ---------------------------------------------------------------- the frame

        internal static void RunFrame(float dt)
        {
            Time.BeginFrame(dt);

            s_FixedAccumulator += Time.s_DeltaTime;
            float fdt = Time.fixedDeltaTime;
            while (s_FixedAccumulator >= fdt - 1e-7)
            {
                s_FixedAccumulator -= fdt;
                Time.s_FixedTime += fdt;
                Time.s_InFixedStep = true;
                try
                {
                    RunStarts();
                    Broadcast(m => m.FixedUpdate);
                    try { Physics2D.FixedStep(); }
                    catch (Exception e) { Lifecycle.LogException(e); }
                    CoroutineRunner.ResumeFixed();
                }
                finally { Time.s_InFixedStep = false; }
            }

            RunStarts();
            Broadcast(m => m.Update);
            CoroutineRunner.RunPendingOperations();
            CoroutineRunner.ResumeUpdate();
            Broadcast(m => m.LateUpdate);
            Broadcast(m => m.OnGUI);

            for (int guard = 0; guard < 16; guard++)
            {
                ProcessDestroys();
                if (s_PendingScene == null) break;
                LoadPendingScene();
            }
            Compact();
        }

        /// <summary>Start for every awake, enabled, active behaviour that has not started (again for ones
        /// created by those Starts).</summary>
        static void RunStarts()
        {
            for (int pass = 0; pass < 32; pass++)
            {
                bool any = false;
                foreach (Component c in s_Components.ToArray())
                {
                    if (c.m_Started || !c.m_Awoken || c.m_Destroyed || !c.IsEnabledInternal || !c.m_GameObject.IsLiveActive) continue;
                    c.m_Started = true;
                    any = true;
                    MethodInfo start = Messages.Of(c).Start;
                    if (start == null) continue;
                    object r = Lifecycle.Send(c, start);
                    if (r is IEnumerator routine && c is MonoBehaviour mb && !c.m_Destroyed && c.m_GameObject.IsLiveActive)
                        CoroutineRunner.Start(mb, routine);
                }
                if (!any) break;
            }
        }

        static void Broadcast(Func<Messages, MethodInfo> select)
        {
            foreach (Component c in s_Components.ToArray())
            {
                if (!Lifecycle.Runs(c)) continue;
                MethodInfo m = select(Messages.Of(c));
                if (m != null) Lifecycle.Send(c, m);
            }
        }

        internal static void SendToActive(Func<Messages, MethodInfo> select, params object[] args)
        {
            foreach (Component c in s_Components.ToArray())
            {
                if (c.m_Destroyed || !c.IsEnabledInternal || ReferenceEquals(c.m_GameObject, null) || !c.m_GameObject.IsLiveActive) continue;
                MethodInfo m = select(Messages.Of(c));
                if (m != null) Lifecycle.Send(c, m, args);
            }
        }

        // ---------------------------------------------------------------- reset

        internal static void Reset()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
            {
                if (go.m_Destroyed) continue;
                go.m_Destroyed = true;
                go.m_Live = false;
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour mb) mb.m_Coroutines.Clear();
                    c.m_Destroyed = true;
                    c.m_EnableCalled = false;
                    c.m_Registered = false;
                }
            }
            s_GameObjects.Clear();
            s_Components.Clear();
            s_PendingDestroy.Clear();
            s_PendingDestroySet.Clear();
            s_PendingScene = null;
            s_ActiveScene = null;
            s_DeferDepth = 0;
            s_DeferredActivations.Clear();
            s_FixedAccumulator = 0;
            CoroutineRunner.Reset();
            Time.Reset();
        }
    }
}
