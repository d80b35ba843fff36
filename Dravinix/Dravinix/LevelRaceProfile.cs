/*
 * Keeps the current level of each level race type, held between 0 and that type's configured
 * maximum, and derives progress, completion, the next level and the weekly open window from it and
 * the config. LoadProfile first sets every type in LevelRaceProfileHelper.AllTypesArr to 0, then
 * applies the "lev" value of each recognised type from the JSON. Every level write goes through
 * SetCurLevel, so the clamp holds however a value arrives.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Dravinix
{
    // 比赛当前进度
    public class LevelRaceProfile : ILevelRaceProfile
    {
        private Dictionary<LevelRaceType, int> curLevelDic = new Dictionary<LevelRaceType, int>(new LevelRaceTypeComparer());

        public LevelRaceProfile() 
        {
        }


        #region Abstract Method
        public void LoadProfile(string jsonContent)
        {
            try
            {
                var LevelRaceTypeArr = LevelRaceProfileHelper.AllTypesArr;
                // 初始设置
                for (int i = 0; i < LevelRaceTypeArr.Length; i++)
                {
                    LevelRaceType itemRaceType = LevelRaceTypeArr[i];
                    // Resetting first means a type missing from the JSON, or an empty payload,
                    // starts at level 0.
                    SetCurLevel(itemRaceType, 0);
                }

                if (!string.IsNullOrEmpty(jsonContent))
                {
                    // A payload that is not a JSON object casts to null and the loop throws into
                    // the catch, leaving the zeroed levels in place.
                    Dictionary<string, object> dataDic = MiniJSON.Json.Deserialize(jsonContent) as Dictionary<string, object>;

                    foreach (var item in dataDic)
                    {
                        // An unknown key skips just this entry; the rest of the load goes on.
                        LevelRaceType raceType;
                        if (!System.Enum.TryParse(item.Key, out raceType))
                        {
                            continue;
                        }

                        Dictionary<string, object> dataItem = item.Value as Dictionary<string, object>;

                        if (dataItem != null)
                        {
                            if (dataItem.ContainsKey("lev"))
                            {
                                int levelInfo = 0;

                                // A value that is not an integer in text form, such as 3.5, fails
                                // TryParse and that type stays at 0.
                                if (int.TryParse(dataItem["lev"].ToString(), out levelInfo))
                                {
                                    SetCurLevel(raceType, levelInfo);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError(GetType() + " 导入存档错误!");
                Debug.LogError(ex.StackTrace);
            }
        }
        public void SetCurLevel(LevelRaceType raceType, int level)
        {
            // Example with a maximum of 20: 25 stores 20 and -3 stores 0.
            level = Mathf.Clamp(level, 0, CfgDataCollection.GetLevelRaceCfgData(true).GetMaxLevel(raceType));
            curLevelDic[raceType] = level;
        }
        public void CompletedLevelRace(LevelRaceType raceType)
        {
            var level = GetCurLevel(raceType);
            // At the maximum the level stays there, so repeated completions change nothing.
            level = Mathf.Clamp(level + 1, 0, CfgDataCollection.GetLevelRaceCfgData(true).GetMaxLevel(raceType));
            SetCurLevel(raceType, level);
        }
        public int GetCurLevel(LevelRaceType raceType)
        {
            int level = 0;
            // An unknown type reads as 0.
            if (!curLevelDic.TryGetValue(raceType, out level))
            {
                level = 0;
            }
            return level;
        }
        public int GetNextLevel(LevelRaceType raceType)
        {
            var curLevel = GetCurLevel(raceType);

            // The lower bound of 1 makes a fresh type report level 1 as next; with current 20 and
            // maximum 20 it stays 20.
            return Mathf.Clamp(curLevel + 1, 1, CfgDataCollection.GetLevelRaceCfgData(true).GetMaxLevel(raceType));
        }
        /// <summary>
        /// Sums across all types: levels 5 and 10 against maxima 20 and 20 give 15 / 40 = 0.375; a
        /// total maximum of 0 gives 0.
        /// </summary>
        public float CalcProgress()
        {
            var LevelRaceTypeArr = LevelRaceProfileHelper.AllTypesArr;
            int totalCur = 0;
            int totalMax = 0;
            for (int i = 0; i < LevelRaceTypeArr.Length; i++)
            {
                totalCur += GetCurLevel(LevelRaceTypeArr[i]);
                totalMax += CfgDataCollection.GetLevelRaceCfgData(true).GetMaxLevel(LevelRaceTypeArr[i]);
            }
            float process = 0;
            if (totalMax != 0)
            {
                process = (float)totalCur / totalMax;
            }
            return process;
        }
        public bool IsFullPassed(LevelRaceType raceType)
        {
            var curLevel = GetCurLevel(raceType);
            var maxLevel = CfgDataCollection.GetLevelRaceCfgData(true).GetMaxLevel(raceType);
            // The >= test means that reaching the configured maximum counts as fully passed.
            if (curLevel >= maxLevel)
            {
                return true;
            }
            return false;
        }     
        public bool IsComingSoon(LevelRaceType raceType)
        {
            return !CfgDataCollection.GetLevelRaceCfgData(true).IsOpen(raceType);
        }
        public bool CalcOpenTimeOffset(out int _restTime)
        {
            bool isOpen = false;
           
            var data = CfgDataCollection.GetLevelRaceDateLimitCfgData(true);
            DateTime startTime = TimeManager.Inst.WeekFirstDay.AddSeconds(data.OpenOffsetSeconds);
            DateTime endTime = TimeManager.Inst.WeekFirstDay.AddSeconds(data.CloseOffsetSeconds);
            // Server time is shifted by the config's zone offset so it is compared on the same
            // clock as the window built from the week's first day.
            var serverTime = TimeManager.UNIX_START.AddSeconds(TimeManager.Inst.ServerTimestamp + data.ZoneOffsetSeconds);//服务器时间
            // The window includes both ends; inside it _restTime is the seconds left until close.
            if (serverTime >= startTime && serverTime <= endTime)
            {
                var diffEnd = (endTime - serverTime);
                _restTime = (int)diffEnd.TotalSeconds;
                isOpen = true;
            }
            else
            {
                isOpen = false;
                // Before the window, _restTime counts down to this week's opening.
                if (serverTime < startTime)
                {
                    var diffBegin = startTime - serverTime;
                    _restTime = (int)diffBegin.TotalSeconds;
                }
                else
                {
                    // After the window, _restTime counts to the same open time next week: open
                    // offset 3600, close 7200 and server time 10800 into the week give 604800 -
                    // 7200 = 597600.
                    var secondOfAWeek = 7 * 24 * 3600;
                    var diff = serverTime - startTime;
                    _restTime = (int)(secondOfAWeek - diff.TotalSeconds);
                }
            }

            return isOpen;
        }
        #endregion
    }
}
