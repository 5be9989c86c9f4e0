// Part of the stand-in for the Unity engine (this project's own code, not Unity's): coroutines and the
// values they yield: Coroutine, YieldInstruction, WaitForSeconds (scaled time), WaitForSecondsRealtime
// (unscaled time), WaitForFixedUpdate, AsyncOperation and ResourceRequest; and the scheduler that resumes
// them each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A coroutine is stepped at once when it starts and runs until its first yield, and each
    /// yielded value sets what it waits for. Null and unknown values wait one frame, WaitForSeconds
    /// waits for scaled time and WaitForSecondsRealtime for unscaled time. A Coroutine or nested
    /// IEnumerator waits for that routine to end, and an AsyncOperation waits until isDone.
    /// ResumeUpdate resumes only waits begun in an earlier frame, and ResumeFixed only those begun
    /// before the latest fixed step. A finishing child resumes its waiters at once through Finish.
    /// ResourceRequest loaders are run by RunPendingOperations in a frame after the request is
    /// made.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>
    /// Unlike Unity, where WaitForSecondsRealtime is a CustomYieldInstruction that a coroutine can
    /// enumerate, this stub makes it a plain class that only SetWait recognizes by its type.
    /// </summary>
    public sealed class WaitForSecondsRealtime
    {
        internal readonly float m_Seconds;
        public WaitForSecondsRealtime(float time) { m_Seconds = time; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>An operation that finishes in a later frame; a coroutine yielding it waits until isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        bool m_IsDone;

        public bool isDone { get { return m_IsDone; } }

        /// <summary>Runs the pending work once; true when the operation is (now) done.</summary>
        internal virtual bool RunPending()
        {
            Complete();
            return true;
        }

        /// <summary>Marks the operation done (coroutines waiting on it resume in their next pass).</summary>
        internal void Complete() { m_IsDone = true; }
    }

    public class ResourceRequest : AsyncOperation
    {
        Func<Object> m_Loader;
        Object m_Asset;

        /// <summary>A request whose loader is evaluated in the next frame, before coroutines resume.</summary>
        internal ResourceRequest(Func<Object> loader)
        {
            m_Loader = loader;
            CoroutineRunner.AddPending(this);
        }

        /// <summary>The loaded asset, or null on failure. Read before it is done, the load happens now.</summary>
        public Object asset
        {
            get
            {
                if (!isDone && m_Loader != null) RunPending();
                return m_Asset;
            }
        }

        internal override bool RunPending()
        {
            if (isDone) return true;
            Func<Object> loader = m_Loader;
            m_Loader = null;
            Object result = null;
            if (loader != null)
            {
                try { result = loader(); }
                catch (Exception e) { Lifecycle.LogException(e); }
            }
            m_Asset = result;
            Complete();
            return true;
        }
    }

    /// <summary>A running coroutine; yielding it from another coroutine waits until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        internal bool m_Running;
        internal CoroutineRunner.Wait m_Wait;
        internal long m_Stamp;
        internal double m_ResumeAt;
        internal Coroutine m_WaitChild;
        internal AsyncOperation m_WaitOp;
        internal List<Coroutine> m_Waiters;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }
    }

    internal static class CoroutineRunner
    {
        internal enum Wait { None, NextFrame, Seconds, Realtime, FixedUpdate, Child, Operation }

        static readonly List<Coroutine> s_All = new List<Coroutine>();
        static readonly List<KeyValuePair<AsyncOperation, int>> s_PendingOps = new List<KeyValuePair<AsyncOperation, int>>();
        internal static long s_FixedSteps;

        internal static void Reset()
        {
            foreach (Coroutine c in s_All) c.m_Done = true;
            s_All.Clear();
            s_PendingOps.Clear();
            s_FixedSteps = 0;
        }

        internal static void AddPending(AsyncOperation op)
        {
            s_PendingOps.Add(new KeyValuePair<AsyncOperation, int>(op, Time.frameCount));
        }

        /// <summary>Runs the work of operations made in an earlier frame.</summary>
        internal static void RunPendingOperations()
        {
            if (s_PendingOps.Count == 0) return;
            int frame = Time.frameCount;
            var due = new List<AsyncOperation>();
            foreach (var p in s_PendingOps)
                if (p.Value < frame) due.Add(p.Key);
            foreach (AsyncOperation op in due)
            {
                if (op.RunPending()) s_PendingOps.RemoveAll(p => ReferenceEquals(p.Key, op));
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            s_All.Add(co);
            owner.m_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            co.m_Owner.m_Coroutines.Remove(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Owner.m_Coroutines.Remove(co);
            List<Coroutine> waiters = co.m_Waiters;
            co.m_Waiters = null;
            if (waiters == null) return;
            foreach (Coroutine w in waiters)
            {
                if (w.m_Done || w.m_Wait != Wait.Child || !ReferenceEquals(w.m_WaitChild, co)) continue;
                w.m_Wait = Wait.None;
                w.m_WaitChild = null;
                Step(w);
            }
        }

        /// <summary>Advances the routine until it yields something to wait for, or ends.</summary>
        static void Step(Coroutine co)
        {
            if (co.m_Running) return;
            co.m_Running = true;
            try
            {
                while (!co.m_Done)
                {
                    bool more;
                    try { more = co.m_Routine.MoveNext(); }
                    catch (Exception e)
                    {
                        Lifecycle.LogException(e);
                        more = false;
                    }
                    if (co.m_Done) return; // stopped while it ran
                    if (!more) { co.m_Running = false; Finish(co); return; }
                    if (!SetWait(co, co.m_Routine.Current)) return;
                }
            }
            finally { co.m_Running = false; }
        }

        /// <summary>Records what the coroutine waits for; false when it must wait, true to go on at once.</summary>
        static bool SetWait(Coroutine co, object y)
        {
            co.m_Stamp = Time.frameCount;
            switch (y)
            {
                case null:
                    co.m_Wait = Wait.NextFrame;
                    return false;
                case WaitForSeconds w:
                    co.m_Wait = Wait.Seconds;
                    co.m_ResumeAt = Time.s_Time + w.m_Seconds;
                    return false;
                case WaitForSecondsRealtime r:
                    co.m_Wait = Wait.Realtime;
                    co.m_ResumeAt = Time.s_UnscaledTime + r.m_Seconds;
                    return false;
                case WaitForFixedUpdate _:
                    co.m_Wait = Wait.FixedUpdate;
                    co.m_Stamp = s_FixedSteps;
                    return false;
                case Coroutine child:
                    if (child.m_Done) return true;
                    WaitOn(co, child);
                    return false;
                case IEnumerator nested:
                    {
                        Coroutine child2 = Start(co.m_Owner, nested);
                        if (child2.m_Done) return true;
                        WaitOn(co, child2);
                        return false;
                    }
                case AsyncOperation op:
                    co.m_Wait = Wait.Operation;
                    co.m_WaitOp = op;
                    return false;
                default:
                    co.m_Wait = Wait.NextFrame;
                    return false;
            }
        }

        static void WaitOn(Coroutine co, Coroutine child)
        {
            co.m_Wait = Wait.Child;
            co.m_WaitChild = child;
            if (child.m_Waiters == null) child.m_Waiters = new List<Coroutine>();
            child.m_Waiters.Add(co);
        }

        /// <summary>After a fixed step: resumes the coroutines waiting for WaitForFixedUpdate.</summary>
        internal static void ResumeFixed()
        {
            s_FixedSteps++;
            foreach (Coroutine co in s_All.ToArray())
            {
                if (co.m_Done || co.m_Wait != Wait.FixedUpdate || co.m_Stamp >= s_FixedSteps) continue;
                co.m_Wait = Wait.None;
                Step(co);
            }
            Compact();
        }

        /// <summary>After Update: yield null, WaitForSeconds(Realtime), finished operations.</summary>
        internal static void ResumeUpdate()
        {
            int frame = Time.frameCount;
            foreach (Coroutine co in s_All.ToArray())
            {
                if (co.m_Done) continue;
                bool go;
                switch (co.m_Wait)
                {
                    case Wait.NextFrame: go = co.m_Stamp < frame; break;
                    case Wait.Seconds: go = co.m_Stamp < frame && Time.s_Time >= co.m_ResumeAt - 1e-6; break;
                    case Wait.Realtime: go = co.m_Stamp < frame && Time.s_UnscaledTime >= co.m_ResumeAt - 1e-6; break;
                    case Wait.Operation: go = co.m_Stamp < frame && co.m_WaitOp.isDone; break;
                    case Wait.Child: go = co.m_WaitChild.m_Done && co.m_Stamp < frame; break;
                    default: go = false; break;
                }
                if (!go) continue;
                co.m_Wait = Wait.None;
                co.m_WaitOp = null;
                co.m_WaitChild = null;
                Step(co);
            }
            Compact();
        }

        static void Compact()
        {
            s_All.RemoveAll(c => c.m_Done);
        }
    }
}
