using Group = Photon.LoadBalancing.MasterServer.Group;

namespace Photon
{
    /// <summary>
    /// Keys of the group properties. Matching filters on the columns C0 (client version hash) and
    /// C1 (mode), which MatchSql names.
    /// </summary>
    public static class GroupPropertiesKey
    {
        public const byte GameMode = Group.ParameterKey.GameMode;
        public const byte MaxPlayer = Group.ParameterKey.MaxPlayerCount;
        public const byte IsOpen = Group.ParameterKey.GroupIsOpen;
        public const byte MatchSql = Group.ParameterKey.GroupQueryData;
        public const byte MatchClientHash = Group.ParameterKey.C0;
        public const byte Mode = Group.ParameterKey.C1;
        public const byte StartType = Group.ParameterKey.C2;
        public const byte Terrain = CloudMsgKey.Terrain;
        public const byte GameTime = CloudMsgKey.GameTime;
        public const byte GameOverTime = CloudMsgKey.OvertimeTime;
        // A number that CloudMsgKey leaves free.
        public const byte MatchSendInfo = 170;
    }
}
