// Stands in for Unity's coroutines and yield instructions: the scheduler that resumes them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine; yielding it waits until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Kind { Running, NextFrame, Seconds, Custom, Async, Child, FixedUpdate, EndOfFrame }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;               // finished or stopped
        bool m_Finished;                    // ran to its end
        Kind m_Kind;
        object m_Wait;
        double m_ResumeAt;
        int m_Frame, m_Phase;
        List<Coroutine> m_Waiters;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        /// <summary>Runs until the next yield that waits; a yielded IEnumerator runs nested at once.</summary>
        internal void Run()
        {
            m_Kind = Kind.Running;
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    m_Done = true;
                    Debug.LogException(e);
                    return;
                }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count > 0) continue;
                    m_Done = m_Finished = true;
                    if (m_Waiters != null) foreach (Coroutine w in m_Waiters.ToArray()) if (!w.m_Done) w.Run();
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                if (y is Coroutine child)
                {
                    if (child.m_Finished) continue;
                    (child.m_Waiters ?? (child.m_Waiters = new List<Coroutine>())).Add(this);
                }
                m_Wait = y;
                m_Frame = Time.frameCount;
                m_Phase = Engine.s_Phase;
                switch (y)
                {
                    case WaitForSeconds w: m_Kind = Kind.Seconds; m_ResumeAt = Time.s_Time + w.m_Seconds; break;
                    case CustomYieldInstruction _: m_Kind = Kind.Custom; break;
                    case AsyncOperation _: m_Kind = Kind.Async; break;
                    case Coroutine _: m_Kind = Kind.Child; break;
                    case WaitForFixedUpdate _: m_Kind = Kind.FixedUpdate; break;
                    case WaitForEndOfFrame _: m_Kind = Kind.EndOfFrame; break;
                    default: m_Kind = Kind.NextFrame; break;     // null, 0, anything else: next frame
                }
                return;
            }
        }

        /// <summary>Resumes the coroutines whose wait is over at this point of the frame.</summary>
        internal static void ResumeAll(Kind phase)
        {
            Engine.s_Phase++;
            foreach (Coroutine co in Engine.s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_Kind == Kind.Running) continue;
                bool later = co.m_Frame < Time.frameCount;
                bool resume;
                switch (co.m_Kind)
                {
                    case Kind.NextFrame: resume = phase == Kind.NextFrame && later; break;
                    case Kind.Seconds: resume = phase == Kind.NextFrame && later && Time.s_Time >= co.m_ResumeAt; break;
                    case Kind.Async: resume = phase == Kind.NextFrame && ((AsyncOperation)co.m_Wait).isDone; break;
                    case Kind.Custom:
                        if (phase != Kind.NextFrame || !later) continue;
                        try { resume = !((CustomYieldInstruction)co.m_Wait).keepWaiting; }
                        catch (Exception e)
                        {
                            co.m_Done = true;
                            Debug.LogException(e);
                            continue;
                        }
                        break;
                    case Kind.FixedUpdate:
                    case Kind.EndOfFrame: resume = phase == co.m_Kind && co.m_Phase < Engine.s_Phase; break;
                    default: resume = false; break;      // a child coroutine resumes its waiters itself
                }
                if (resume) co.Run();
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in Engine.s_Coroutines)
            {
                if (co.m_Owner == (object)owner) co.m_Done = true;
            }
        }
    }

    /// <summary>
    /// Unity's CustomYieldInstruction implements IEnumerator, with MoveNext returning keepWaiting;
    /// this one does not, so only the scheduler, which polls keepWaiting, can wait on it.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>Waits this many seconds of game time; one instance can be yielded again and again.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => m_Predicate();
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>A scene load: progress stops at 0.9 while allowSceneActivation is false.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int m_Scene;
        internal float m_Progress;
        internal bool m_IsDone;

        public bool isDone => m_IsDone;

        public float progress => m_Progress;

        public bool allowSceneActivation { get; set; } = true;
    }
}
