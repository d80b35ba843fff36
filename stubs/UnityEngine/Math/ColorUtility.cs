// Stand-in for Unity's UnityEngine.ColorUtility: reads HTML colour strings.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        private static readonly Dictionary<string, string> s_Names = new Dictionary<string, string>
        {
            { "red", "#FF0000" }, { "cyan", "#00FFFF" }, { "blue", "#0000FF" }, { "darkblue", "#0000A0" },
            { "lightblue", "#ADD8E6" }, { "purple", "#800080" }, { "yellow", "#FFFF00" }, { "lime", "#00FF00" },
            { "fuchsia", "#FF00FF" }, { "white", "#FFFFFF" }, { "silver", "#C0C0C0" }, { "grey", "#808080" },
            { "black", "#000000" }, { "orange", "#FFA500" }, { "brown", "#A52A2A" }, { "maroon", "#800000" },
            { "green", "#008000" }, { "olive", "#808000" }, { "navy", "#000080" }, { "teal", "#008080" },
            { "aqua", "#00FFFF" }, { "magenta", "#FF00FF" },
        };

        // "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a colour name.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0, 0, 0, 1);
            if (string.IsNullOrEmpty(htmlString)) return false;
            string named;
            if (s_Names.TryGetValue(htmlString.ToLowerInvariant(), out named)) htmlString = named;
            if (htmlString[0] != '#') return false;
            string hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var sb = new System.Text.StringBuilder();
                foreach (char c in hex) sb.Append(c).Append(c);
                hex = sb.ToString();
            }
            uint v;
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false;
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }
}
