namespace Dravinix
{
    public class BaseGuardBattleUnitAttrCfgData : ITextCfgData
    {
    }
}
