// Part of the stand-in for the Unity engine (this project's own code, not Unity's): Animator, Animation and Motion; nothing animates, triggers are recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Records the triggers set on it; there is no state machine behind it.</summary>
    public class Animator : Behaviour
    {
        /// <summary>Every trigger name passed to SetTrigger, oldest first.</summary>
        public List<string> TriggerLog
        {
            get { return m_TriggerLog ?? (m_TriggerLog = new List<string>()); }
        }

        [System.NonSerialized] private List<string> m_TriggerLog;
        [System.NonSerialized] private HashSet<string> m_Pending;

        private HashSet<string> m_PendingTriggers
        {
            get { return m_Pending ?? (m_Pending = new HashSet<string>()); }
        }

        /// <summary>Sets the trigger; it stays set (pending) until ResetTrigger.</summary>
        public void SetTrigger(string name)
        {
            TriggerLog.Add(name);
            m_PendingTriggers.Add(name);
        }
    }

    /// <summary>The legacy animation component; nothing is called on it.</summary>
    public class Animation : Behaviour
    {
    }
}
