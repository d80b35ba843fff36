/// <summary>
/// What InputFilter.Filter(text, type) removes.
/// </summary>
public enum InputFilterType
{
    /// <summary>
    /// Everything but letters, digits, '_' and spaces.
    /// </summary>
    ILLEGAL_SYMBOL,
}
