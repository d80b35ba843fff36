using System.Collections.Generic;

/// <summary>
/// Values handed from one page or scene to the next by key. Pop reads and removes one.
/// </summary>
public class TempData : MonoSingleton<TempData>
{
    readonly Dictionary<string, object> _data = new Dictionary<string, object>();

    // Kept across scene loads, as it hands values on to the next scene.
    protected override void Construct()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Put(string key, object value)
    {
        _data[key] = value;
    }

    public bool Has(string key)
    {
        return _data.ContainsKey(key);
    }

    /// <summary>
    /// Null when there is no value for key.
    /// </summary>
    public object Get(string key)
    {
        object value;
        _data.TryGetValue(key, out value);
        return value;
    }

    public object Pop(string key)
    {
        object value = Get(key);
        _data.Remove(key);
        return value;
    }
}
