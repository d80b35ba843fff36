/*
 * Keeps static state that picks which fleet the airport shows, and builds that fleet's list of
 * plane entries. Each Enter method stores the owner kind, plus the team profile for teams or the
 * parsed plane list and alias for another player, then loads the "Level3" scene with "JCPD" as its
 * next level. DisplayPlanes and GetOwnerName then read that stored state. Because all state is
 * static and shared, each Enter call overwrites what the previous one set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

namespace Dravinix
{
    public class AirportFleet
    {
        /// <summary>
        /// GetOtherPlayerPlanes returns this same list object, so the next
        /// EnterAirportFleet_OtherPlayer call clears and refills a list that earlier callers may
        /// still hold.
        /// </summary>
        private static List<PlaneArrangementInfo> otherPlayerInfos = new List<PlaneArrangementInfo>();
        /// <summary>
        /// Only EnterAirportFleet_TeamFleet assigns tmpTeamProfile and nothing here resets it, so
        /// GetTeamPlanes keeps using the last team passed in and falls back to
        /// ProfileMgr.TeamProfile only while it is null.
        /// </summary>
        private static AirportFleetOwner fleetOwner; private static TeamProfile tmpTeamProfile;
        private static string otherPlayerAlias;
        /// <summary>
        /// The setter is private, so only the Enter methods change the owner; before any of them
        /// runs, it holds the enum's default value.
        /// </summary>
        public static AirportFleetOwner FleetOwner
        {
            get
            {
                return fleetOwner;
            }
            private set
            {
                fleetOwner = value;
            }
        }

        /// <summary>
        /// Both team kinds share GetTeamPlanes, which chooses the profile itself; any other value
        /// falls back to the current player's planes.
        /// </summary>
        public static List<PlaneArrangementInfo> DisplayPlanes()
        {
            if (FleetOwner == AirportFleetOwner.Player)
            {
                return GetCurrentPlayerPlanes();
            }
            else if (FleetOwner == AirportFleetOwner.PlayerTeam)
            {
                return GetTeamPlanes();
            }
            else if (FleetOwner == AirportFleetOwner.OtherTeam)
            {
                return GetTeamPlanes();
            }
            else if (FleetOwner == AirportFleetOwner.OtherPlayer)
            {
                return GetOtherPlayerPlanes();
            }
            else
            {
                return GetCurrentPlayerPlanes();
            }
        }

        private static List<PlaneArrangementInfo> GetCurrentPlayerPlanes()
        {
            List<PlaneArrangementInfo> planes = new System.Collections.Generic.List<PlaneArrangementInfo>();

            List<int> planeIds = ProfileMgr.PlaneProfile.OwnerPlanes;
            // Produces one entry per owned plane id with its active coat, leaving the player and
            // team fields at their defaults.
            foreach (int planeId in planeIds)
            {
                int coatId = ProfileMgr.CoatProfile.GetActiveCoat(planeId);

                PlaneArrangementInfo planeInfo = new PlaneArrangementInfo();
                planeInfo.planeId = planeId;
                planeInfo.coatId = coatId;
                planes.Add(planeInfo);
            }

            return planes;
        }

        private static List<PlaneArrangementInfo> GetTeamPlanes()
        {
            List<PlaneArrangementInfo> planes = new System.Collections.Generic.List<PlaneArrangementInfo>();

            TeamProfile teamProfile = (tmpTeamProfile == null ? ProfileMgr.TeamProfile : tmpTeamProfile);
            Dictionary<int, TeamMember> teamMembers = teamProfile.TeamMembers;
            foreach (var teamMemberKV in teamMembers)
            {
                TeamMember teamMember = teamMemberKV.Value;

                PlaneArrangementInfo planeInfo = new PlaneArrangementInfo();
                // For the local user, the plane and coat come from TeamEtcProfile rather than from
                // the member record.
                if (teamMember.id == Singleton<UserProfile>.Inst.id)
                {
                    planeInfo.planeId = ProfileMgr.TeamEtcProfile.FleetPlaneId;
                    planeInfo.coatId = ProfileMgr.TeamEtcProfile.FleetCoatId;
                }
                else
                {
                    planeInfo.planeId = teamMember.FleetPlaneId;
                    planeInfo.coatId = teamMember.FleetCoatId;
                }
                planeInfo.playerId = teamMember.id;
                planeInfo.playerAlias = teamMember.UserAlias;
                planeInfo.teamTitle = teamMember.TeamTitle;
                // Every entry gets the same avatar, taken from the team profile.
                planeInfo.teamAvatar = teamProfile.TeamAvatar;

                planes.Add(planeInfo);
            }

            return planes;
        }

        public static void EnterAirportFleet_MyFleet()
        {
            FleetOwner = AirportFleetOwner.Player;
            EnterAirport();
        }
        /// <summary>
        /// If teamProfile is null, GetTeamPlanes uses ProfileMgr.TeamProfile and GetOwnerName
        /// returns an empty string for OtherTeam.
        /// </summary>
        public static void EnterAirportFleet_TeamFleet(bool isMyTeam, TeamProfile teamProfile)
        {
            tmpTeamProfile = teamProfile;
            FleetOwner = (isMyTeam ? AirportFleetOwner.PlayerTeam : AirportFleetOwner.OtherTeam);
            EnterAirport();
        }

        /// <summary>
        /// A key is a plane id either as decimal text (for example "205" gives 205) or as a code
        /// that CompatibleHelper.PlaneCode2Id converts; each value is a coat id passed through
        /// Convert.ToInt32.
        /// </summary>
        public static void EnterAirportFleet_OtherPlayer(Dictionary<string, object> dataDic, string otherPlayerAlias)
        {
            AirportFleet.otherPlayerAlias = otherPlayerAlias;

            // Clearing first keeps the previous player's planes out of the new list.
            otherPlayerInfos.Clear();
            if (dataDic != null)
            {
                foreach (var data in dataDic)
                {
                    int planeId;
                    if (!int.TryParse(data.Key, out planeId))
                    {
                        planeId = CompatibleHelper.PlaneCode2Id(data.Key);
                    }
                    int coatId = System.Convert.ToInt32(data.Value);

                    PlaneArrangementInfo planeInfo = new PlaneArrangementInfo();
                    planeInfo.planeId = planeId;
                    planeInfo.coatId = coatId;
                    otherPlayerInfos.Add(planeInfo);
                }
            }
            else
            {
                //对手没有战斗机

                PlaneArrangementInfo planeInfo = new PlaneArrangementInfo();
                // A null dictionary yields one entry with plane id 101 and coat 0, but an empty
                // dictionary yields an empty list.
                planeInfo.planeId = 101;
                planeInfo.coatId = 0;
                otherPlayerInfos.Add(planeInfo);
            }

            FleetOwner = AirportFleetOwner.OtherPlayer;
            EnterAirport();
        }

        private static List<PlaneArrangementInfo> GetOtherPlayerPlanes()
        {
            return otherPlayerInfos;
        }

        private static void EnterAirport()
        {
            // NextLevel is assigned before the load is requested, so it is already set when the
            // Level3 scene begins loading.
            Level3.NextLevel = "JCPD";
            SceneManager.LoadScene("Level3");
        }

        /// <summary>
        /// OtherTeam gives the stored team's name, or an empty string without a profile.
        /// OtherPlayer gives the stored alias, and the other kinds give the enum name, for example
        /// "Player".
        /// </summary>
        public static string GetOwnerName()
        {
            if (FleetOwner == AirportFleetOwner.OtherTeam)
            {
                return (tmpTeamProfile != null ? tmpTeamProfile.TeamName : string.Empty);
            }
            else if (FleetOwner == AirportFleetOwner.OtherPlayer)
            {
                return otherPlayerAlias;
            }
            return FleetOwner.ToString();
        }
    }
}
