/// <summary>
/// Binding directions with implicit values, where TwoWay is 0 and the default.
/// </summary>
public enum NguiBindingDirection
{
    TwoWay,
    ModelToViewOnly,
    ViewToModelOnly
}
