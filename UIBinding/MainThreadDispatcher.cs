using System;

namespace UIBinding
{
    /// <summary>
    /// Runs an action on the main thread in the next frame, for changes that arrive on other
    /// threads.
    /// </summary>
    public static class MainThreadDispatcher
    {
        public static void DispatchToMainThread(Action action, bool safeMode)
        {
            UnityAsyncHttp.Dispatcher.Post(action);
        }
    }
}
