/// <summary>
/// Coat kinds; the coat config gives them as numbers (1: the coats on sale, with their price).
/// </summary>
public enum CoatType
{
    PlaneCoat = 1,
}
