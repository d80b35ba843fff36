/*
 * Loads per-mission reward tables for crystal, gold and exp, each a list indexed by star count,
 * and returns the amount for a given mode, mission and star number.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public class CareerRewardCfgData : TextCfgData, ICareerRewardCfgData
    {
        public override string ConfigFileName
        {
            get
            {
                return "careerReward";
            }
        }
        /// <summary>
        /// All three tables share keys made of a GameMode name, '@' and a mission id, as the
        /// getters build them.
        /// </summary>
        Dictionary<string, List<int>> rewardCrystal = new Dictionary<string, List<int>>();
        Dictionary<string, List<int>> rewardGold = new Dictionary<string, List<int>>();
        Dictionary<string, List<int>> rewardExp = new Dictionary<string, List<int>>();

        protected override void Load(string cfgDataContent)
        {
            rewardCrystal.Clear();
            rewardGold.Clear();
            rewardExp.Clear();

            Dictionary<string, object> data = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> pair in data)
            {
                string modeAndMission = pair.Key;
                Dictionary<string, object> dataDict = pair.Value as Dictionary<string, object>;
                // Each value is a comma-separated list with one amount per star; a mission missing
                // any of the three keys throws.
                rewardCrystal[modeAndMission] = DataUtil.ParseIntList(dataDict["crystal"].ToString(), ',');
                rewardGold[modeAndMission] = DataUtil.ParseIntList(dataDict["gold"].ToString(), ',');
                rewardExp[modeAndMission] = DataUtil.ParseIntList(dataDict["exp"].ToString(), ',');
            }
        }

        public int GetRewardCrystal(GameMode gameMode, int missionID, int starNum)
        {
            // The enum is concatenated by its name, so config keys must spell the mode exactly as
            // the GameMode member does.
            string key = gameMode + "@" + missionID;
            return GetRewardAmount(rewardCrystal, key, starNum);
        }

        public int GetRewardGold(GameMode gameMode, int missionID, int starNum)
        {
            string key = gameMode + "@" + missionID;
            return GetRewardAmount(rewardGold, key, starNum);
        }

        public int GetRewardExp(GameMode gameMode, int missionID, int starNum)
        {
            string key = gameMode + "@" + missionID;
            return GetRewardAmount(rewardExp, key, starNum);
        }

        private int GetRewardAmount(Dictionary<string, List<int>> dic, string modeAndMission, int starNum)
        {
            List<int> rewards = null;
            if (dic.TryGetValue(modeAndMission, out rewards) && rewards != null)
            {
                int len = rewards.Count;
                // Star numbers are 1-based: with rewards [10,20,30], starNum 2 returns 20, while 0
                // or 4 fall outside the range and give 0.
                if (starNum > 0 && starNum <= len)
                {
                    return rewards[starNum - 1];
                }
            }
            // Unknown keys and out-of-range star numbers both yield 0 rather than an error.
            return 0;
        }
    }
}
