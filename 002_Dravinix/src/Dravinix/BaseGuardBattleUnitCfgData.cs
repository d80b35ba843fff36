namespace Dravinix
{
    public class BaseGuardBattleUnitCfgData : ITextCfgData
    {
    }
}
