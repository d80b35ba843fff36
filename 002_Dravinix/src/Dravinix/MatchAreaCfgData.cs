namespace Dravinix
{
    public class MatchAreaCfgData : ITextCfgData
    {
    }
}
