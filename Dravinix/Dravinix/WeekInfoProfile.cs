/*
 * Keeps a weekly random seed loaded from JSON and uses it to build an AI difficulty for each
 * pairing of the two level-race modes with every race type. Load reads "day" and "seed", picks a
 * seed from 0 to 998 when the key is absent, then rebuilds the table. GetAiDifficult looks entries
 * up by a "mode_type" key. CheckoutThisWeek sends a "WeekRefresh" request when the week's first
 * day changes.
 */
namespace Dravinix {
    using System.Collections.Generic;
    using MiniJSON;
    using System;
    using UnityEngine;

    public class WeekInfoProfile : JsonProfile,IWeekInfoProfile
    {
        private string lastWeekFirstDay;
        private int randomSeed;
        private Dictionary<string, LevelRaceDiff> diffDic = new Dictionary<string, LevelRaceDiff>();

        public int RandomSeed
        {
            get { return randomSeed; }
        }

        protected override void Load(string jsonContent)
        {
            lastWeekFirstDay = string.Empty;

            var dict = Json.Deserialize(jsonContent) as Dictionary<string, object>;
            if (dict != null)
            {
                if (dict.ContainsKey("day"))
                {
                    lastWeekFirstDay = dict["day"].ToString();
                }
                if (dict.ContainsKey("seed"))
                {
                    int.TryParse(dict["seed"].ToString(),out randomSeed);
                }
                else
                {
                    randomSeed = UnityEngine.Random.Range(0, 999);
                }
            }
            GenerateRandomData();
        }
        private void GenerateRandomData()
        {
            GenerateDifficult();
        }

        private void GenerateDifficult() 
        {
            // A single seeded generator feeds every key in loop order, so one seed always gives
            // the same table, but reordering the modes or AllTypesArr changes which draw each key
            // gets.
            System.Random _rand = new System.Random(randomSeed);
            GameMode[] modes = new GameMode[]{GameMode.LEVEL_RACE,GameMode.LEVEL_RACE_X2};
            diffDic.Clear();
            foreach (var mode in modes)
            {
                LevelRaceType[] types = LevelRaceProfileHelper.AllTypesArr;
                for (int i = 0; i < types.Length; i++)
                {
                    string key = mode + "_" + types[i];
                    diffDic[key] = CfgDataCollection.GetLevelRaceDiffCfgData(true).GetDiffWithSeed(_rand.Next());
                }
            }
        }
        public LevelRaceDiff GetAiDifficult(GameMode levelRaceMode,LevelRaceType _raceType)
        {
            string key = levelRaceMode + "_" + _raceType;
            if (diffDic.ContainsKey(key))
            {
                return diffDic[key];
            }
            // Unknown keys are logged and fall back to a difficulty drawn straight from the seed.
            Debug.LogError(key + " 错误 ");
            return CfgDataCollection.GetLevelRaceDiffCfgData(true).GetDiffWithSeed(randomSeed);
        } 

        public void CheckoutThisWeek()
        {
            string _currentTime = MonoSingleton<TimeManager>.Inst.WeekFirstDay.ToString("yyyy-MM-dd");
            if (_currentTime != lastWeekFirstDay)
            {
                // The day is stored before the request, so later calls in the same week don't send
                // it again.
                lastWeekFirstDay = _currentTime;
                Client.Request("WeekRefresh");
            }
        }
    }
}
