namespace Dravinix
{
    public static class BattleConst
    {
        /// <summary>
        /// Seconds before a shot down NPC comes back, as long as the player waits to respawn.
        /// </summary>
        public const float PlaneReliveTime = 3f;
    }
}
