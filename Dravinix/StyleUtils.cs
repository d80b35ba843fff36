using UnityEngine;

public static class StyleUtils
{
    /// <summary>
    /// The colour of a style path "@Color/#RRGGBB" (or a colour name); white when it cannot be read.
    /// </summary>
    public static Color ParseColor(string path)
    {
        int slash = path.IndexOf('/');
        string value = slash >= 0 ? path.Substring(slash + 1) : path;
        Color color;
        return ColorUtility.TryParseHtmlString(value, out color) ? color : Color.white;
    }
}
