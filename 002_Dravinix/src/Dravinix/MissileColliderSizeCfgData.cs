namespace Dravinix
{
    public class MissileColliderSizeCfgData : ITextCfgData
    {
    }
}
