/// <summary>
/// What an edge-of-screen arrow points at.
/// </summary>
public enum ArrowType
{
    BasicArrow,
    MissileArrow,
    RadarArrow,
}
