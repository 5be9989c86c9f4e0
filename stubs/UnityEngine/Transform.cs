// Part of the stand-in for the Unity engine (this project's own code, not Unity's): Transform and
// RectTransform: the hierarchy (parent, children in sibling order, Find), local and world position,
// rotation and scale, Translate/Rotate, and a plain RectTransform (anchors and pivot do not move the
// object: anchoredPosition3D is the local position).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        protected Transform() { }

        // ---------------------------------------------------------------- hierarchy

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (!ReferenceEquals(t.m_Parent, null)) t = t.m_Parent;
                return t;
            }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count) throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
            return m_Children[index];
        }

        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; !ReferenceEquals(t, null); t = t.m_Parent)
                if (ReferenceEquals(t, parent)) return true;
            return false;
        }

        /// <summary>
        /// The enumerator walks a copy of the child list taken when enumeration starts. Children
        /// added or removed during a foreach are therefore neither seen nor skipped. Unity's
        /// enumerator instead indexes the live list.
        /// </summary>
        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        /// <summary>A direct child by name (inactive ones too), or a path "a/b" below this one.</summary>
        public Transform Find(string n)
        {
            if (n == null) throw new ArgumentNullException("n");
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.m_Children)
                    if (c.gameObject.name == part) { next = c; break; }
                if (ReferenceEquals(next, null)) return null;
                t = next;
            }
            return t;
        }

        /// <summary>For GameObject.Find with a path: the first active object along the path.</summary>
        internal Transform FindActivePath(string path)
        {
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            if (first.Length == 0) return string.IsNullOrEmpty(rest) ? this : FindActivePath(rest);
            foreach (Transform c in m_Children)
            {
                if (c.gameObject.name != first || !c.gameObject.activeInHierarchy) continue;
                Transform found = string.IsNullOrEmpty(rest) ? c : c.FindActivePath(rest);
                if (!ReferenceEquals(found, null)) return found;
            }
            return null;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            if (!ReferenceEquals(p, null) && p.IsChildOf(this))
            {
                Debug.LogError("SetParent: cannot make '" + name + "' a child of its own descendant '" + p.name + "'");
                return;
            }
            GameObject go = gameObject;
            bool toAsset = !ReferenceEquals(p, null) && p.gameObject.m_IsAsset;
            if (go.m_IsAsset && !toAsset && go.m_Live == false && !ReferenceEquals(p, null))
            {
                Debug.LogError("SetParent: '" + name + "' is a prefab asset; instantiate it instead");
                return;
            }
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            bool wasActive = go.activeInHierarchy;
            if (toAsset && !go.m_IsAsset)
            {
                // a live object moved into a prefab asset becomes part of the asset
                if (wasActive) Lifecycle.DeactivateTree(go, true);
                Engine.MakeAsset(go);
                wasActive = false;
            }
            AttachTo(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = ReferenceEquals(p, null) ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool nowActive = go.activeInHierarchy;
            if (!wasActive && nowActive) Lifecycle.ActivateTree(go);
            else if (wasActive && !nowActive) Lifecycle.DeactivateTree(go);
        }

        /// <summary>Moves this transform under p (at the end of its children) without any other effect.</summary>
        internal void AttachTo(Transform p)
        {
            if (!ReferenceEquals(m_Parent, null)) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (!ReferenceEquals(p, null)) p.m_Children.Add(this);
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }
        static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        // ---------------------------------------------------------------- local values

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        // ---------------------------------------------------------------- world values

        public Vector3 position
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = ReferenceEquals(m_Parent, null) ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = ReferenceEquals(m_Parent, null) ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        /// <summary>The world scale, as the product of the local scales (no skew).</summary>
        public Vector3 lossyScale
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalScale : Mul(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
        public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }
        public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }

        /// <summary>A point in this transform's local space to world space.</summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_LocalRotation * Mul(m_LocalScale, p) + m_LocalPosition;
            return ReferenceEquals(m_Parent, null) ? v : m_Parent.TransformPoint(v);
        }

        /// <summary>A world point to this transform's local space.</summary>
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = ReferenceEquals(m_Parent, null) ? p : m_Parent.InverseTransformPoint(p);
            v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }

        /// <summary>A vector in local space to world space: scale and rotation, no position.</summary>
        public Vector3 TransformVector(Vector3 v)
        {
            Vector3 w = m_LocalRotation * Mul(m_LocalScale, v);
            return ReferenceEquals(m_Parent, null) ? w : m_Parent.TransformVector(w);
        }

        /// <summary>A direction in local space to world space: rotation only.</summary>
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World) position = position + translation;
            else position = position + TransformDirection(translation);
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
            else rotation = q * rotation;
        }

        internal virtual void CopyValuesFrom(Transform src)
        {
            m_LocalPosition = src.m_LocalPosition;
            m_LocalRotation = src.m_LocalRotation;
            m_LocalScale = src.m_LocalScale;
        }
    }

    /// <summary>
    /// Plain RectTransform: anchors and pivot are stored but never move the object; anchoredPosition3D is
    /// the local position; sizeDelta is the size. offsetMin/offsetMax are the lower-left and upper-right
    /// edges relative to the anchors (Unity's formulas with the pivot): setting them adjusts sizeDelta and
    /// the position so that the other edge stays put.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + new Vector2(m_SizeDelta.x * (1f - m_Pivot.x), m_SizeDelta.y * (1f - m_Pivot.y)); }
            set
            {
                Vector2 d = value - offsetMax;
                m_SizeDelta = m_SizeDelta + d;
                anchoredPosition = anchoredPosition + new Vector2(d.x * m_Pivot.x, d.y * m_Pivot.y);
            }
        }

        internal override void CopyValuesFrom(Transform src)
        {
            base.CopyValuesFrom(src);
            if (src is RectTransform r)
            {
                m_SizeDelta = r.m_SizeDelta;
                m_AnchorMin = r.m_AnchorMin;
                m_AnchorMax = r.m_AnchorMax;
                m_Pivot = r.m_Pivot;
            }
        }
    }
}
