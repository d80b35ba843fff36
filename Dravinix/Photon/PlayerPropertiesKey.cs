/*
 * Constant aliases that bind each player property to a number from CloudMsgKey or from the group
 * ParameterKey. Dictionaries built with these names then use the same byte keys the server reads.
 * The alias "Group" points at the group namespace so its ParameterKey can be named here.
 */
using Group = Photon.LoadBalancing.MasterServer.Group;

namespace Photon
{
    /// <summary>
    /// Keys of the player properties sent when joining a group or battle; they share the numbers
    /// of CloudMsgKey and the group ParameterKey.
    /// </summary>
    public static class PlayerPropertiesKey
    {
        /// <summary>
        /// ChangeActorProperties writes this key, and JoinedGroup.AllReady reads it from each
        /// member.
        /// </summary>
        public const byte UserId = CloudMsgKey.UserId;
        public const byte UserUid = CloudMsgKey.PlayerId;
        public const byte UserName = CloudMsgKey.NickName;
        public const byte UserAvatar = CloudMsgKey.UserAvatar;
        public const byte PlayerLevel = CloudMsgKey.Level;
        public const byte PlayerTag = CloudMsgKey.PlayerTag;
        public const byte UserTeamUid = CloudMsgKey.TeamId;
        public const byte TeamName = CloudMsgKey.TeamName;
        public const byte TeamAvatar = CloudMsgKey.TeamAvatar;
        /// <summary>
        /// The two match factors; PhotonHelper.SetMatchFactor fills them from the chosen planes.
        /// </summary>
        public const byte VsPoint = CloudMsgKey.MatchFactor1;
        public const byte Vs2v2Point = CloudMsgKey.MatchFactor2;
        public const byte Planes = CloudMsgKey.PlaneIds;
        public const byte PlaneCoat = CloudMsgKey.CoatIds;
        public const byte SelectCoatId = CloudMsgKey.MissileId;
        public const byte SelectGrCoatId = CloudMsgKey.MissileGrId;
        public const byte SelectCannonCoatId = CloudMsgKey.CannonId;
        public const byte SelectDecoyCoatId = CloudMsgKey.DecoyId;
        public const byte TechnologyInfoList = CloudMsgKey.Technology;
        public const byte EquipmentInfoList = CloudMsgKey.Equipment;
        public const byte WeaponInfoList = CloudMsgKey.Weapon;
        public const byte PremiumOptions = CloudMsgKey.Premium;
        public const byte Hosts = CloudMsgKey.Url;
        public const byte Region = CloudMsgKey.Region;
        public const byte Platform = CloudMsgKey.Platform;
        public const byte Channel = CloudMsgKey.Channel;
        public const byte ClientVersion = CloudMsgKey.GameVersion;
        public const byte GameMode = CloudMsgKey.GameMode;
        /// <summary>
        /// Taken from the group parameters, so a player's preferred and fallback positions use the
        /// group's own key numbers.
        /// </summary>
        public const byte Pos = Group.ParameterKey.GroupPreferredPosition;
        public const byte AlternativePos = Group.ParameterKey.GroupAlternativePositions;
        // Numbers that CloudMsgKey leaves free.
        public const byte AutoStart = 111;
        /// <summary>
        /// Every key here goes into one dictionary, so each literal must differ from all the
        /// aliased numbers.
        /// </summary>
        public const byte PlayEntry = 112;
        public const byte SubVersion = 126;
        public const byte Udid = 162;
    }
}
