/*
 * Reads five day/hour/minute offsets from JSON as totals in seconds, then uses the two close
 * offsets to decide which level race mode applies now. Both close offsets are measured from the
 * server's week start, and the server time is shifted by the zone offset. A mode reported by
 * LevelRaceProfileHelper takes precedence over the time-based choice. Load must run first;
 * otherwise every offset is 0.
 */
using GameFramework;
using MiniJSON;
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// 等级赛开启日期限制
    /// </summary>
    [CustomLuaClass]
    public class LevelRaceDateLimitCfgData : TextCfgData
    {
        private int openOffsetSeconds;
        private int closeOffsetSeconds;
        private int openOffsetSecondsX2;
        private int closeOffsetSecondsX2;
        private int zoneOffsetSeconds;

        public int OpenOffsetSeconds
        {
            get { return openOffsetSeconds; }
        }
        public int CloseOffsetSeconds
        {
            get { return closeOffsetSeconds; }
        }
        public int OpenOffsetSecondsX2
        {
            get { return openOffsetSecondsX2; }
        }
        public int CloseOffsetSecondsX2
        {
            get { return closeOffsetSecondsX2; }
        }
        public int ZoneOffsetSeconds
        {
            get { return zoneOffsetSeconds; }
        }

        #region TextCfgData override

        protected override void Load(string cfgDataContent)
        {
            var root = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            // A missing key leaves its offset at 0 seconds.
            openOffsetSeconds = ReadTime("open", root);
            closeOffsetSeconds = ReadTime("close", root);
            zoneOffsetSeconds = ReadTime("zone", root);
            openOffsetSecondsX2 = ReadTime("openX2", root);
            closeOffsetSecondsX2 = ReadTime("closeX2", root);
        }

        private int ReadTime(string key, Dictionary<string, object> rootDic)
        {
            int seconds = 0;
            // The value under the key must be an object with "days", "hours" and "minutes", each
            // parsed with int.Parse and combined into one seconds value by
            // TimeManager.CalcTotalSeconds.
            if (rootDic.ContainsKey(key))
            {
                var obj = (Dictionary<string, object>)rootDic[key];
                seconds = TimeManager.CalcTotalSeconds(int.Parse(obj["days"].ToString()), int.Parse(obj["hours"].ToString()), int.Parse(obj["minutes"].ToString()));
            }
            return seconds;
        }

        public GameMode GetCurrentCareLevelRaceMode()
        {
            // When the profile already reports a mode other than GameMode.NULL, that mode is
            // returned and the clock is not consulted.
            GameMode mode = LevelRaceProfileHelper.GetOpenLevelRaceMode();
            if(mode != GameMode.NULL)
            {
                return mode;
            }
            // The current time is UNIX_START plus ServerTimestamp plus the zone offset, so the
            // config can shift the effective clock.
            var serverTime = TimeManager.UNIX_START.AddSeconds(MonoSingleton<TimeManager>.Inst.ServerTimestamp + this.ZoneOffsetSeconds);
            var firstDayTime = MonoSingleton<TimeManager>.Inst.WeekFirstDay.AddSeconds(this.CloseOffsetSeconds);
            // With close at 1 day and closeX2 at 3 days: 0.5 days into the week gives LEVEL_RACE,
            // 2 days gives LEVEL_RACE_X2, and 4 days gives LEVEL_RACE again. If closeX2 is not
            // later than close, LEVEL_RACE_X2 is never chosen.
            if (serverTime <= firstDayTime)
            {
                mode = GameMode.LEVEL_RACE;
            }
            else
            {
                var firstDayTimeX2 = MonoSingleton<TimeManager>.Inst.WeekFirstDay.AddSeconds(this.CloseOffsetSecondsX2);
                if (serverTime < firstDayTimeX2)
                {
                    mode = GameMode.LEVEL_RACE_X2;
                }
                else
                {
                    mode = GameMode.LEVEL_RACE;
                }
            }

            return mode;
        }

        public override string ConfigFileName
        {
            get { return "levelRaceDateLimit"; }
        }

        #endregion
    }
}
