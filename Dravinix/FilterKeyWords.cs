using System.Collections.Generic;
using System.Text;

/// <summary>
/// Finds listed words in a text with a tree of their characters (FilterKeyWordsNode).
/// </summary>
public static class FilterKeyWords
{
    /// <summary>
    /// Builds the tree of the words; empty words are skipped.
    /// </summary>
    public static FilterKeyWordsNode Init(string[] words)
    {
        var root = new FilterKeyWordsNode();
        foreach (var word in words)
        {
            if (string.IsNullOrEmpty(word))
            {
                continue;
            }
            var node = root;
            foreach (var c in word)
            {
                if (node.Child == null)
                {
                    node.Child = new Dictionary<char, FilterKeyWordsNode>();
                }
                FilterKeyWordsNode next;
                if (!node.Child.TryGetValue(c, out next))
                {
                    next = new FilterKeyWordsNode();
                    node.Child.Add(c, next);
                }
                node = next;
            }
            node.IsEnd = true;
        }
        return root;
    }

    /// <summary>
    /// Replaces each listed word in text by as many '*'; where words overlap the longest wins.
    /// </summary>
    public static string Replace(FilterKeyWordsNode root, string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        var sb = new StringBuilder(text);
        int i = 0;
        while (i < text.Length)
        {
            int end = -1;
            var node = root;
            for (int j = i; j < text.Length && node.Child != null && node.Child.TryGetValue(text[j], out node); j++)
            {
                if (node.IsEnd)
                {
                    end = j;
                }
            }
            if (end < 0)
            {
                i++;
                continue;
            }
            for (int k = i; k <= end; k++)
            {
                sb[k] = '*';
            }
            i = end + 1;
        }
        return sb.ToString();
    }
}
