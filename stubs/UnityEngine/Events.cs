// Part of the stand-in for the Unity engine (this project's own code, not Unity's): UnityAction delegates and UnityEvent with runtime and persistent (inspector-wired) listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    /// <summary>
    /// One inspector-wired listener: a method (by name) on a target. The target is a component, or a
    /// GameObject, in which case the method is looked up on its components (in order) and then on the
    /// GameObject itself. The method takes no parameter, or one that receives <see cref="argument"/>.
    /// </summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;

        public PersistentCall()
        {
        }

        public PersistentCall(Object target, string methodName, object argument)
        {
            this.target = target;
            this.methodName = methodName;
            this.argument = argument;
        }

        internal void Invoke()
        {
            // A destroyed or missing target is skipped, as Unity does.
            if (target == null || string.IsNullOrEmpty(methodName))
                return;
            object receiver;
            MethodInfo method = Resolve(out receiver);
            if (method == null)
            {
                Debug.LogError("UnityEvent: no method " + methodName + " on " + target.name);
                return;
            }
            object[] args = null;
            ParameterInfo[] ps = method.GetParameters();
            if (ps.Length == 1)
                args = new object[] { ConvertArgument(argument, ps[0].ParameterType) };
            try
            {
                method.Invoke(receiver, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private MethodInfo Resolve(out object receiver)
        {
            receiver = target;
            GameObject go = target as GameObject;
            if (go != null)
            {
                foreach (Component c in go.transform.GetComponents<Component>())
                {
                    if (c == null)
                        continue;
                    MethodInfo m = FindMethod(c.GetType());
                    if (m != null)
                    {
                        receiver = c;
                        return m;
                    }
                }
            }
            return FindMethod(target.GetType());
        }

        /// <summary>With an argument, a one-parameter method is preferred; without, a parameterless one.</summary>
        private MethodInfo FindMethod(Type type)
        {
            MethodInfo zero = null, one = null;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != methodName || m.IsGenericMethodDefinition)
                        continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && zero == null)
                        zero = m;
                    else if (n == 1 && one == null)
                        one = m;
                }
            }
            return argument != null ? (one ?? zero) : (zero ?? one);
        }

        private static object ConvertArgument(object arg, Type type)
        {
            if (arg == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg))
                return arg;
            if (type.IsEnum)
                return arg is string s ? Enum.Parse(type, s) : Enum.ToObject(type, arg);
            return Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        private List<PersistentCall> PersistentCalls
        {
            get { return m_PersistentCalls ?? (m_PersistentCalls = new List<PersistentCall>()); }
        }

        /// <summary>Wires a persistent listener (what the inspector does): method by name on target, with an optional argument.</summary>
        internal void AddPersistentCall(Object target, string methodName, object argument = null)
        {
            PersistentCalls.Add(new PersistentCall(target, methodName, argument));
        }

        protected void InvokePersistentCalls()
        {
            foreach (PersistentCall call in PersistentCalls.ToArray())
                call.Invoke();
        }
    }

    /// <summary>A zero-argument event: Invoke runs the persistent listeners, then the runtime ones, in the order added.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> m_Calls = new List<UnityAction>();

        private List<UnityAction> Calls
        {
            get { return m_Calls ?? (m_Calls = new List<UnityAction>()); }
        }

        public void AddListener(UnityAction call)
        {
            if (call == null)
                throw new ArgumentNullException("call");
            Calls.Add(call);
        }

        public void Invoke()
        {
            InvokePersistentCalls();
            foreach (UnityAction call in Calls.ToArray())
                call();
        }
    }
}
