namespace Dravinix
{
    public static class BattleConst
    {
        // Seconds before a downed NPC plane comes back in an offline scuffle.
        public const float PlaneReliveTime = 5f;
    }
}
