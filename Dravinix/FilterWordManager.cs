using System;

/// <summary>
/// The sensitive words that names and chat may not hold, read from the config file "FilterWords"
/// (one a line) by Init.
/// </summary>
public static class FilterWordManager
{
    const string FileName = "FilterWords";

    static FilterKeyWordsNode _root;

    public static void Init()
    {
        if (ConfigDataHelper.IsFileExist(FileName))
        {
            var words = ConfigDataHelper.ReadFileContent(FileName).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            _root = FilterKeyWords.Init(words);
        }
    }

    /// <summary>
    /// The text with each sensitive word starred; match tells whether there was one.
    /// </summary>
    public static string Filter(string text, out bool match)
    {
        var filtered = _root != null ? FilterKeyWords.Replace(_root, text) : text;
        match = filtered != text;
        return filtered;
    }

    public static bool Contain(string text)
    {
        bool match;
        Filter(text, out match);
        return match;
    }
}
