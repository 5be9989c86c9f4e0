// Part of the stand-in for the Unity engine (this project's own code, not Unity's): UnityEngine.UI (Graphic, Image, Text, Button, Slider, mesh effects) and UIVertex.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>One vertex of a UI mesh.</summary>
    [Serializable]
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color color;
        public Vector2 uv0;

        public static UIVertex simpleVert
        {
            get
            {
                UIVertex v = new UIVertex();
                v.position = Vector3.zero;
                v.normal = Vector3.back;
                v.color = Color.white;
                v.uv0 = Vector2.zero;
                return v;
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Vertices and triangle indices of a UI mesh under construction.</summary>
    public class VertexHelper : IDisposable
    {
        private readonly List<UIVertex> m_Verts = new List<UIVertex>();
        private readonly List<int> m_Indices = new List<int>();

        public int currentVertCount { get { return m_Verts.Count; } }
        public int currentIndexCount { get { return m_Indices.Count; } }

        public void Clear()
        {
            m_Verts.Clear();
            m_Indices.Clear();
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            m_Verts[i] = vertex;
        }

        public void AddVert(Vector3 position, Color color, Vector2 uv0)
        {
            UIVertex v = UIVertex.simpleVert;
            v.position = position;
            v.color = color;
            v.uv0 = uv0;
            m_Verts.Add(v);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        /// <summary>The triangle list expanded: one vertex per index.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null)
                return;
            stream.Clear();
            foreach (int i in m_Indices)
                stream.Add(m_Verts[i]);
        }

        /// <summary>A copy of the vertices (not the stream).</summary>
        public List<UIVertex> GetVertices()
        {
            return new List<UIVertex>(m_Verts);
        }

        public void Dispose()
        {
            Clear();
        }
    }

    /// <summary>
    /// Base of UI visuals. Nothing is drawn; the mesh is still built (OnPopulateMesh, then the mesh
    /// effects on the same object) when the graphic is rebuilt: at Canvas.ForceUpdateCanvases for
    /// graphics changed since, or directly with Rebuild().
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        private static readonly List<Graphic> s_Dirty = new List<Graphic>();

        [SerializeField] private Color m_Color = Color.white;
        [NonSerialized] private bool m_VertsDirty = true;
        [NonSerialized] private VertexHelper m_Mesh;

        public Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color.Equals(value))
                    return;
                m_Color = value;
                SetVerticesDirty();
            }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>The mesh built by the last rebuild (after mesh effects), or null before the first.</summary>
        public VertexHelper builtMesh { get { return m_Mesh; } }

        public void SetVerticesDirty()
        {
            m_VertsDirty = true;
            if (!s_Dirty.Contains(this))
                s_Dirty.Add(this);
        }

        public void SetAllDirty()
        {
            SetVerticesDirty();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        /// <summary>Builds the mesh now and runs the mesh effects of this object on it.</summary>
        public VertexHelper Rebuild()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (MonoBehaviour mb in transform.GetComponents<MonoBehaviour>())
            {
                IMeshModifier mod = mb as IMeshModifier;
                if (mod != null && mb != null)
                    mod.ModifyMesh(vh);
            }
            m_Mesh = vh;
            m_VertsDirty = false;
            return vh;
        }

        /// <summary>Rebuilds the changed graphics that are active (inactive ones stay pending).</summary>
        internal static void RebuildDirtyGraphics()
        {
            Graphic[] pending = s_Dirty.ToArray();
            s_Dirty.Clear();
            foreach (Graphic g in pending)
            {
                if (g == null || !g.m_VertsDirty)
                    continue;
                if (!g.IsActive())
                {
                    s_Dirty.Add(g);
                    continue;
                }
                try
                {
                    g.Rebuild();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>The local rectangle (centred pivot): x, y = bottom-left; sized by sizeDelta.</summary>
        protected Rect GetPixelRect()
        {
            RectTransform rt = rectTransform;
            Vector2 size = rt != null ? rt.sizeDelta : Vector2.zero;
            return new Rect(-size.x / 2f, -size.y / 2f, size.x, size.y);
        }

        /// <summary>Default mesh: one quad over the rectangle.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = GetPixelRect();
            AddQuad(vh, r.xMin, r.yMin, r.xMax, r.yMax, m_Color);
        }

        /// <summary>Adds a quad: bottom-left, top-left, top-right, bottom-right.</summary>
        protected static void AddQuad(VertexHelper vh, float x0, float y0, float x1, float y1, Color c)
        {
            int start = vh.currentVertCount;
            vh.AddVert(new Vector3(x0, y0), c, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(x0, y1), c, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(x1, y1), c, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(x1, y0), c, new Vector2(1f, 0f));
            vh.AddTriangle(start, start + 1, start + 2);
            vh.AddTriangle(start + 2, start + 3, start);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Filled = 3
        }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                if (ReferenceEquals(m_Sprite, value))
                    return;
                m_Sprite = value;
                SetVerticesDirty();
            }
        }

        public Type type { get { return m_Type; } }

        /// <summary>Clamped to [0, 1].</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    /// <summary>
    /// A text label. Its mesh is a plain layout: one quad per character, newlines included (as
    /// Unity did before 2019.1), each fontSize/2 wide and fontSize high, aligned in the rectangle.
    /// </summary>
    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (v == m_Text)
                    return;
                m_Text = v;
                SetVerticesDirty();
            }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set
            {
                if (value == m_FontSize)
                    return;
                m_FontSize = value;
                SetVerticesDirty();
            }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set
            {
                if (value == m_Alignment)
                    return;
                m_Alignment = value;
                SetVerticesDirty();
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            string s = m_Text ?? "";
            if (s.Length == 0)
                return;
            Rect r = GetPixelRect();
            float adv = m_FontSize * 0.5f;
            float lineH = m_FontSize;
            string[] lines = s.Split('\n');
            float total = lines.Length * lineH;
            int h = (int)m_Alignment % 3; // 0 left, 1 centre, 2 right
            int v = (int)m_Alignment / 3; // 0 upper, 1 middle, 2 lower
            float top = v == 0 ? r.yMax : v == 1 ? total / 2f : r.yMin + total;
            for (int li = 0; li < lines.Length; li++)
            {
                string line = lines[li];
                float width = line.Length * adv;
                float x = h == 0 ? r.xMin : h == 1 ? -width / 2f : r.xMax - width;
                float y1 = top - li * lineH;
                float y0 = y1 - lineH;
                for (int ci = 0; ci < line.Length; ci++)
                {
                    AddCharQuad(vh, x, y0, x + adv, y1);
                    x += adv;
                }
                if (li < lines.Length - 1)
                    AddCharQuad(vh, x, y0, x, y1); // the newline: an empty quad at the line's end
            }
        }

        /// <summary>A character quad: top-left, top-right, bottom-right, bottom-left.</summary>
        private void AddCharQuad(VertexHelper vh, float x0, float y0, float x1, float y1)
        {
            int start = vh.currentVertCount;
            Color c = color;
            vh.AddVert(new Vector3(x0, y1), c, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(x1, y1), c, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(x1, y0), c, new Vector2(1f, 0f));
            vh.AddVert(new Vector3(x0, y0), c, new Vector2(0f, 0f));
            vh.AddTriangle(start, start + 1, start + 2);
            vh.AddTriangle(start + 2, start + 3, start);
        }
    }

    /// <summary>Base of the interactive controls.</summary>
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }
    }

    /// <summary>
    /// A button: a pointer click (OnPointerClick) on an enabled, active, interactable button invokes
    /// onClick. onClick.Invoke() itself runs whatever the button's state.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick ?? (m_OnClick = new ButtonClickedEvent()); }
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
                return;
            Press();
        }

        private void Press()
        {
            if (!IsActive() || !IsInteractable())
                return;
            onClick.Invoke();
        }
    }

    /// <summary>A slider: value is kept within [0, 1], the default range, which no view changes.</summary>
    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;

        public virtual float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    /// <summary>Base of mesh effects: ModifyMesh is called each time the Graphic on the same object rebuilds its mesh.</summary>
    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        [NonSerialized] private Graphic m_Graphic;

        protected Graphic graphic
        {
            get
            {
                if (m_Graphic == null)
                    m_Graphic = GetComponent<Graphic>();
                return m_Graphic;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (graphic != null)
                graphic.SetVerticesDirty();
        }

        protected override void OnDisable()
        {
            if (graphic != null)
                graphic.SetVerticesDirty();
            base.OnDisable();
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
