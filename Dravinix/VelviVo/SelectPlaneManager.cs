/*
 * Maps each game mode to the profile slots that hold the player's chosen planes, reading them in
 * GetPlaneList and writing them back in SetPlaneList. Both methods switch on the same groups of
 * modes, so a list returned by GetPlaneList can be passed back to SetPlaneList for the same mode.
 * Naval battles use a separate profile keyed by mission and plane category.
 */
using System.Collections.Generic;
using Dravinix;

namespace VelviVo
{

    public static class SelectPlaneManager
    {
        /// <summary>
        /// Returns the plane ids in slot order: three for versus, quick match, practice and naval
        /// battle modes, and one for every other mode.
        /// </summary>
        public static List<int> GetPlaneList(GameMode pMode, int missionID = 0,
            PlaneCategory planeCategory = PlaneCategory.None)   
        {
            var profile = ProfileMgr.PlaneProfile;
            var ret = new List<int>();
            switch (pMode)
            {
                // Versus modes and quick match share the three main slots.
                case GameMode.PHOTON_VER_1V1:
                case GameMode.PHOTON_VER_2V2:
                case GameMode.PHOTON_VER_3V3:
                case GameMode.PHOTON_VER_4V4:
                case GameMode.PHOTON_VER_5V5:
                case GameMode.PHOTON_VER_QuickMatch:
                    ret.Add(profile.Plane1);
                    ret.Add(profile.Plane2);
                    ret.Add(profile.Plane3);
                    break;
                // Activity modes share a single exercise plane.
                case GameMode.PHOTON_ACT_BDB:
                case GameMode.PHOTON_ACT_CFB:
                case GameMode.PHOTON_ACT_TSC:
                case GameMode.PHOTON_ACT_SC:
                case GameMode.PHOTON_ACT_MELEE:
                    ret.Add(profile.ExercisePlane);
                    break;
                // Practice modes keep three slots of their own, apart from the versus ones.
                case GameMode.PHOTON_PRACTICE_1V1:
                case GameMode.PHOTON_PRACTICE_2V2:
                    ret.Add(profile.PracticePlane1);
                    ret.Add(profile.PracticePlane2);
                    ret.Add(profile.PracticePlane3);
                    break;
                case GameMode.PHOTON_FREE_FLIGHT:
                    ret.Add(profile.FreeFlyPlane);
                    break;
                // Slots 0 to 2 are read for the given mission and category.
                case GameMode.LABS_NAVAL_BATTLE:
                    ret.Add(ProfileMgr.NavalBattlePlaneProfile.GetChoosePlane(0, missionID, planeCategory));
                    ret.Add(ProfileMgr.NavalBattlePlaneProfile.GetChoosePlane(1, missionID, planeCategory));
                    ret.Add(ProfileMgr.NavalBattlePlaneProfile.GetChoosePlane(2, missionID, planeCategory));
                    break;
                // Any other mode gets the current plane alone.
                default:
                    ret.Add(profile.CurrentPlane);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// pList must hold at least as many entries as GetPlaneList returns for that mode, or the
        /// indexing throws. slot, missionID and planeCategory are read for a naval battle only.
        /// </summary>
        public static void SetPlaneList(GameMode pMode, List<int> pList, int slot = 0, int missionID = 0,
            PlaneCategory planeCategory = PlaneCategory.None)
        {
            switch (pMode)
            {
                case GameMode.PHOTON_VER_1V1:
                case GameMode.PHOTON_VER_2V2:
                case GameMode.PHOTON_VER_3V3:
                case GameMode.PHOTON_VER_4V4:
                case GameMode.PHOTON_VER_5V5:
                case GameMode.PHOTON_VER_QuickMatch:
                    // Writes the same three slots that GetPlaneList reads for these modes, in the
                    // same order.
                    ProfileMgr.PlaneProfile.Plane1 = pList[0];
                    ProfileMgr.PlaneProfile.Plane2 = pList[1];
                    ProfileMgr.PlaneProfile.Plane3 = pList[2];
                    break;
                case GameMode.PHOTON_ACT_BDB:
                case GameMode.PHOTON_ACT_CFB:
                case GameMode.PHOTON_ACT_TSC:
                case GameMode.PHOTON_ACT_SC:
                case GameMode.PHOTON_ACT_MELEE:
                    ProfileMgr.PlaneProfile.ExercisePlane = pList[0];
                    break;
                case GameMode.PHOTON_PRACTICE_1V1:
                case GameMode.PHOTON_PRACTICE_2V2:
                    ProfileMgr.PlaneProfile.PracticePlane1 = pList[0];
                    ProfileMgr.PlaneProfile.PracticePlane2 = pList[1];
                    ProfileMgr.PlaneProfile.PracticePlane3 = pList[2];
                    break;
                case GameMode.PHOTON_FREE_FLIGHT:
                    ProfileMgr.PlaneProfile.FreeFlyPlane = pList[0];
                    break;
                // A naval battle's line-up is kept per mission and plane category.
                case GameMode.LABS_NAVAL_BATTLE:
                    // Only the entry at slot is written, while the other modes write every entry
                    // they read.
                    ProfileMgr.NavalBattlePlaneProfile.ChoosePlane(pList[slot], slot, missionID, planeCategory);
                                       break;  
                // Other modes write nothing, including those that read CurrentPlane in
                // GetPlaneList.
                default:
                    break;
            }
        }

        /// <summary>
        /// True for activity, free and PVP modes, and for quick match, which is named on its own.
        /// </summary>
        public static bool canChooseCategory(GameMode pMode)
        {
            return pMode.IsActMode() || pMode.IsFreeMode() || pMode.IsPVPMode() || pMode == GameMode.PHOTON_VER_QuickMatch;
        }
    }
}
