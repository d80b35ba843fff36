using System.Collections.Generic;

/// <summary>
/// Reused lists: Get hands out an empty one, Recycle takes it back.
/// </summary>
public static class ListPool<T>
{
    static readonly Stack<List<T>> _free = new Stack<List<T>>();

    public static List<T> Get()
    {
        return _free.Count > 0 ? _free.Pop() : new List<T>();
    }

    public static void Recycle(List<T> list)
    {
        list.Clear();
        _free.Push(list);
    }
}
