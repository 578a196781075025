// Stand-in for the Unity engine's coroutine types (UnityEngine): Coroutine, yield instructions, AsyncOperation; written for this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>A running routine of a MonoBehaviour, stepped by EngineLoop.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        private enum Wait { NextFrame, Seconds, Coroutine, Operation }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        private readonly List<IEnumerator> m_Stack = new List<IEnumerator>();
        internal bool m_Done;

        private Wait m_Wait;
        private int m_WaitFrame;
        private double m_ResumeAt;
        private object m_WaitOn;
        private List<Coroutine> m_Waiters;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Add(routine);
        }

        internal bool Ready
        {
            get
            {
                switch (m_Wait)
                {
                    case Wait.Seconds:
                        return Time.frameCount > m_WaitFrame && Time.s_Time + 1e-6 >= m_ResumeAt;
                    case Wait.Coroutine:
                        return ((Coroutine)m_WaitOn).m_Done;
                    case Wait.Operation:
                        return ((AsyncOperation)m_WaitOn).isDone && Time.frameCount > m_WaitFrame;
                    default:
                        return Time.frameCount > m_WaitFrame;
                }
            }
        }

        /// <summary>Runs the routine (and routines it yields) until its next wait or its end.</summary>
        internal void Advance()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack[m_Stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done) return;
                if (!moved)
                {
                    m_Stack.RemoveAt(m_Stack.Count - 1);
                    if (m_Stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    m_Stack.Add(nested);
                    continue;
                }
                SetWait(yielded);
                return;
            }
        }

        private void SetWait(object yielded)
        {
            m_WaitFrame = Time.frameCount;
            m_WaitOn = yielded;
            WaitForSeconds seconds = yielded as WaitForSeconds;
            if (seconds != null)
            {
                m_Wait = Wait.Seconds;
                m_ResumeAt = Time.s_Time + seconds.m_Seconds;
            }
            else if (yielded is Coroutine)
            {
                m_Wait = Wait.Coroutine;
                Coroutine other = (Coroutine)yielded;
                if (other.m_Waiters == null) other.m_Waiters = new List<Coroutine>();
                other.m_Waiters.Add(this);
            }
            else if (yielded is AsyncOperation)
            {
                m_Wait = Wait.Operation;
            }
            else
            {
                m_Wait = Wait.NextFrame;
            }
        }

        internal void Stop()
        {
            if (m_Done) return;
            m_Done = true;
            m_Stack.Clear();
            m_WaitOn = null;
            if (m_Owner.m_Coroutines != null) m_Owner.m_Coroutines.Remove(this);
            if (m_Waiters == null) return;
            // A routine waiting on this one goes on at once, in the same frame.
            Coroutine[] waiters = m_Waiters.ToArray();
            m_Waiters = null;
            foreach (Coroutine w in waiters)
            {
                if (!w.m_Done && w.m_WaitOn == this) w.Advance();
            }
        }
    }

    /// <summary>Resumes the coroutine once this many seconds of scaled Time have passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>A yield instruction that keeps the coroutine waiting while keepWaiting is true (checked once a frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    /// <summary>Resumes the coroutine once this many seconds of unscaled time have passed.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_Seconds;
        private float m_WaitUntil = -1f;

        public WaitForSecondsRealtime(float time)
        {
            m_Seconds = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0f) m_WaitUntil = Time.realtimeSinceStartup + m_Seconds;
                if (Time.realtimeSinceStartup + 1e-6f < m_WaitUntil) return true;
                m_WaitUntil = -1f;
                return false;
            }
        }
    }

    /// <summary>An operation that completes at the start of the frame after it was begun.</summary>
    public class AsyncOperation : YieldInstruction
    {
        private bool m_IsDone;

        internal AsyncOperation()
        {
            EngineLoop.AddOperation(this);
        }

        public bool isDone { get { return m_IsDone; } }

        internal void Complete()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            Run();
        }

        /// <summary>The work of the operation, done when it completes.</summary>
        protected virtual void Run() { }
    }
}
