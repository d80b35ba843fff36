/// <summary>
/// Coat kinds; the coat config gives them as numbers.
/// </summary>
public enum CoatType
{
    PlaneCoat,
}
