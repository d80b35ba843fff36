/// <summary>
/// Picks whether a binding starts from the model or the view value; TakeFromModel is the default.
/// </summary>
public enum NguiBindingInitialValue
{
    TakeFromModel,
    TakeFromView,
}
