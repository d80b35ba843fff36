// Stand-in for NGUI's NGUIText: text helpers.
using System.Text.RegularExpressions;

public static class NGUIText
{
    static readonly Regex s_Symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");

    // The text without NGUI's colour and style codes ([ff0000], [-], [b], [url=...] ...).
    public static string StripSymbols(string text)
    {
        return text == null ? null : s_Symbols.Replace(text, "");
    }
}
