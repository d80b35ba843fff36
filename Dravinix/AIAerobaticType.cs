/// <summary>
/// Aerobatic manoeuvres of an AI plane; none while it flies normally.
/// </summary>
public enum AIAerobaticType
{
    none,
    left,
    right,
    back,
    top,
    rapidBack,
}
