// Part of the stand-in for the Unity engine (this project's own code, not Unity's): UnityEngine.GameObject:
// components, activation (Awake/OnEnable/OnDisable as Unity orders them), layer, tag, Find, and "asset"
// GameObjects (prefabs the Resources loader builds outside the scene).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal RectTransform m_Transform;
        internal bool m_ActiveSelf = true;
        internal int m_Layer;
        internal string m_Tag = "Untagged";
        /// <summary>A prefab asset: outside the scene, no messages ever run on it.</summary>
        internal bool m_IsAsset;
        /// <summary>Registered in the scene (set once the object is live).</summary>
        internal bool m_Live;
        internal bool m_DontDestroyOnLoad;
        string m_GoName;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            Engine.MakeLive(this);
        }

        /// <summary>An object not yet in the scene (asset, or a clone under construction).</summary>
        internal GameObject(string name, bool asset)
        {
            m_GoName = name ?? "";
            m_IsAsset = true;
            m_Transform = (RectTransform)Component.Construct(typeof(RectTransform), this);
            m_Components.Add(m_Transform);
        }

        /// <summary>A prefab asset for the Resources loader: never awake, never found, survives scene loads.
        /// Children built under an asset parent (SetParent to it) are assets too.</summary>
        internal static GameObject CreateAsset(string name)
        {
            return new GameObject(name, true);
        }

        internal override string GetNameInternal() { return m_GoName; }
        internal override void SetNameInternal(string value) { m_GoName = value ?? ""; }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }

        public int layer
        {
            get { return m_Layer; }
            set
            {
                if (value < 0 || value > 31)
                {
                    Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]");
                    return;
                }
                m_Layer = value;
            }
        }

        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_IsAsset || m_Destroyed || !m_ActiveSelf) return false;
                Transform p = m_Transform.m_Parent;
                return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) Lifecycle.ActivateTree(this);
            else if (was && !now) Lifecycle.DeactivateTree(this);
        }

        // ---------------------------------------------------------------- components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: " + (componentType == null ? "null" : componentType.FullName) + " is not a concrete Component type");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent: the GameObject '" + name + "' already has a Transform");
                return null;
            }
            Component c = AddComponentInternal(componentType);
            if (c == null) return null;
            if (m_Live) Engine.RegisterComponent(c);
            if (activeInHierarchy) Lifecycle.ActivateComponent(c);
            return c;
        }

        internal Component AddComponentInternal(Type componentType)
        {
            Component c;
            try { c = Component.Construct(componentType, this); }
            catch (Exception e)
            {
                Debug.LogError("AddComponent(" + componentType.Name + ") failed: " + (e.InnerException ?? e));
                return null;
            }
            m_Components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        // ---------------------------------------------------------------- Find

        /// <summary>An active object in the scene by name, or by a path from a root ("Canvas/Panel").</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? null : path.Substring(slash + 1);
                foreach (GameObject root in Engine.LiveGameObjects())
                {
                    if (!ReferenceEquals(root.m_Transform.m_Parent, null) || root.name != first || !root.activeInHierarchy) continue;
                    Transform t = string.IsNullOrEmpty(rest) ? root.m_Transform : root.m_Transform.FindActivePath(rest);
                    if (!ReferenceEquals(t, null)) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.LiveGameObjects())
                if (go.GetNameInternal() == name && go.activeInHierarchy) return go;
            return null;
        }

        internal bool IsLiveActive { get { return m_Live && activeInHierarchy; } }
    }
}
