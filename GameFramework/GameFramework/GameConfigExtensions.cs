namespace GameFramework
{
    public static class GameConfigExtensions
    {
        /// <summary>
        /// True for the builds of the "Admob" channel.
        /// </summary>
        public static bool IsAdmobChannel()
        {
            return GameConfig.ChannelId == "Admob";
        }
    }
}
