namespace Photon
{
    /// <summary>
    /// Local settings keys of the player's last group match choices.
    /// </summary>
    public static class ProfilePropertiesKey
    {
        public const string LastSelectTeamMode = "LastSelectTeamMode";
        public const string LastSelectTerrain = "LastSelectTerrain";
        public const string LastSelectGameTime = "LastSelectGameTime";
    }
}
