/*
 * Turns second counts into display strings: a localized form showing at most the two largest
 * units, zero-padded clock forms such as 01:02:05, and a date string parsed into seconds since
 * TimeManager.UNIX_START. Unit names come from LanguageManager keys; LocalizeUnit fetches them
 * once into static arrays, FormatTime calls it first, and Reset forces a fresh fetch. FormatTime
 * reuses one shared StringBuilder, while CombineTime builds each number-plus-unit piece in its own
 * builder.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Dravinix
{
    public static class TimeFormatter
    {
        private static bool _unitLocalized = false;
        /// <summary>
        /// Selects the unit table in CombineTime: t1 and t2 put the language space between number
        /// and unit, while t3 uses the short keys with no space and no value-1 form.
        /// </summary>
        public enum TimeUnitType
        {
            t1,// 秒
            t2,// second
            t3,// 秒（没有空格）
        }

        #region unit 数据
        /// <summary>
        /// The first four keys name the day, hour, minute and second units; the last four, at index
        /// + offset, are used when the value is exactly 1.
        /// </summary>
        private static readonly string[] TIME_UNIT = new string[] { "d", "h", "m", "s", "1d", "1h", "1m", "1s" };
        private static readonly string[] TIME_UNIT2 = new string[] { "DAY", "H", "MIN", "SEC", "1DAY", "1H", "1MIN", "1SEC" };

        private static readonly string[] TIME_UNIT3 = new string[] { "d_short", "h_short", "m_short", "s_short" };

        static string[] TimeUnit_Text = new string[8];
        static string[] TimeUnit2_Text = new string[8];
        static string[] TimeUnit3_Text = new string[4];

        /// <summary>
        /// offset is 4: the distance from a unit's general key to its value-1 key, and also the
        /// length of the short table.
        /// </summary>
        static int offset = TIME_UNIT.Length / 2;

        static readonly StringBuilder StringBuilder = new StringBuilder();
        #endregion

        #region 优化缓存
        private static Dictionary<int, string> _time60str;

        static TimeFormatter()
        {
            _time60str = new Dictionary<int, string>();
            for (int i = 0; i <= 60; i++)
            {
                // Caches "00" through "60" so GameModeTimeFormate can skip formatting for common
                // values.
                _time60str[i] = string.Format("{0:00}", i);
            }
        }
        #endregion

        public static void Reset()
        {
            _unitLocalized = false;
        }

        /// <summary>
        /// 本地化单位的描述
        /// </summary>
        public static void LocalizeUnit()
        {
            // Keys are looked up only once, until Reset clears this flag.
            if (_unitLocalized)
                return;

            for (int i = 0; i < TIME_UNIT.Length; i++)
            {
                TimeUnit_Text[i] = LanguageManager.GetValue(TIME_UNIT[i]);
            }
            for (int i = 0; i < TIME_UNIT2.Length; i++)
            {
                TimeUnit2_Text[i] = LanguageManager.GetValue(TIME_UNIT2[i]);
            }
            for (int i = 0; i < TIME_UNIT3.Length; i++)
            {
                TimeUnit3_Text[i] = LanguageManager.GetValue(TIME_UNIT3[i]);
            }
            _unitLocalized = true;
        }

        /// <summary>
        /// translate seconds to format: d h m s.
        /// </summary>
        /// <param name="_totalSeconds"></param>
        /// <returns></returns>
        public static string FormatTime(double _totalSeconds, TimeUnitType tType = TimeUnitType.t1)
        {
            LocalizeUnit();
            // The cast truncates, so 59.9 becomes 59, and negative totals are clamped to 0.
            var totalSeconds = (int)_totalSeconds;
            if (totalSeconds < 0)
            {
                totalSeconds = 0;
            }
            StringBuilder.Length = 0;
            // -1 marks a unit as hidden, and a unit is computed only when the total reaches it, so
            // 125 seconds gives {-1, -1, 2, 5}.
            int[] timeParts = new int[4] { -1, -1, -1, -1 };
            //get days
            if (totalSeconds >= 24 * 3600)
            {
                timeParts[0] = totalSeconds / (24 * 3600);
            }

            //get hours
            if (totalSeconds >= 3600)
            {
                timeParts[1] = (totalSeconds / 3600) % 24;
            }

            //get minutes
            if (totalSeconds >= 60)
            {
                timeParts[2] = (totalSeconds / 60) % 60;
            }

            //get seconds
            timeParts[3] = totalSeconds % 60;

            // With days shown, minutes and seconds are dropped; with hours, seconds are dropped,
            // so 90061 seconds turns {1, 1, 1, 1} into {1, 1, -1, -1}.
            if (timeParts[0] > 0)
            {
                timeParts[2] = -1;
                timeParts[3] = -1;
            }
            if (timeParts[1] > 0)
            {
                timeParts[3] = -1;
            }
            // 最多只显示最大的两个单位
            for (int i = 3; i >= 0; i--)
            {
                // Zeros are hidden from the end back to the first nonzero unit: 7200 arrives as
                // {-1, 2, 0, -1} and keeps only hours, and 0 seconds hides every unit.
                if (timeParts[i] <= 0)
                {
                    timeParts[i] = -1;
                }
                else
                {
                    break;
                }
            }

            for (int i = 0; i < timeParts.Length; i++)
            {
                if (timeParts[i] >= 0)
                {
                    StringBuilder.Append(CombineTime(timeParts[i], i, tType));
                    // A separator follows each shown unit except seconds, so one can trail the
                    // last piece; the TrimEnd below removes it when it is a space.
                    if (i < timeParts.Length - 1)
                        StringBuilder.Append(LanguageManager.GetLanguageSpace());
                }
            }

            // When every unit was hidden, as for 0 seconds, the result is the zero-seconds piece.
            if (StringBuilder.Length == 0)
                StringBuilder.Append(CombineTime(0, 3, tType));

            return StringBuilder.ToString().TrimEnd(' ');
        }

        public static string FormatTimeForPvpBounds(this double _totalSeconds, TimeUnitType tType = TimeUnitType.t1)
        {
            return FormatTime(_totalSeconds, tType);
        }

        /// <summary>
        /// add unit for time
        /// </summary>
        /// <param name="time"></param>
        /// <param name="index"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string CombineTime(int time, int index, TimeUnitType type)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            var unit = string.Empty;
            // A value of 1 shifts to the value-1 key, so CombineTime(1, 1, t1) reads
            // TimeUnit_Text[5], loaded from key "1h"; t3 folds the index back with % offset.
            index = time == 1 ? index + offset : index;
            if (type == TimeUnitType.t1)
            {
                unit = TimeUnit_Text[index];
            }
            else if (type == TimeUnitType.t2)
            {
                unit = TimeUnit2_Text[index];
            }
            else
            {
                unit = TimeUnit3_Text[index % offset];
            }

            sb.Append(time);
            if (type == TimeUnitType.t2 || type == TimeUnitType.t1) sb.Append(LanguageManager.GetLanguageSpace());
            sb.Append(unit);

            return sb.ToString();
        }

        public static string ConvertToTime(float time)
        {
            int hour;
            int minute;
            int second;
            ParseHMS(time, out hour, out minute, out second);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
        }

        public static string ConvertToTimeIgnoreHours(float time)
        {
            int hour;
            int minute;
            int second;
            ParseHMS(time, out hour, out minute, out second);
            // Only the minutes within the hour and the seconds appear, so 3725 gives "02:05".
            return string.Format("{0:D2}:{1:D2}", minute, second);
        }

        public static string ConvertToTimeIgnoreHours(this int time)
        {
            return ConvertToTimeIgnoreHours((float)time);
        }

        /// <summary>
        /// 分解时间到小时、分、秒
        /// </summary>
        /// <param name="time"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        public static void ParseHMS(long time, out int hour, out int minute, out int second)
        {
            // For 3725 this gives second 5 and minute 62, then hour 1 and minute 2; hours are not
            // wrapped at 24.
            second = (int)(time % 60);
            minute = (int)(time / 60);
            hour = minute / 60;

            if (hour >= 1)
            {
                minute = minute % 60;
            }
        }

        public static void ParseHMS(double time, out int hour, out int minute, out int second)
        {
            // The cast truncates toward zero, dropping fractions of a second.
            ParseHMS((long)time, out hour, out minute, out second);
        }

        public static string SecondToMinSecFormate(this float timer)
        {
            return GameModeTimeFormate(timer);
        }

        public static string GameModeTimeFormate(float timer)
        {
            // Both parts are floored: 125.7 gives min 2 and sec 5, read from the cache as "02:05",
            // while -30 gives min -1 and sec 30 and falls through to "-01:30".
            int min = Mathf.FloorToInt(timer / 60);
            int sec = Mathf.FloorToInt(timer - (min * 60));
            if (min >= 0 && sec >= 0 && min <= 60 && sec <= 60)
                return string.Format("{0}:{1}", _time60str[min], _time60str[sec]);
            return string.Format("{0:00}:{1:00}", min, sec);
        }

        public static int SecToMin(float seconds)
        {
            int min = Mathf.FloorToInt(seconds / 60);
            return min;
        }

        public static double DateTimeStrToSeconds(string dateTimeStr)
        {
            try
            {
                // Convert.ToDateTime parses with the current culture; any failure is logged with
                // its stack trace, and the method returns 0.
                System.DateTime d = System.Convert.ToDateTime(dateTimeStr);
                System.TimeSpan t = d - TimeManager.UNIX_START;
                return t.TotalSeconds;
            }
            catch (System.Exception e)
            {
                Debugger.LogError("日期转换为时间戳错误: " + dateTimeStr);
                Debugger.LogError(e.StackTrace);
            }
            return 0;
        }
    }
}
