namespace Dravinix
{
    public class MedalEtcCfgData : ITextCfgData, IMedalEtcCfgData
    {
    }
}
