// Stand-in for Unity's UnityEngine.ColorUtility: colours to and from HTML strings.
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        static readonly string[] s_Names = { "red", "cyan", "blue", "darkblue", "lightblue", "purple", "yellow", "lime", "fuchsia", "white", "silver", "grey", "black", "orange", "brown", "maroon", "green", "olive", "navy", "teal", "aqua", "magenta" };
        static readonly string[] s_Hex = { "ff0000", "00ffff", "0000ff", "0000a0", "add8e6", "800080", "ffff00", "00ff00", "ff00ff", "ffffff", "c0c0c0", "808080", "000000", "ffa500", "a52a2a", "800000", "008000", "808000", "000080", "008080", "00ffff", "ff00ff" };

        // "#RGB", "#RRGGBB", "#RGBA", "#RRGGBBAA" or a colour name.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 1f);
            if (string.IsNullOrEmpty(htmlString)) return false;
            string s = htmlString;
            if (s[0] != '#')
            {
                int i = System.Array.IndexOf(s_Names, s.ToLowerInvariant());
                if (i < 0) return false;
                s = "#" + s_Hex[i];
            }
            s = s.Substring(1);
            if (s.Length == 3 || s.Length == 4) { string l = ""; foreach (char c in s) l += new string(c, 2); s = l; }
            if (s.Length != 6 && s.Length != 8 || !uint.TryParse(s, NumberStyles.HexNumber, null, out uint v)) return false;
            if (s.Length == 6) v = v << 8 | 0xff;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }

        public static string ToHtmlStringRGB(Color color) { Color32 c = color; return string.Format("{0:X2}{1:X2}{2:X2}", c.r, c.g, c.b); }
        public static string ToHtmlStringRGBA(Color color) { Color32 c = color; return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a); }
    }
}
