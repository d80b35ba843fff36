namespace Dravinix
{
    public static class BattleResultCalcSimulator
    {
    }
}
