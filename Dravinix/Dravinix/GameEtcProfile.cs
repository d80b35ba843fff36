/*
 * Wraps the profile's GameEtc JSON and exposes each statistic as a read-only property that looks
 * up its key on every access, with nothing cached. Load replaces the whole dictionary, so after a
 * reload every property shows the new content at once. Content that is not a JSON object leaves an
 * empty dictionary, in which every number reads as 0. The flags are stored as numbers, and RegVer
 * is the only value read as a string.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// General player statistics from the profile's "GameEtc" JSON, one key per statistic named
    /// like its property; a missing key reads as 0 (false).
    /// </summary>
    public class GameEtcProfile : JsonProfile, IGameEtcProfile
    {
        private Dictionary<string, object> data = new Dictionary<string, object>();

        protected override void Load(string jsonContent)
        {
            // The ?? fallback keeps data non-null, so the getters never see a null dictionary,
            // even after bad input.
            data = Json.Deserialize(jsonContent) as Dictionary<string, object> ?? new Dictionary<string, object>();
        }

        /// <summary>
        /// Each key is looked up by the same text as its property name, so renaming a property
        /// without changing its string still reads the old key.
        /// </summary>
        public int RankModeCnt { get { return DataUtil.TryGetInt(data, "RankModeCnt"); } }
        public int RankModeWinCnt { get { return DataUtil.TryGetInt(data, "RankModeWinCnt"); } }
        public int RankModeTime { get { return DataUtil.TryGetInt(data, "RankModeTime"); } }
        public int ActivityModeCnt { get { return DataUtil.TryGetInt(data, "ActivityModeCnt"); } }
        public int ActivityModeWinCnt { get { return DataUtil.TryGetInt(data, "ActivityModeWinCnt"); } }
        public int ActivityModeTime { get { return DataUtil.TryGetInt(data, "ActivityModeTime"); } }
        public int YGTime { get { return DataUtil.TryGetInt(data, "YGTime"); } }
        public int RwdCrystalValueToday { get { return DataUtil.TryGetInt(data, "RwdCrystalValueToday"); } }
        public int RwdGoldToday { get { return DataUtil.TryGetInt(data, "RwdGoldToday"); } }
        public int CareerTotalStar { get { return DataUtil.TryGetInt(data, "CareerTotalStar"); } }
        public int RandomSeed { get { return DataUtil.TryGetInt(data, "RandomSeed"); } }
        public int PVP1Count { get { return DataUtil.TryGetInt(data, "PVP1Count"); } }
        public int PVP2Count { get { return DataUtil.TryGetInt(data, "PVP2Count"); } }
        public int PVP1WinCount { get { return DataUtil.TryGetInt(data, "PVP1WinCount"); } }
        public int PVP2WinCount { get { return DataUtil.TryGetInt(data, "PVP2WinCount"); } }
        public int TotleFlyTime { get { return DataUtil.TryGetInt(data, "TotleFlyTime"); } }
        public int CareerFlyTime { get { return DataUtil.TryGetInt(data, "CareerFlyTime"); } }
        public int CritCount { get { return DataUtil.TryGetInt(data, "CritCount"); } }
        public int PVP1Kill { get { return DataUtil.TryGetInt(data, "PVP1Kill"); } }
        public int PVP2Kill { get { return DataUtil.TryGetInt(data, "PVP2Kill"); } }
        public int SurvivalMaxWave { get { return DataUtil.TryGetInt(data, "SurvivalMaxWave"); } }
        public int SurvivalKill { get { return DataUtil.TryGetInt(data, "SurvivalKill"); } }
        /// <summary>
        /// A stored value of 2 or -1 reads as true here, just like 1. Only 0 or a missing key gives
        /// false.
        /// </summary>
        public bool IsBuyIAPAfterVersion160 { get { return DataUtil.TryGetInt(data, "IsBuyIAPAfterVersion160") != 0; } }
        public bool RegisterBeforeVer500 { get { return DataUtil.TryGetInt(data, "RegisterBeforeVer500") != 0; } }
        public bool SharedPlane { get { return DataUtil.TryGetInt(data, "SharedPlane") != 0; } }
        public string RegVer { get { return DataUtil.TryGetString(data, "RegVer"); } }
    }
}
