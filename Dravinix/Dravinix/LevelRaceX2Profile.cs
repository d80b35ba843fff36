/*
 * Tracks, for each LevelRaceType, how many levels of the race the player has passed, and derives
 * the next level, completion, overall progress and this week's open window from it. LoadProfile
 * resets every type in LevelRaceProfileHelper.AllTypesArr to 0, then applies the "lev" value of
 * each JSON entry keyed by an enum name. Every write goes through SetCurLevel, which clamps to the
 * configured max, so stored counts stay within 0..max. CalcOpenTimeOffset reads no stored levels;
 * it compares server time with config offsets from TimeManager's week start.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// 存储关卡进度
    /// </summary>
    public class LevelRaceX2Profile : ILevelRaceProfile
    {
        /// <summary>
        /// Only SetCurLevel writes here, so each value stays within 0..GetMaxLevel for its type; a
        /// type with no entry reads as 0 through GetCurLevel.
        /// </summary>
        private Dictionary<LevelRaceType, int> curLevelDic =
            new Dictionary<LevelRaceType, int>(new LevelRaceTypeComparer());

        /// <summary>
        /// 根据构造JSON内容到存储
        /// </summary>
        public void LoadProfile(string jsonContent)
        {
            // Any failure (bad JSON) is logged and swallowed. Types already
            // reset to 0, or set before the failure, keep those values.
            try
            {
                //先清除数据
                foreach (var item in LevelRaceProfileHelper.AllTypesArr)
                {
                    // Resetting first means a type missing from the JSON ends at 0 instead of
                    // keeping a value from an earlier load.
                    SetCurLevel(item, 0);
                }

                if (!string.IsNullOrEmpty(jsonContent))
                {
                    // Expected shape is an object of objects, e.g. {"SomeType":{"lev":3}}; if the
                    // top level is not an object the cast yields null, the foreach throws, and
                    // every type stays at 0.
                    var jsonObject = Json.Deserialize(jsonContent) as Dictionary<string, object>;
                    foreach (var item in jsonObject)
                    {
                        // An unknown name skips just this entry; the rest of the load goes on.
                        LevelRaceType raceType;
                        if (!Enum.TryParse(item.Key, out raceType))
                        {
                            continue;
                        }
                        var data = item.Value as Dictionary<string, object>;
                        if (data != null && data.ContainsKey("lev"))
                        {
                            var level = 0;
                            // The value is turned into text before parsing, so a JSON number 3 and
                            // the string "3" both give 3, while 3.5 fails and the entry is
                            // skipped.
                            if (int.TryParse(data["lev"].ToString(), out level))
                            {
                                // SetCurLevel clamps, so a saved 99 with a max of 20 stores 20,
                                // and a saved -1 stores 0.
                                SetCurLevel(raceType, level);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError($"{this.GetType()} 导入存档错误!");
                Debug.LogError(e.StackTrace);
            }
        }
        
        /// <summary>
        /// 设置当前关卡
        /// </summary>
        public void SetCurLevel(LevelRaceType raceType, int level)
        {
            level = Mathf.Clamp(level, 0, CfgDataCollection.GetLevelRaceX2CfgData().GetMaxLevel(raceType));
            curLevelDic[raceType] = level;
        }

        /// <summary>
        /// 完成关卡跳转
        /// </summary>
        public void CompletedLevelRace(LevelRaceType raceType)
        {
            var level = GetCurLevel(raceType);
            // At the max the count stays put: cur 10 with max 10 gives 10; SetCurLevel then clamps
            // again.
            level = Mathf.Clamp(level + 1, 0, CfgDataCollection.GetLevelRaceX2CfgData().GetMaxLevel(raceType));
            SetCurLevel(raceType, level);
        }

        /// <summary>
        /// 获得当前数据
        /// </summary>
        public int GetCurLevel(LevelRaceType raceType)
        {
            var cur = 0;
            if (!curLevelDic.TryGetValue(raceType, out cur))
            {
                cur = 0;
            }

            return cur;
        }

        /// <summary>
        /// 获得下一关卡
        /// </summary>
        public int GetNextLevel(LevelRaceType raceType)
        {
            var cur = GetCurLevel(raceType);
            // The lower bound 1 makes a fresh type point at level 1: cur 0 gives 1, cur 4 with max
            // 10 gives 5, and cur 10 with max 10 stays at 10.
            return Mathf.Clamp(cur + 1, 1, CfgDataCollection.GetLevelRaceX2CfgData().GetMaxLevel(raceType));
        }

        /// <summary>
        /// 计算总进度(例如：返回0.5表示完成了50%)
        /// </summary>
        public float CalcProgress()
        {
            var allTypesArr = LevelRaceProfileHelper.AllTypesArr;
            var passedCount = 0; //通关了多少关卡
            var allCount = 0; //一共多少关卡
            for (int i = 0; i < allTypesArr.Length; i++)
            {
                // Progress is summed levels over summed maxima, not an average of per-type ratios:
                // maxima 10 and 20 with levels 5 and 10 give 15/30 = 0.5.
                passedCount += GetCurLevel(allTypesArr[i]);
                allCount += CfgDataCollection.GetLevelRaceX2CfgData().GetMaxLevel(allTypesArr[i]);
            }

            var percent = 0.0f;
            if (allCount != 0)
            {
                // The float cast avoids integer division, which would give 0 for any unfinished
                // total; the allCount check keeps an empty config at 0.
                percent = (float) passedCount / allCount;
            }

            return percent;
        }
        
        /// <summary>
        /// 判断是否关卡是否全部通关
        /// </summary>
        public bool IsFullPassed(LevelRaceType raceType)
        {
            var curLevel = GetCurLevel(raceType);
            var allCount = CfgDataCollection.GetLevelRaceX2CfgData().GetMaxLevel(raceType);
            // Stored levels never exceed the max, so this is in effect equality; a type whose max
            // is 0 counts as fully passed.
            if (curLevel >= allCount)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// 是否敬请期待
        /// </summary>
        public bool IsComingSoon(LevelRaceType raceType)
        {
            return !CfgDataCollection.GetLevelRaceX2CfgData().GetLevelRaceX2Data(raceType).isOpen;
        }

        /// <summary>
        /// 计算到下周还有多久
        /// </summary>
        /// <param name="_restTime"></param>
        /// <returns></returns>
        public bool CalcOpenTimeOffset(out int _restTime)
        {
            var inTime = false;
            var limitCfgData = CfgDataCollection.GetLevelRaceDateLimitCfgData();

            //先计算本周的特殊关 的开放时间
            {
                // The window is this week's first day plus config offsets in seconds for opening
                // and closing.
                var openDateTime = (MonoSingleton<TimeManager>.Inst.WeekFirstDay).AddSeconds((double)limitCfgData.OpenOffsetSecondsX2);
                var closeDateTime = (MonoSingleton<TimeManager>.Inst.WeekFirstDay).AddSeconds((double)limitCfgData.CloseOffsetSecondsX2);
                var curTime = TimeManager.UNIX_START.AddSeconds(MonoSingleton<TimeManager>.Inst.ServerTimestamp + limitCfgData.ZoneOffsetSeconds);

                // Both bounds are inclusive: exactly at closing the result is true with 0 seconds
                // left; the (int) cast drops any fractional second.
                if (curTime >= openDateTime && curTime <= closeDateTime)
                {
                    //计算到下周还有多久
                    var offset = closeDateTime - curTime;
                    _restTime = (int)offset.TotalSeconds;
                    inTime = true;
                }
                else
                {
                    //不在特殊关的开放时间
                    inTime = false;
                    if(curTime < openDateTime)
                    {
                        //还没到本周的时间
                        var offset = openDateTime - curTime;
                        _restTime = (int)offset.TotalSeconds;
                    }
                    else
                    {
                        var passSec = 60 * 60 * 24 * 7;
                        var offset = curTime - openDateTime;
                        // After closing, one week (604800 s) minus the time since this week's
                        // opening gives the time to next week's opening; e.g. opened 3 days
                        // (259200 s) ago leaves 345600 s.
                        _restTime = (int)(passSec - offset.TotalSeconds);
                    }
                }
            }

            return inTime;
        }
    }
}
