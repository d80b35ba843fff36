namespace Dravinix
{
    /// <summary>
    /// The name and side of a unit as the kill lines show them; it outlives the unit.
    /// </summary>
    public class BattleDisplayUnit
    {
        public BattleDisplayUnit(UnitManager unit)
        {
            NickName = unit.NickName;
            Camp = unit.Camp;
            IsMyself = unit.IsMyself;
        }

        public string NickName { get; private set; }
        public Camp Camp { get; private set; }
        public bool IsMyself { get; private set; }
    }
}
