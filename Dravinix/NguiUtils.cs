using System.Globalization;

public static class NguiUtils
{
    /// <summary>
    /// The format in the current language (a format with no text of its own stays as it is).
    /// </summary>
    public static string LocalizeFormat(string format)
    {
        return LanguageManager.GetValue(format);
    }

    public static string GetTextWithCase(string text, TextCase textCase)
    {
        switch (textCase)
        {
            case TextCase.UpperCase:
                return text.ToUpper();
            case TextCase.LowerCase:
                return text.ToLower();
            case TextCase.TitleCase:
                return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text);
            default:
                return text;
        }
    }
}
