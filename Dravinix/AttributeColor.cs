/// <summary>
/// Colours that the inspector attributes give a member's label.
/// </summary>
public enum AttributeColor
{
    DarkBlue,
    Gray,
    IndianRed,
    LimeGreen,
    Magenta,
    Peru,
    Purple,
    Yellow,
}
