/// <summary>
/// Spring panel directions valued 0 to 3, where Left is the default.
/// </summary>
public enum SpringPanelDirection
{
    Left,
    Right,
    Up,
    Down
}
