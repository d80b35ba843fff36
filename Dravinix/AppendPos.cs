/// <summary>
/// Where LanguageManager adds a space or colon to a text: before it, after it, or on both sides.
/// </summary>
public enum AppendPos
{
    Front,
    Rear,
    Both,
}
