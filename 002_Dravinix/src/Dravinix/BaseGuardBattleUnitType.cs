namespace Dravinix
{
    public enum BaseGuardBattleUnitType
    {
    }
}
