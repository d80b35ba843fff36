namespace Dravinix
{
    public static class BattleConst
    {
    }
}
