/*
 * Removes non-ASCII characters that the font data does not list, so they are not drawn as blank
 * blocks. The static constructor loads the allowed set from a config asset once. Filter keeps all
 * characters below 128 without a lookup.
 */
using System.Collections.Generic;

/// <summary>
/// 网络文字过滤，没有的图片无法显示，会到黑块，此过滤会替换为空。
/// </summary>
public static class FontTextFilter
{
    private static FontCharacterData _fontCharacterData = Loader.ScriptableConfigLoader<FontCharacterData>("FontCharacterData");

    private static HashSet<char> includes = new HashSet<char>();
    /// <summary>
    /// Caches characters already rejected. A character is dropped whether it is found here or
    /// missing from includes, so this set only remembers past rejections.
    /// </summary>
    private static HashSet<char> excludes = new HashSet<char>();

    static FontTextFilter()
    {
        string idsString = _fontCharacterData.Text;
        foreach (char includedCharacter in idsString)
        {
            includes.Add(includedCharacter);
        }
    }

    public static string Filter(string text)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char ch in text)
        {
            // For example, in "A?" the 'A' (65) is always kept, while a character at 128 or above
            // survives only if the font data lists it.
            if (ch >= 128 && excludes.Contains(ch))
            {
                continue;
            }
            else if (ch >= 128 && !includes.Contains(ch))
            {
                excludes.Add(ch);
                continue;
            }
            sb.Append(ch);
        }
        return sb.ToString();
    }
}
