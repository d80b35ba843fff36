/// <summary>
/// Aerobatic manoeuvres of the player plane.
/// </summary>
public enum AerobaticType
{
    None,
    Climbout,
    FlipFlop,
    RollLeft,
    RollRight,
}
