// Stand-in for NGUI's EventDelegate: a listener in a list of callbacks, one-shot or lasting.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    bool mOneShot;

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        foreach (EventDelegate d in list)
            if (d.mCallback == callback) { d.mOneShot = oneShot; return d; }
        EventDelegate ed = new EventDelegate { mCallback = callback, mOneShot = oneShot };
        list.Add(ed);
        return ed;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(d => d.mCallback == callback) > 0;
    }

    // Calls every listener; one-shot ones are removed first.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d.mOneShot) list.Remove(d);
            if (d.mCallback != null) d.mCallback();
        }
    }
}
