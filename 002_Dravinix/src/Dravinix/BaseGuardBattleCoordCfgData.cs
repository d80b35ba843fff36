namespace Dravinix
{
    public class BaseGuardBattleCoordCfgData : ITextCfgData
    {
    }
}
