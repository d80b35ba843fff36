using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// The loaded language table, text by key. A later load adds its keys and replaces the same keys.
/// </summary>
public static class I18N
{
    static readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

    public static IEnumerable<string> AllKeys
    {
        get { return _texts.Keys; }
    }

    public static void LoadLanguage(IDictionary<string, string> texts)
    {
        foreach (var pair in texts)
        {
            _texts[pair.Key] = pair.Value;
        }
    }

    /// <summary>
    /// A table written as one JSON object of key: text.
    /// </summary>
    public static void LoadLanguage(string json)
    {
        LoadLanguage(JsonSerializer.Deserialize<Dictionary<string, string>>(json));
    }

    public static bool ContainsKey(string key)
    {
        return key != null && _texts.ContainsKey(key);
    }

    /// <summary>
    /// The text of key, or null when the table has none.
    /// </summary>
    public static string Get(string key)
    {
        string text;
        return key != null && _texts.TryGetValue(key, out text) ? text : null;
    }
}
