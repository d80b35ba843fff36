/*
 * Keeps every listener of every message in one table, eventTable. The plain Messenger and the
 * generic classes of one to seven type arguments all share it: the generic ones only fix the
 * Callback type and hand it to the internal Add, Remove and Get, so one message name cannot hold
 * listeners of two arities at once. The listeners of a name form one multicast delegate, grown
 * with Delegate.Combine, and Get casts it back to the caller's callback type before a broadcast
 * invokes it.
 */
using System;
using System.Collections.Generic;
using Messegers;

/// <summary>
/// Message hub. Listeners register a Callback under a message name and a broadcast of that name
/// calls every one of them, in the order they were added. All listeners of one name share one
/// signature: adding, removing or broadcasting with another one throws. A broadcast that nobody
/// listens to is dropped, or throws in REQUIRE_LISTENER mode.
/// </summary>
public static class Messenger
{
    /// <summary>
    /// A name is a key only while it has a listener, because Remove deletes the entry once the last
    /// one goes.
    /// </summary>
    static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    internal static void Add(string eventType, Delegate handler)
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        // Exact runtime types are compared, so Callback<int> and Callback<long> under one name
        // clash; a name without listeners takes any type.
        if (d != null && d.GetType() != handler.GetType())
        {
            throw new InvalidOperationException(string.Format("Adding a listener of type {0} to \"{1}\", whose listeners are of type {2}.", handler.GetType().Name, eventType, d.GetType().Name));
        }
        // Combining with a null d gives handler itself. Later adds append, so listeners run in the
        // order added, and one added twice runs twice.
        eventTable[eventType] = Delegate.Combine(d, handler);
    }

    internal static void Remove(string eventType, Delegate handler)
    {
        Delegate d;
        // Removing under a name that has no listeners does nothing, whatever the handler's type.
        if (!eventTable.TryGetValue(eventType, out d))
        {
            return;
        }
        if (d.GetType() != handler.GetType())
        {
            throw new InvalidOperationException(string.Format("Removing a listener of type {0} from \"{1}\", whose listeners are of type {2}.", handler.GetType().Name, eventType, d.GetType().Name));
        }
        // Delegate.Remove takes out the last occurrence of handler. It returns d unchanged when
        // handler is absent, or null when nothing is left.
        d = Delegate.Remove(d, handler);
        if (d == null)
        {
            eventTable.Remove(eventType);
        }
        else
        {
            eventTable[eventType] = d;
        }
    }

    // The listeners of eventType, or null when there are none.
    internal static T Get<T>(string eventType, MessengerMode mode) where T : Delegate
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d))
        {
            if (mode == MessengerMode.REQUIRE_LISTENER)
            {
                throw new InvalidOperationException(string.Format("Broadcasting \"{0}\" but nobody listens to it.", eventType));
            }
            return null;
        }
        // The cast succeeds only when the stored delegate is exactly T, so broadcasting through
        // Messenger<int> to listeners added with Messenger<string> throws here.
        T listeners = d as T;
        if (listeners == null)
        {
            throw new InvalidOperationException(string.Format("Broadcasting \"{0}\" as {1}, but its listeners are of type {2}.", eventType, typeof(T).Name, d.GetType().Name));
        }
        return listeners;
    }

    public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }

    // Drops every listener of eventType, whatever its signature.
    public static void ClearListener(string eventType)
    {
        // Afterwards the name takes listeners of any signature again.
        eventTable.Remove(eventType);
    }

    public static void Broadcast(string eventType, MessengerMode mode = default(MessengerMode))
    {
        Callback c = Get<Callback>(eventType, mode);
        // Listeners run in order on the caller's thread, and the first one that throws stops the
        // rest. A listener that adds or removes listeners changes the table, not this delegate,
        // which is already fetched.
        if (c != null) c();
    }
}

public static class Messenger<T>
{
    public static void AddListener(string eventType, Callback<T> handler) { Messenger.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T> handler) { Messenger.Remove(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, MessengerMode mode = default(MessengerMode))
    {
        Callback<T> c = Messenger.Get<Callback<T>>(eventType, mode);
        if (c != null) c(arg1);
    }
}

public static class Messenger<T, U>
{
    public static void AddListener(string eventType, Callback<T, U> handler) { Messenger.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U> handler) { Messenger.Remove(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode = default(MessengerMode))
    {
        Callback<T, U> c = Messenger.Get<Callback<T, U>>(eventType, mode);
        if (c != null) c(arg1, arg2);
    }
}

public static class Messenger<T, U, V>
{
    public static void AddListener(string eventType, Callback<T, U, V> handler) { Messenger.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U, V> handler) { Messenger.Remove(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode = default(MessengerMode))
    {
        Callback<T, U, V> c = Messenger.Get<Callback<T, U, V>>(eventType, mode);
        if (c != null) c(arg1, arg2, arg3);
    }
}

public static class Messenger<T, U, V, K>
{
    public static void AddListener(string eventType, Callback<T, U, V, K> handler) { Messenger.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U, V, K> handler) { Messenger.Remove(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, K arg4, MessengerMode mode = default(MessengerMode))
    {
        Callback<T, U, V, K> c = Messenger.Get<Callback<T, U, V, K>>(eventType, mode);
        if (c != null) c(arg1, arg2, arg3, arg4);
    }
}

public static class Messenger<T, U, V, K, Z>
{
    public static void AddListener(string eventType, Callback<T, U, V, K, Z> handler) { Messenger.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U, V, K, Z> handler) { Messenger.Remove(eventType, handler); }
}

public static class Messenger<T, U, V, K, Z, X, Y>
{
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, K arg4, Z arg5, X arg6, Y arg7, MessengerMode mode = default(MessengerMode))
    {
        Callback<T, U, V, K, Z, X, Y> c = Messenger.Get<Callback<T, U, V, K, Z, X, Y>>(eventType, mode);
        if (c != null) c(arg1, arg2, arg3, arg4, arg5, arg6, arg7);
    }
}
