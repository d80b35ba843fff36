namespace Dravinix
{
    public class AIPlaneBonusCfgData : ITextCfgData, IAIPlaneBonusCfgData
    {
    }
}
