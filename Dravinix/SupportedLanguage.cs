/// <summary>
/// The languages the language page offers.
/// </summary>
public enum SupportedLanguage
{
    Simplified_Chinese,
    Traditional_Chinese,
    English,
    Japanese,
    Korean,
    Russian,
    French,
    German,
    Spanish,
    Portuguese,
    Italian,
    Chinese,
}
