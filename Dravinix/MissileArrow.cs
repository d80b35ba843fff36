/// <summary>
/// Radar arrow of a missile; it points toward its target once given one.
/// </summary>
public class MissileArrow : Arrow
{
    void Update()
    {
        UpdateArror();
    }
}
