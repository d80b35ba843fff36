/*
 * Holds one parsed entry of the season top-team list, filled by
 * TopTeamPage.ParseLeaderboardItemData and read when rows are filled.
 */
namespace VelviVo
{
    using LeanCloud;
    using System.Runtime.CompilerServices;

    public class TeamLeaderboard
    {
        public int Rank;
        public int TeamId;
        public string TeamName;
        public int HonorValue;
        public int Teamcount;
        public int TeamMemberCount;
        public string TeamAvatar;
    }
}
