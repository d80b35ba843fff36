using System;
using System.Threading;
using Frankfort.Threading;

/// <summary>
/// Runs work on a thread of its own, and hands work back to the main thread.
/// </summary>
public static class Loom
{
    /// <summary>
    /// In safe mode an exception of the work is logged instead of ending the thread.
    /// </summary>
    public static Thread StartSingleThread(ThreadDispatchDelegate work, ThreadPriority priority, bool safeMode)
    {
        return StartSingleThread(arg => work(), null, priority, safeMode);
    }

    public static Thread StartSingleThread(ThreadDispatchDelegateArg work, object arg, ThreadPriority priority, bool safeMode)
    {
        var thread = new Thread(() =>
        {
            try
            {
                work(arg);
            }
            catch (Exception e) when (safeMode)
            {
                UnityEngine.Debug.LogException(e);
            }
        });
        thread.IsBackground = true;
        thread.Priority = priority;
        thread.Start();
        return thread;
    }

    /// <summary>
    /// Runs work on the main thread in the next frame; with waitForExecution the caller waits
    /// for it (never do that on the main thread itself).
    /// </summary>
    public static void DispatchToMainThread(ThreadDispatchDelegate work, bool waitForExecution, bool safeMode)
    {
        var done = waitForExecution ? new ManualResetEventSlim() : null;
        UnityAsyncHttp.Dispatcher.Post(() =>
        {
            try
            {
                work();
            }
            finally
            {
                if (done != null) done.Set();
            }
        });
        if (done != null)
        {
            done.Wait();
        }
    }
}
