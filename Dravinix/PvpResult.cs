/// <summary>
/// Match outcomes with implicit values, where None is 0, so an unset result reads as None.
/// </summary>
public enum PvpResult
{
    None,
    Win,
    Planish,
    Lose
}
