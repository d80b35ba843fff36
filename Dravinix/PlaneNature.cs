/// <summary>
/// Plane natures valued 0 to 3, with Agility at 0 as the default.
/// </summary>
public enum PlaneNature
{
    Agility,
    Defense,
    Attack,
    Blance
}
