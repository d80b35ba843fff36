// Stand-in for Unity's UnityEngine.Coroutine: runs an IEnumerator step by step over frames (nested routines on a stack).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Now, Update, EndOfFrame }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal string m_MethodName;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        float m_ResumeAt;
        int m_YieldFrame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal void Stop() { m_Done = true; m_Stack.Clear(); m_Owner.m_Coroutines.Remove(this); }

        // Whether the routine may go on in this phase of the frame.
        bool Ready(Phase phase)
        {
            object w = m_Wait;
            if (phase == Phase.Now) return true;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.Update || Time.frameCount <= m_YieldFrame) return false;
            if (w is WaitForSeconds) return Time.time >= m_ResumeAt;
            if (w is Coroutine c) return c.m_Done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        internal void Step(Phase phase)
        {
            if (m_Done || !Ready(phase)) return;
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (m_Done) return;
                if (!more) { m_Stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { m_Stack.Push(nested); continue; }
                m_Wait = cur;
                m_YieldFrame = Time.frameCount;
                if (cur is WaitForSeconds ws) m_ResumeAt = Time.time + ws.m_Seconds;
                return;
            }
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_Time;
        float m_Until = -1f;
        public WaitForSecondsRealtime(float time) { m_Time = time; }
        // The wait starts when first asked; the instance can be yielded again afterwards.
        public override bool keepWaiting
        {
            get
            {
                if (m_Until < 0f) m_Until = Time.realtimeSinceStartup + m_Time;
                if (Time.realtimeSinceStartup < m_Until) return true;
                m_Until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    // An operation that completes over frames (scene and asset loading, web requests).
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Unlike Unity's AsyncOperation, this one has only isDone. It has no progress, priority,
        /// allowSceneActivation or completed event.
        /// </summary>
        public bool isDone { get; private set; }
        internal void Complete() { isDone = true; }
    }
}
