namespace Dravinix
{
    public class BigFightRwdCfgData : ITextCfgData, IOAFightRwdCfgData
    {
    }
}
