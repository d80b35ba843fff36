namespace Dravinix
{
    public class BattleDisplayUnit
    {
    }
}
