// Stand-in for UnityEngine (not the real engine): Coroutine, an IEnumerator stepped by the Engine frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { NextFrame, Seconds, EndOfFrame, Coroutine, Async }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal string m_MethodName;
        internal bool m_Done;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        readonly List<Coroutine> m_Waiters = new List<Coroutine>();
        bool m_Running;
        Wait m_Wait;
        int m_WaitFrame;
        double m_WaitUntil;
        object m_WaitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Root = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        // Runs the routine up to its next yield (or its end).
        internal void Step()
        {
            if (m_Done || m_Running)
            {
                return;
            }
            m_Running = true;
            try
            {
                while (!m_Done)
                {
                    IEnumerator top = m_Stack.Peek();
                    bool moved;
                    try
                    {
                        moved = top.MoveNext();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e, m_Owner);
                        Finish();
                        return;
                    }
                    if (m_Done)
                    {
                        return;
                    }
                    if (!moved)
                    {
                        m_Stack.Pop();
                        if (m_Stack.Count == 0)
                        {
                            Finish();
                            return;
                        }
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator nested)
                    {
                        m_Stack.Push(nested);
                        continue;
                    }
                    if (y is Coroutine child)
                    {
                        if (child.m_Done)
                        {
                            continue;
                        }
                        m_Wait = Wait.Coroutine;
                        m_WaitOn = child;
                        child.m_Waiters.Add(this);
                        return;
                    }
                    SetWait(y);
                    return;
                }
            }
            finally
            {
                m_Running = false;
            }
        }

        void SetWait(object y)
        {
            m_WaitFrame = Engine.FrameCount;
            m_WaitOn = null;
            // WaitForFixedUpdate falls to the next-frame branch below; Unity instead resumes it
            // after the next physics (FixedUpdate) step, which this frame loop never runs.
            if (y is WaitForSeconds ws)
            {
                m_Wait = Wait.Seconds;
                m_WaitUntil = Time.s_Time + ws.m_Seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                m_Wait = Wait.EndOfFrame;
                Engine.Phase p = Engine.s_Phase;
                bool beforeEnd = p == Engine.Phase.Start || p == Engine.Phase.Update || p == Engine.Phase.Coroutines || p == Engine.Phase.LateUpdate;
                m_WaitFrame = beforeEnd ? Engine.FrameCount : Engine.FrameCount + 1;
            }
            else if (y is AsyncOperation op)
            {
                m_Wait = Wait.Async;
                m_WaitOn = op;
            }
            else
            {
                // null, a number, WaitForFixedUpdate or anything else: the next frame.
                m_Wait = Wait.NextFrame;
            }
        }

        internal bool IsReady(int frame, bool endOfFrame)
        {
            if (m_Running)
            {
                return false;
            }
            switch (m_Wait)
            {
                case Wait.EndOfFrame:
                    return endOfFrame && m_WaitFrame <= frame;
                case Wait.Seconds:
                    return !endOfFrame && m_WaitFrame < frame && Time.s_Time + 1e-6 >= m_WaitUntil;
                case Wait.Coroutine:
                    return !endOfFrame && ((Coroutine)m_WaitOn).m_Done;
                case Wait.Async:
                    return !endOfFrame && m_WaitFrame < frame && ((AsyncOperation)m_WaitOn).isDone;
                default:
                    return !endOfFrame && m_WaitFrame < frame;
            }
        }

        // False (and stopped) when the owner is gone or its object inactive.
        internal bool CheckOwner()
        {
            if (ReferenceEquals(m_Owner, null))
            {
                return true;
            }
            GameObject go = m_Owner.m_GameObject;
            if (m_Owner.m_Destroyed || (!ReferenceEquals(go, null) && !go.activeInHierarchy))
            {
                Stop();
                return false;
            }
            return true;
        }

        internal void Stop()
        {
            m_Done = true;
        }

        void Finish()
        {
            m_Done = true;
            Coroutine[] waiters = m_Waiters.ToArray();
            m_Waiters.Clear();
            foreach (Coroutine w in waiters)
            {
                if (!w.m_Done && w.m_WaitOn == (object)this && w.CheckOwner())
                {
                    w.Step();
                }
            }
        }
    }
}
