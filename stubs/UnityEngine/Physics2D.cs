// Part of the stand-in for the Unity engine (this project's own code, not Unity's): colliders, rigidbodies, layers and a plain 2D physics step (triggers, raycasts).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>3D collider. Nothing in the stand-in simulates 3D physics, so 3D trigger messages never fire.</summary>
    public class Collider : Component
    {
    }

    public class Joint : Component
    {
    }

    public class ConfigurableJoint : Joint
    {
    }

    public enum CollisionDetectionMode2D
    {
        Discrete = 0,
        Continuous = 1
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
    }

    /// <summary>
    /// A 2D body. The stand-in does not integrate forces; a body only marks its colliders (and its
    /// children's) as able to raise trigger messages. Objects are moved through their transforms.
    /// </summary>
    public class Rigidbody2D : Component
    {
        [SerializeField] private float m_GravityScale = 1f;
        [SerializeField] private CollisionDetectionMode2D m_CollisionDetection = CollisionDetectionMode2D.Discrete;
        [SerializeField] private RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;

        public float gravityScale { get { return m_GravityScale; } set { m_GravityScale = value; } }
        public CollisionDetectionMode2D collisionDetectionMode { get { return m_CollisionDetection; } set { m_CollisionDetection = value; } }
        public RigidbodyType2D bodyType { get { return m_BodyType; } set { m_BodyType = value; } }
    }

    /// <summary>Base of the 2D colliders; bounds are axis-aligned around the transform's world position (rotation ignored).</summary>
    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        /// <summary>The Rigidbody2D on this object or the nearest parent that has one, else null.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                Transform t = transform;
                while (t != null)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                        return rb;
                    t = t.parent;
                }
                return null;
            }
        }

        internal Vector2 WorldCenter
        {
            get { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
        }

        internal abstract bool IsCircle { get; }

        /// <summary>Half extents of the world-space box (boxes) or the world radius in x (circles).</summary>
        internal abstract Vector2 WorldHalfExtents { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);

        /// <summary>Size in the object's local units (scaled by lossyScale for the world box).</summary>
        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        internal override bool IsCircle { get { return false; } }

        internal override Vector2 WorldHalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(m_Size.x * s.x) * 0.5f, Math.Abs(m_Size.y * s.y) * 0.5f);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        /// <summary>Radius in local units; the world radius uses the larger of |lossyScale.x| and |lossyScale.y|.</summary>
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal override bool IsCircle { get { return true; } }

        internal override Vector2 WorldHalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = Math.Abs(m_Radius) * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Vector2(r, r);
            }
        }
    }

    public struct RaycastHit2D
    {
        private float m_Distance;

        internal RaycastHit2D(float distance)
        {
            m_Distance = distance;
        }

        /// <summary>Distance from the ray origin to the hit point.</summary>
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
    }

    /// <summary>
    /// Layer names from ProjectSettings/Layers.txt next to the program (lines "index name"), on top
    /// of Unity's built-in layers 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water and 5 UI.
    /// </summary>
    [Serializable]
    public struct LayerMask
    {
        [SerializeField] private int m_Mask;

        private static string[] s_Names;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.m_Mask = intVal;
            return m;
        }

        /// <summary>The layer index of a name, or -1 when no layer has that name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (layerName == null)
                return -1;
            string[] names = Names;
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] != null && names[i] == layerName)
                    return i;
            }
            return -1;
        }

        /// <summary>The name of a layer index, or "" when the layer has no name.</summary>
        public static string LayerToName(int layer)
        {
            string[] names = Names;
            if (layer < 0 || layer >= names.Length)
                return "";
            return names[layer] ?? "";
        }

        /// <summary>A bit mask with the bit of every named layer set; unknown names are skipped.</summary>
        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null)
                throw new ArgumentNullException("layerNames");
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer != -1)
                    mask |= 1 << layer;
            }
            return mask;
        }

        private static string[] Names
        {
            get
            {
                if (s_Names == null)
                    s_Names = LoadNames(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Layers.txt"));
                return s_Names;
            }
        }

        private static string[] LoadNames(string path)
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            if (!File.Exists(path))
                return names;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                int sp = line.IndexOfAny(new[] { ' ', '\t' });
                if (sp <= 0)
                    continue;
                int index;
                if (!int.TryParse(line.Substring(0, sp), out index) || index < 0 || index >= 32)
                {
                    Debug.LogError("Layers.txt: bad line \"" + raw + "\"");
                    continue;
                }
                string name = line.Substring(sp + 1).Trim();
                if (name.Length > 0)
                    names[index] = name;
            }
            return names;
        }
    }

    public static class Physics2D
    {
        private struct PairKey : IEquatable<PairKey>
        {
            public readonly Collider2D A;
            public readonly Collider2D B;

            public PairKey(Collider2D a, Collider2D b)
            {
                A = a;
                B = b;
            }

            public bool Equals(PairKey other)
            {
                return ReferenceEquals(A, other.A) && ReferenceEquals(B, other.B);
            }

            public override bool Equals(object obj)
            {
                return obj is PairKey k && Equals(k);
            }

            public override int GetHashCode()
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(A) * 397
                    ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(B);
            }
        }

        private static HashSet<PairKey> s_Overlapping = new HashSet<PairKey>();

        private static readonly Dictionary<(Type, string), MethodInfo> s_MessageCache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// One fixed step: finds trigger pairs (one collider a trigger, one of the two objects with a
        /// Rigidbody2D on itself or a parent) that start overlapping, then sends OnTriggerEnter2D to
        /// every MonoBehaviour on both objects.
        /// </summary>
        internal static void FixedStep()
        {
            List<Collider2D> colliders = CollectColliders<Collider2D>();
            int n = colliders.Count;
            Rigidbody2D[] bodies = new Rigidbody2D[n];
            for (int i = 0; i < n; i++)
                bodies[i] = colliders[i].attachedRigidbody;

            HashSet<PairKey> now = new HashSet<PairKey>();
            List<PairKey> entered = new List<PairKey>();
            for (int i = 0; i < n; i++)
            {
                Collider2D a = colliders[i];
                for (int j = i + 1; j < n; j++)
                {
                    Collider2D b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger)
                        continue;
                    if (bodies[i] == null && bodies[j] == null)
                        continue;
                    // Colliders on the same body (or object) never touch each other.
                    if (ReferenceEquals(a.gameObject, b.gameObject))
                        continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j]))
                        continue;
                    if (!Overlap(a, b))
                        continue;
                    PairKey key = Order(a, b);
                    now.Add(key);
                    if (!s_Overlapping.Contains(key))
                        entered.Add(key);
                }
            }

            s_Overlapping = now;

            foreach (PairKey k in entered)
            {
                SendTrigger(k.A, k.B, "OnTriggerEnter2D");
                SendTrigger(k.B, k.A, "OnTriggerEnter2D");
            }
        }

        private static PairKey Order(Collider2D a, Collider2D b)
        {
            return a.GetInstanceID() <= b.GetInstanceID() ? new PairKey(a, b) : new PairKey(b, a);
        }

        private static List<T> CollectColliders<T>() where T : Collider2D
        {
            List<T> result = new List<T>();
            foreach (GameObject go in EngineHost.AllGameObjects)
            {
                if (go == null || !go.activeInHierarchy)
                    continue;
                foreach (T c in go.transform.GetComponents<T>())
                {
                    if (c != null && c.enabled)
                        result.Add(c);
                }
            }
            return result;
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ca = a.WorldCenter, cb = b.WorldCenter;
            Vector2 ha = a.WorldHalfExtents, hb = b.WorldHalfExtents;
            if (a.IsCircle && b.IsCircle)
            {
                float r = ha.x + hb.x;
                return (ca - cb).sqrMagnitude < r * r;
            }
            if (!a.IsCircle && !b.IsCircle)
            {
                return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
            }
            // Box against circle: the box point nearest to the circle's centre.
            Vector2 boxC = a.IsCircle ? cb : ca;
            Vector2 boxH = a.IsCircle ? hb : ha;
            Vector2 circC = a.IsCircle ? ca : cb;
            float radius = a.IsCircle ? ha.x : hb.x;
            float nx = Mathf.Clamp(circC.x, boxC.x - boxH.x, boxC.x + boxH.x);
            float ny = Mathf.Clamp(circC.y, boxC.y - boxH.y, boxC.y + boxH.y);
            float dx = circC.x - nx, dy = circC.y - ny;
            return dx * dx + dy * dy < radius * radius;
        }

        private static void SendTrigger(Collider2D self, Collider2D other, string message)
        {
            // A destroyed object gets no message.
            if (self == null)
                return;
            foreach (MonoBehaviour mb in self.transform.GetComponents<MonoBehaviour>())
            {
                if (mb == null)
                    continue;
                MethodInfo m = FindMessage(mb.GetType(), message);
                if (m == null)
                    continue;
                try
                {
                    m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { other } : null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
        }

        private static MethodInfo FindMessage(Type type, string name)
        {
            var key = (type, name);
            MethodInfo found;
            if (s_MessageCache.TryGetValue(key, out found))
                return found;
            found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(typeof(Collider2D)))
                    {
                        found = m;
                        break;
                    }
                    if (ps.Length == 0 && found == null)
                        found = m;
                }
            }
            s_MessageCache[key] = found;
            return found;
        }

        /// <summary>
        /// Casts a ray against enabled BoxCollider2Ds on active objects whose layer is in the mask and
        /// whose transform z lies in [minDepth, maxDepth]. Fills results nearest first from index 0
        /// and returns the number of hits stored. A ray starting inside a box hits it at distance 0.
        /// </summary>
        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask, float minDepth, float maxDepth)
        {
            if (results == null || results.Length == 0)
                return 0;
            Vector2 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f)
                return 0;
            if (float.IsInfinity(distance) || distance < 0f)
                distance = distance < 0f ? 0f : float.PositiveInfinity;

            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D box in CollectColliders<BoxCollider2D>())
            {
                int layer = box.gameObject.layer;
                if (layer < 0 || layer > 31 || (layerMask & (1 << layer)) == 0)
                    continue;
                float z = box.transform.position.z;
                if (z < minDepth || z > maxDepth)
                    continue;
                float t;
                if (RayBox(origin, dir, box.WorldCenter, box.WorldHalfExtents, out t) && t <= distance)
                    hits.Add(new RaycastHit2D(t));
            }
            hits.Sort((h1, h2) => h1.distance.CompareTo(h2.distance));
            int count = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++)
                results[i] = hits[i];
            return count;
        }

        /// <summary>Slab test of a ray (unit direction) against an axis-aligned box; t is the entry distance.</summary>
        private static bool RayBox(Vector2 o, Vector2 d, Vector2 c, Vector2 h, out float t)
        {
            t = 0f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y;
                float da = axis == 0 ? d.x : d.y;
                float lo = (axis == 0 ? c.x - h.x : c.y - h.y);
                float hi = (axis == 0 ? c.x + h.x : c.y + h.y);
                if (Math.Abs(da) < 1e-12f)
                {
                    if (oa < lo || oa > hi)
                        return false;
                    continue;
                }
                float t1 = (lo - oa) / da;
                float t2 = (hi - oa) / da;
                if (t1 > t2)
                {
                    float tmp = t1; t1 = t2; t2 = tmp;
                }
                if (t1 > tMin)
                    tMin = t1;
                if (t2 < tMax)
                    tMax = t2;
                if (tMin > tMax)
                    return false;
            }
            if (tMax < 0f)
                return false;
            if (tMin < 0f)
            {
                // Origin inside the box.
                t = 0f;
                return true;
            }
            t = tMin;
            return true;
        }
    }
}
