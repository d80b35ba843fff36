namespace Photon
{
    public class UnitBridge
    {
    }
}
