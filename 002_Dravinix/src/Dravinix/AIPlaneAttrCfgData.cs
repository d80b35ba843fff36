namespace Dravinix
{
    public class AIPlaneAttrCfgData : ITextCfgData
    {
    }
}
