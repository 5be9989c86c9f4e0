// Part of the stand-in for the Unity engine (this project's own code, not Unity's): Animator and Animation; nothing animates, triggers are recorded.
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

        /// <summary>Records the trigger in TriggerLog.</summary>
        public void SetTrigger(string name)
        {
            TriggerLog.Add(name);
        }
    }

    /// <summary>The legacy animation component; nothing is called on it.</summary>
    public class Animation : Behaviour
    {
    }
}
