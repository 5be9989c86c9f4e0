// Part of the stand-in for the Unity engine (this project's own code, not Unity's): AndroidJavaObject / AndroidJavaClass, which stand in for the device by recording every call.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// A Java object on the (absent) device. Every call and static read is recorded in
    /// <see cref="Calls"/> and logged with Debug.Log; nothing answers: an object-typed static field
    /// (such as UnityPlayer.currentActivity) is a recording proxy object named after the field, and
    /// other static fields read as default values.
    /// </summary>
    public class AndroidJavaObject
    {
        /// <summary>One recorded call: the receiver (class name, or the object's description), the member and the arguments.</summary>
        public sealed class RecordedCall
        {
            public RecordedCall(string target, string method, object[] args)
            {
                Target = target;
                Method = method;
                Args = args ?? new object[0];
            }

            public string Target { get; private set; }
            public string Method { get; private set; }
            public object[] Args { get; private set; }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Target).Append('.').Append(Method).Append('(');
                for (int i = 0; i < Args.Length; i++)
                {
                    if (i > 0) sb.Append(", ");
                    object a = Args[i];
                    sb.Append(a is string s ? "\"" + s + "\"" : a == null ? "null" : a.ToString());
                }
                return sb.Append(')').ToString();
            }
        }

        /// <summary>Every call made to the Java side, oldest first.</summary>
        public static readonly List<RecordedCall> Calls = new List<RecordedCall>();

        private static readonly Dictionary<string, object> s_StaticFields = new Dictionary<string, object>();

        private readonly string m_ClassName;
        private readonly string m_Description;

        /// <summary>A proxy for an object reached through a field (description such as "Class.field").</summary>
        private protected AndroidJavaObject(string className, string description)
        {
            m_ClassName = className;
            m_Description = description;
        }

        public override string ToString()
        {
            return m_Description;
        }

        private static void Record(string target, string method, object[] args)
        {
            RecordedCall c = new RecordedCall(target, method, args);
            Calls.Add(c);
            Debug.Log("[AndroidJava] " + c);
        }

        private static string Key(string className, string fieldName)
        {
            return className + "#" + fieldName;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(m_Description, methodName, args);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Record(m_ClassName, "<getStatic>", new object[] { fieldName });
            return (FieldType)StaticValue(m_ClassName, fieldName, typeof(FieldType));
        }

        private static object StaticValue(string className, string fieldName, Type type)
        {
            object v;
            if (s_StaticFields.TryGetValue(Key(className, fieldName), out v) && (v == null || type.IsInstanceOfType(v)))
                return v;
            if (typeof(AndroidJavaObject).IsAssignableFrom(type))
            {
                AndroidJavaObject proxy = new AndroidJavaObject(className, className + "." + fieldName);
                s_StaticFields[Key(className, fieldName)] = proxy;
                return proxy;
            }
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>Forgets the recorded calls and the static fields.</summary>
        public static void ResetRecording()
        {
            Calls.Clear();
            s_StaticFields.Clear();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>A handle on a Java class (for its static members); taking it is not recorded as a call.</summary>
        public AndroidJavaClass(string className) : base(className, className)
        {
        }
    }
}
