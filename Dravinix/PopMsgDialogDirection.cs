/// <summary>
/// Popup dialog directions valued 0 to 3, where Left is the default.
/// </summary>
public enum PopMsgDialogDirection
{
    Left,
    Right,
    Top,
    Bottom
}
