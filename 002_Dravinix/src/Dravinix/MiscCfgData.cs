namespace Dravinix
{
    public class MiscCfgData : ICfgData, IMiscCfgData
    {
    }
}
