// Stand-in for the SerializableDictionary asset: a Dictionary that Unity can keep in assets; its Storage<T> wraps one value.
using System;
using System.Collections.Generic;

[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
    public SerializableDictionary() { }

    public SerializableDictionary(IEqualityComparer<TKey> comparer) : base(comparer) { }
}

[Serializable]
public class SerializableDictionary<TKey, TValue, TValueStorage> : Dictionary<TKey, TValue>
    where TValueStorage : SerializableDictionary.Storage<TValue>, new()
{
    public SerializableDictionary() { }

    public SerializableDictionary(IEqualityComparer<TKey> comparer) : base(comparer) { }
}

public static class SerializableDictionary
{
    // Holds one value of a dictionary whose values Unity cannot serialize directly (lists, arrays).
    [Serializable]
    public class Storage<T>
    {
        public T data;
    }
}
