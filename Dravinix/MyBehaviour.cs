/*
 * Base behaviour that registers Messenger listeners and keeps each event name in events, so that
 * every listener can be removed and checked later. Each AddListener overload refuses a name
 * already in the list and logs an error. Each RemoveListener overload refuses a name not in the
 * list. On destroy, the subclass's Release runs first, then CheckEvents reports any names still
 * held.
 */
using UnityEngine;
using System.Collections.Generic;
using MyDebug;
using Debug = MyDebug.Debug;
using Messegers;

public abstract class MyBehaviour : MonoBehaviour
{
    /// <summary>
    /// Holds names only. Two handlers of different callback types under one name still count as a
    /// duplicate.
    /// </summary>
    public List<string> events = new List<string>();

    /// <summary>
    /// Runs from OnDestroy before CheckEvents. Listeners removed here are not reported.
    /// </summary>
    public abstract void Release();

    public void AddListener(string eventType, Callback handler)
    {
        // A repeated name is rejected before Messenger is called, so at most one handler per name
        // is registered through this component.
        if (events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Already exists", eventType));
            return;
        }

        Messenger.AddListener(eventType, handler);
        // The name is recorded only after the Messenger call returns. If that call throws, the
        // name is not kept.
        events.Add(eventType);
    }

    public void AddListener<T>(string eventType, Callback<T> handler)
    {
        if (events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Already exists", eventType));
            return;
        }

        Messenger<T>.AddListener(eventType, handler);
        events.Add(eventType);
    }

    public void AddListener<T, U>(string eventType, Callback<T, U> handler)
    {
        if (events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Already exists", eventType));
            return;
        }

        Messenger<T, U>.AddListener(eventType, handler);
        events.Add(eventType);
    }

    public void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler)
    {
        if (events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Already exists", eventType));
            return;
        }

        Messenger<T, U, V>.AddListener(eventType, handler);
        events.Add(eventType);
    }

    public void AddListener<T, U, V, K>(string eventType, Callback<T, U, V, K> handler)
    {
        if (events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Already exists", eventType));
            return;
        }

        Messenger<T, U, V, K>.AddListener(eventType, handler);
        events.Add(eventType);
    }

    public void AddListener<T, U, V, K, Z>(string eventType, Callback<T, U, V, K, Z> handler)
    {
        if (events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Already exists", eventType));
            return;
        }

        Messenger<T, U, V, K, Z>.AddListener(eventType, handler);
        events.Add(eventType);
    }

    public void RemoveListener(string eventType, Callback handler)
    {
        // Removing a name that was never added logs an error and leaves Messenger untouched.
        if (!events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Does not exist", eventType));
            return;
        }

        Messenger.RemoveListener(eventType, handler);
        // Since duplicates are never added, this removes the only entry for the name.
        events.Remove(eventType);
    }

    public void RemoveListener<T>(string eventType, Callback<T> handler)
    {
        if (!events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Does not exist", eventType));
            return;
        }
        Messenger<T>.RemoveListener(eventType, handler);
        events.Remove(eventType);
    }

    public void RemoveListener<T, U>(string eventType, Callback<T, U> handler)
    {
        if (!events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Does not exist", eventType));
            return;
        }
        Messenger<T, U>.RemoveListener(eventType, handler);
        events.Remove(eventType);
    }

    public void RemoveListener<T, U, V>(string eventType, Callback<T, U, V> handler)
    {
        if (!events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Does not exist", eventType));
            return;
        }
        Messenger<T, U, V>.RemoveListener(eventType, handler);
        events.Remove(eventType);
    }

    public void RemoveListener<T, U, V, K>(string eventType, Callback<T, U, V, K> handler)
    {
        if (!events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Does not exist", eventType));
            return;
        }
        Messenger<T, U, V, K>.RemoveListener(eventType, handler);
        events.Remove(eventType);
    }

    public void RemoveListener<T, U, V, K, Z>(string eventType, Callback<T, U, V, K, Z> handler)
    {
        if (!events.Contains(eventType))
        {
            Debug.LogError(string.Format("{0} Does not exist", eventType));
            return;
        }
        Messenger<T, U, V, K, Z>.RemoveListener(eventType, handler);
        events.Remove(eventType);
    }

    //脚本销毁时取消事件监听（防止视图存在，但脚本不存在的情况下，事件还有监听）
    private void OnDestroy()
    {
        // Release must run first, so that CheckEvents sees the list after the subclass has cleaned
        // up.
        Release();
        CheckEvents();
    }

    public void CheckEvents()
    {
        // An empty list means every listener was removed. Otherwise each leftover name is logged
        // between two error lines.
        if (events.Count > 0)
        {
            Debug.LogError(string.Format("Script {0} events still has something  ===========", GetType().Name));
            foreach (string val in events)
            {
                Debug.Log(val);
            }
            Debug.LogError(string.Format("Script {0} events still has something  ===========", GetType().Name));
        }
    }
}
