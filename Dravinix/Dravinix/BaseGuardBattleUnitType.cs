namespace Dravinix
{
    /// <summary>
    /// Buildings of the base defence battle; its unit config gives them as numbers.
    /// </summary>
    public enum BaseGuardBattleUnitType
    {
        Volcano,
        Mainframe,
        Vessel,
    }
}
