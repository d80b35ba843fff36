// Stand-in for Unity's UnityEngine.UnitySynchronizationContext: the main thread's context, so that work posted to it
// (TaskScheduler.FromCurrentSynchronizationContext, await) runs on the thread that runs the frames, once a frame.
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        readonly ConcurrentQueue<(SendOrPostCallback work, object state)> m_Queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state)
        {
            m_Queue.Enqueue((d, state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        // Makes the calling thread, the one that runs the frames, the main thread (in place of a test runner's
        // context, so that answers are taken in the frames, as in the game).
        internal void Install()
        {
            if (Current != this) SetSynchronizationContext(this);
        }

        // Runs what was posted before this call; what that posts waits for the next frame.
        internal void Execute()
        {
            for (int n = m_Queue.Count; n > 0 && m_Queue.TryDequeue(out var item); n--)
            {
                try { item.work(item.state); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }
    }
}
