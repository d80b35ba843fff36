namespace Dravinix
{
    public class PlaneCommonAttrCfgData : ITextCfgData
    {
    }
}
