namespace Photon
{
    public class OffensiveUnitBridge : UnitBridge
    {
    }
}
