/// <summary>
/// None is 2; default(DfmStateEnum) is Entering, not None.
/// </summary>
public enum DfmStateEnum
{
    Entering,
    Following,
    None,
    BackToCenter,
    Common
}
