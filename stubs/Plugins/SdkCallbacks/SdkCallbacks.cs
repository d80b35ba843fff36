// Stand-in for the native half of the SDK plug-ins: their answers reach the game on a later frame, as a native UnitySendMessage does.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class SdkCallbacks : MonoBehaviour
{
    private static readonly Queue<Action> Pending = new Queue<Action>();
    private static SdkCallbacks _runner;

    // Runs the action on the main thread in the next frame.
    public static void Post(Action action)
    {
        lock (Pending)
        {
            Pending.Enqueue(action);
        }
        if (_runner == null)
        {
            var go = new GameObject("SdkCallbacks");
            DontDestroyOnLoad(go);
            _runner = go.AddComponent<SdkCallbacks>();
        }
    }

    private void Update()
    {
        while (true)
        {
            Action action;
            lock (Pending)
            {
                if (Pending.Count == 0)
                {
                    return;
                }
                action = Pending.Dequeue();
            }
            action();
        }
    }
}
