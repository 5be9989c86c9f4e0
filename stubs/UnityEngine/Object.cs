// Part of the stand-in for the Unity engine (this project's own code, not Unity's): UnityEngine.Object,
// the base of every engine object: name, instance id, Unity's "destroyed equals null" rule, Instantiate
// (deep copy of a hierarchy and its serialized fields), deferred Destroy, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Gives every engine object a number taken from one counter, so ids count up from 1 in
    /// creation order. Once an object is marked destroyed, it compares equal to null through ==, !=
    /// and Equals. Instantiate hands game objects and components to Cloner for a copy of their
    /// whole hierarchy, and makes a member-by-member copy of anything else. Destroy and
    /// FindObjectOfType go through Engine's queue and its list of live objects.
    /// </summary>
    public class Object
    {
        static int s_NextInstanceID;

        int m_InstanceID;
        string m_Name = "";
        internal bool m_Destroyed;

        public Object()
        {
            m_InstanceID = ++s_NextInstanceID;
        }

        public string name
        {
            get { return GetNameInternal(); }
            set { SetNameInternal(value); }
        }

        internal virtual string GetNameInternal() { return m_Name; }
        internal virtual void SetNameInternal(string value) { m_Name = value ?? ""; }

        public int GetInstanceID() { return m_InstanceID; }

        /// <summary>True once the object has been destroyed (a component also when its GameObject is).</summary>
        internal virtual bool IsDestroyedInternal { get { return m_Destroyed; } }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.IsDestroyedInternal;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            if (ReferenceEquals(other, null)) return IsNull(this);
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() { return m_InstanceID; }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // ---------------------------------------------------------------- Instantiate

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, true);
        }

        static Object CloneObject(Object original, Transform parent, bool parentGiven)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (parentGiven && !ReferenceEquals(parent, null) && IsNull(parent))
                throw new ArgumentException("The parent you want to instantiate under has been destroyed.");
            if (original is GameObject go)
                return Cloner.CloneHierarchy(go, parent);
            if (original is Component comp)
            {
                GameObject src = comp.gameObject;
                int index = src.m_Components.IndexOf(comp);
                GameObject clone = Cloner.CloneHierarchy(src, parent);
                return clone.m_Components[index];
            }
            // plain assets (Sprite, Texture2D, ScriptableObject, ...): shallow copy with its own id
            Object copy = original.CloneAssetInternal();
            copy.m_InstanceID = ++s_NextInstanceID;
            copy.m_Destroyed = false;
            copy.m_Name = original.name + "(Clone)";
            return copy;
        }

        internal virtual Object CloneAssetInternal()
        {
            // MemberwiseClone shares every reference-type field of the asset, such as lists,
            // arrays and nested class instances, between the original and the copy. Unity's
            // Instantiate of an asset instead copies the asset's serialized data into new values.
            return (Object)MemberwiseClone();
        }

        // ---------------------------------------------------------------- Destroy and friends

        /// <summary>Destroys the object at the end of the current frame (after the update loop).</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject;
            if (go == null && target is Component c) go = c.gameObject;
            if (go == null) return;
            // The flag goes on the root of the target's hierarchy, so passing a child, or a
            // component on a child, keeps the whole hierarchy across loads. Unity only accepts
            // root objects, or components on them, and logs a warning for any other target.
            go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.LiveGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
    }

    /// <summary>
    /// Instantiate's copy: the hierarchy (names, active flags, layer, tag, transform values) and each
    /// component's serialized fields. Game classes follow Unity's serialization rules (public and
    /// [SerializeField] fields, [Serializable] classes, arrays and List&lt;T&gt;); classes of this engine
    /// stand-in copy all their instance fields except [NonSerialized] ones and delegates. References to
    /// objects inside the copied hierarchy are re-pointed to the copies.
    /// </summary>
    internal static class Cloner
    {
        const int MaxDepth = 10;
        static readonly Assembly EngineAssembly = typeof(Object).Assembly;

        sealed class Context
        {
            public readonly Dictionary<Object, Object> Map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            public readonly Dictionary<object, object> Plain = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        }

        static readonly object Skip = new object();

        internal static GameObject CloneHierarchy(GameObject src, Transform parent)
        {
            var ctx = new Context();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, ctx, pairs);
            root.name = src.name + "(Clone)";
            foreach (var p in pairs) CopyComponent(p.Key, p.Value, ctx);

            bool parentIsAsset = !ReferenceEquals(parent, null) && parent.gameObject.m_IsAsset;
            if (!ReferenceEquals(parent, null)) root.transform.AttachTo(parent);
            if (!parentIsAsset)
            {
                Engine.MakeLive(root);
                if (root.activeInHierarchy) Lifecycle.ActivateTree(root);
            }
            return root;
        }

        static GameObject CloneTree(GameObject src, Context ctx, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name, true);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.m_Layer = src.m_Layer;
            dst.m_Tag = src.m_Tag;
            ctx.Map[src] = dst;
            RectTransform st = src.m_Transform, dt = dst.m_Transform;
            ctx.Map[st] = dt;
            dt.CopyValuesFrom(st);
            foreach (Component c in src.m_Components)
            {
                if (c.m_Destroyed || c is Transform) continue;
                Component copy = dst.AddComponentInternal(c.GetType());
                if (copy == null) continue;
                ctx.Map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.m_Children.ToArray())
            {
                if (child.gameObject.m_Destroyed) continue;
                GameObject cc = CloneTree(child.gameObject, ctx, pairs);
                cc.m_Transform.AttachTo(dt);
            }
            return dst;
        }

        static void CopyComponent(Component src, Component dst, Context ctx)
        {
            if (src is Behaviour sb && dst is Behaviour db) db.m_Enabled = sb.m_Enabled;
            CopyFields(src, dst, src.GetType(), ctx, 0);
        }

        static bool IsEngineType(Type t) { return t.Assembly == EngineAssembly; }

        /// <summary>The class chain below the engine's own Object/Component/Behaviour/MonoBehaviour.</summary>
        static void CopyFields(object src, object dst, Type type, Context ctx, int depth)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                    || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(RectTransform))
                    break;
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!engine)
                    {
                        if (f.IsInitOnly || f.IsLiteral) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    }
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object value = engine
                        ? CopyEngineValue(f.GetValue(src), ctx, depth + 1)
                        : CopySerializedValue(f.GetValue(src), f.FieldType, ctx, depth + 1);
                    if (ReferenceEquals(value, Skip)) continue;
                    f.SetValue(dst, value);
                }
            }
        }

        static bool IsListType(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && !t.IsArray && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false)
                && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>));
        }

        /// <summary>Can Unity serialize a value of this type (as a field or a collection element)?</summary>
        static bool IsSerializableElement(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return true;
            return IsSerializableClass(t);
        }

        /// <summary>Unity's rules for a field of a game class. Returns Skip when Unity would not serialize it.</summary>
        static object CopySerializedValue(object value, Type type, Context ctx, int depth)
        {
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum || type == typeof(decimal)) return value;
            if (typeof(Object).IsAssignableFrom(type)) return Repoint((Object)value, ctx);
            if (type.IsValueType) return value;
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                if (type.GetArrayRank() != 1 || et.IsArray || IsListType(et) || !IsSerializableElement(et)) return Skip;
                if (depth > MaxDepth) return Array.CreateInstance(et, 0);
                var srcArr = value as Array;
                if (srcArr == null) return Array.CreateInstance(et, 0);
                Array arr = Array.CreateInstance(et, srcArr.Length);
                for (int i = 0; i < srcArr.Length; i++) arr.SetValue(CopyElement(srcArr.GetValue(i), et, ctx, depth), i);
                return arr;
            }
            if (IsListType(type))
            {
                Type et = type.GetGenericArguments()[0];
                if (et.IsArray || IsListType(et) || !IsSerializableElement(et)) return Skip;
                var list = (IList)Activator.CreateInstance(type);
                if (value is IList srcList && depth <= MaxDepth)
                    foreach (object e in srcList) list.Add(CopyElement(e, et, ctx, depth));
                return list;
            }
            if (IsSerializableClass(type))
            {
                if (depth > MaxDepth) return null;
                object obj = NewInstance(type);
                if (obj == null) return Skip;
                if (value != null) CopyFields(value, obj, type, ctx, depth);
                return obj;
            }
            return Skip;
        }

        static object CopyElement(object e, Type et, Context ctx, int depth)
        {
            object v = CopySerializedValue(e, et, ctx, depth + 1);
            return ReferenceEquals(v, Skip) ? null : v;
        }

        /// <summary>Fields of the engine stand-in's own classes: everything but delegates is copied.</summary>
        static object CopyEngineValue(object value, Context ctx, int depth)
        {
            if (value == null) return null;
            Type type = value.GetType();
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum || type.IsValueType) return value;
            if (value is Object o) return Repoint(o, ctx);
            if (value is Delegate) return Skip;
            if (ctx.Plain.TryGetValue(value, out object done)) return done;
            if (depth > MaxDepth * 2) return Skip;
            if (value is Array srcArr)
            {
                Type et = type.GetElementType();
                if (typeof(Delegate).IsAssignableFrom(et) || srcArr.Rank != 1) return Skip;
                Array arr = Array.CreateInstance(et, srcArr.Length);
                ctx.Plain[value] = arr;
                for (int i = 0; i < srcArr.Length; i++)
                {
                    object v = CopyEngineValue(srcArr.GetValue(i), ctx, depth + 1);
                    arr.SetValue(ReferenceEquals(v, Skip) ? null : v, i);
                }
                return arr;
            }
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
            {
                foreach (Type ga in type.GetGenericArguments())
                    if (typeof(Delegate).IsAssignableFrom(ga)) return Skip;
                if (value is IList srcList)
                {
                    var list = (IList)Activator.CreateInstance(type);
                    ctx.Plain[value] = list;
                    foreach (object e in srcList)
                    {
                        object v = CopyEngineValue(e, ctx, depth + 1);
                        list.Add(ReferenceEquals(v, Skip) ? null : v);
                    }
                    return list;
                }
                var dict = (IDictionary)Activator.CreateInstance(type);
                ctx.Plain[value] = dict;
                foreach (DictionaryEntry de in (IDictionary)value)
                {
                    object v = CopyEngineValue(de.Value, ctx, depth + 1);
                    dict[de.Key] = ReferenceEquals(v, Skip) ? null : v;
                }
                return dict;
            }
            if (IsEngineType(type) || type.IsDefined(typeof(SerializableAttribute), false) && !type.Assembly.FullName.StartsWith("System"))
            {
                object obj = NewInstance(type);
                if (obj == null) return Skip;
                ctx.Plain[value] = obj;
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        object v = CopyEngineValue(f.GetValue(value), ctx, depth + 1);
                        if (!ReferenceEquals(v, Skip)) f.SetValue(obj, v);
                    }
                return obj;
            }
            return Skip;
        }

        static object NewInstance(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        static Object Repoint(Object o, Context ctx)
        {
            if (ReferenceEquals(o, null)) return null;
            return ctx.Map.TryGetValue(o, out Object copy) ? copy : o;
        }
    }
}
