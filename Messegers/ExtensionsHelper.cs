/*
 * Formats values as log text: ObjectToString quotes strings, prints null as null and hands
 * dictionaries and lists to DictionaryToString and ListToString, which call it back for every
 * element. Nested collections always come out on one line.
 */
using System.Collections;
using System.Text;

/// <summary>
/// Readable text of objects, dictionaries and lists, for logs.
/// </summary>
public static class ExtensionsHelper
{
    public static string ObjectToString(object origin, int depth)
    {
        if (origin == null) return "null";
        // Keys pass depth 0, so a collection used as a key prints through its own ToString; values
        // and items pass 1, so they are expanded at every level.
        if (depth > 0 && origin is IDictionary) return DictionaryToString((IDictionary)origin, false);
        if (depth > 0 && origin is IList) return ListToString((IList)origin, false);
        return origin is string ? "\"" + origin + "\"" : origin.ToString();
    }

    /// <summary>
    /// {key: value, ...}; multiline puts each entry on a line of its own.
    /// </summary>
    public static string DictionaryToString(IDictionary origin, bool multiline)
    {
        var sb = new StringBuilder("{");
        string separator = multiline ? ",\n" : ", ";
        bool first = true;
        foreach (DictionaryEntry entry in origin)
        {
            sb.Append(first ? (multiline ? "\n" : string.Empty) : separator);
            sb.Append(ObjectToString(entry.Key, 0)).Append(": ").Append(ObjectToString(entry.Value, 1));
            first = false;
        }
        // An empty dictionary gives {} even when multiline, because the closing newline is only
        // added after an entry.
        return sb.Append(multiline && !first ? "\n}" : "}").ToString();
    }

    public static string ListToString(IList origin, bool multiline)
    {
        var sb = new StringBuilder("[");
        for (int i = 0; i < origin.Count; i++)
        {
            if (i > 0) sb.Append(multiline ? ",\n" : ", ");
            sb.Append(ObjectToString(origin[i], 1));
        }
        return sb.Append("]").ToString();
    }
}
