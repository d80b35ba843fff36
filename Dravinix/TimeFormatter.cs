/*
 * Converts second counts into display strings. FormatTime and FormatTimeForPvpBounds work on four
 * slots (days, hours, minutes, seconds) and fetch each unit's text from LanguageManager. The t1
 * format uses the TIME_UNIT keys glued to the number; t2 uses the TIME_UNIT2 keys after a space. A
 * slot value of -1 means that unit is hidden. The remaining methods produce clock-style strings
 * without LanguageManager, or parse a date string into seconds since TimeManager.UNIX_START.
 */
using System;
using UnityEngine;

public static class TimeFormatter
{
    public enum TimeUnitType
    {
        t1,
        t2,
    }

    private static string[] TIME_UNIT = 
	{ "d", "h", "m", "s"};
	
	private static string[] TIME_UNIT2 = 
	{ "DAY", "H", "MIN", "SEC"};

	/// <summary>
	/// 格式化时间
	/// 得到格式化后的字符串（如：xD xH xM xS）
	/// </summary>
	/// <param name="_totalSeconds">_total seconds.</param>
	public static string FormatTime(double _totalSeconds, TimeUnitType tType = TimeUnitType.t1)
	{
        // The cast truncates toward zero, so 59.9 becomes 59. Negative inputs are clamped to 0.
        int totalSeconds = (int)_totalSeconds;
        if (totalSeconds < 0)
        {
            totalSeconds = 0;
        }
		string result = string.Empty;
        int[] timeUnitSecondValue = { -1, -1, -1, -1};

        // Each unit is filled only once the total reaches it. Hours and minutes are remainders
        // within the next larger unit.
        if (totalSeconds >= 86400)
            timeUnitSecondValue[0] = totalSeconds / 86400;
        if (totalSeconds >= 3600)
            timeUnitSecondValue[1] = totalSeconds / 3600 % 24;
        if (totalSeconds >= 60)
            timeUnitSecondValue[2] = totalSeconds / 60 % 60;

        timeUnitSecondValue[3] = totalSeconds % 60;

        // Once any days are present, only days and hours can be shown.
        if (timeUnitSecondValue[0] > 0)
        {
            timeUnitSecondValue[2] = -1;
            timeUnitSecondValue[3] = -1;
        }

        // Zero units are hidden from the right, stopping at the first non-zero one, so zeros in
        // the middle still show as 0. For example, 3600 gives "1h", 3601 gives "1h0m1s", 90061
        // gives "1d1h", and 86400 gives "1d" (these use the t1 key texts).
        for (int i = 3; i >= 0; i--)
        {
            if (timeUnitSecondValue[i] <= 0)
            {
                timeUnitSecondValue[i] = -1;
            }
            else
            {
                break;
            }
        }

		for (int i = 0; i <= 3; i++) {
            if (timeUnitSecondValue[i] >= 0)
            {
                if (tType == TimeUnitType.t1)
                {
                    result += timeUnitSecondValue[i] + MonoBehaviourSingleton<LanguageManager>.inst.GetValue(TIME_UNIT[i]);
                }
                else
                {
                    result += timeUnitSecondValue[i] + " " + MonoBehaviourSingleton<LanguageManager>.inst.GetValue(TIME_UNIT2[i]);
                }
		    }
        }
		// An empty result happens only for a total of 0, where every slot was hidden. This
		// fallback puts a space before the unit even in the t1 format.
		if (string.IsNullOrEmpty(result))
        {
            if (tType == TimeUnitType.t1)
            {
			    result = "0 " + MonoBehaviourSingleton<LanguageManager>.inst.GetValue(TIME_UNIT[3]);
            }
            else
            {
                result = "0 " + MonoBehaviourSingleton<LanguageManager>.inst.GetValue(TIME_UNIT2[3]);
            }
        }
		return result;
	}

    /// <summary>
    /// 格式化时间
    /// 得到格式化后的字符串（如：xD xH xM xS）
    /// 给历史冠军录像时间特殊处理的,小时,分钟数只显示其中一个
    /// </summary>
    /// <param name="_totalSeconds">_total seconds.</param>
    public static string FormatTimeForPvpBounds(double _totalSeconds, TimeUnitType tType = TimeUnitType.t1)
    {
        int totalSeconds = (int) _totalSeconds;
        if (totalSeconds < 0)
        {
            totalSeconds = 0;
        }
        string result = string.Empty;
        int[] timeUnitSecondValue = { -1, -1, -1, -1 };

        if (totalSeconds >= 86400)
            timeUnitSecondValue[0] = totalSeconds / 86400;
        if (totalSeconds >= 3600)
            timeUnitSecondValue[1] = totalSeconds / 3600 % 24;
        if (totalSeconds >= 60)
            timeUnitSecondValue[2] = totalSeconds / 60 % 60;

        timeUnitSecondValue[3] = totalSeconds % 60;

        if (timeUnitSecondValue[0] > 0)
        {
            timeUnitSecondValue[2] = -1;
            timeUnitSecondValue[3] = -1;
        }

        for (int i = 3; i >= 0; i--)
        {
            if (timeUnitSecondValue[i] <= 0)
            {
                timeUnitSecondValue[i] = -1;
            }
            else
            {
                break;
            }
        }

        // This is the only difference from FormatTime: once hours show, seconds are dropped too.
        // For example, 3661 gives "1h1m" and 3601 gives "1h0m".
        if (timeUnitSecondValue[1] > 0)
        {
            timeUnitSecondValue[3] = -1;
        }

        for (int i = 0; i <= 3; i++)
        {
            if (timeUnitSecondValue[i] >= 0)
            {
                if (tType == TimeUnitType.t1)
                {
                    result += timeUnitSecondValue[i] + MonoBehaviourSingleton<LanguageManager>.inst.GetValue(TIME_UNIT[i]);
                }
                else
                {
                    result += timeUnitSecondValue[i] + " " + MonoBehaviourSingleton<LanguageManager>.inst.GetValue(TIME_UNIT2[i]);
                }
            }
        }
        if (string.IsNullOrEmpty(result))
        {
            if (tType == TimeUnitType.t1)
            {
                result = "0 " + MonoBehaviourSingleton<LanguageManager>.inst.GetValue(TIME_UNIT[3]);
            }
            else
            {
                result = "0 " + MonoBehaviourSingleton<LanguageManager>.inst.GetValue(TIME_UNIT2[3]);
            }
        }
        return result;
    }

	public static string ConvertToTime(float _time)
	{
		// Rounding up means any fraction counts as a full second: 59.2 becomes "00:01:00" and
		// 3725.5 becomes "01:02:06". Minutes are always below 60 whether or not the modulo runs.
		int _totalSeconds = Mathf.CeilToInt(_time);
		int seconds = _totalSeconds % 60;
		
		int minutes = (_totalSeconds / 60);
		
		int hours = minutes / 60;
		
		if (hours >= 1)
			minutes %= 60;

		return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
	}

	/// <summary>
	/// 格式化时间
	/// 得到格式化后的字符串（如：XX:YY) - 忽略单位
	/// </summary>
	/// <param name="_time">_total seconds</param>
	public static string ConvertToTimeIgnoreHours(float _time)
	{
		// Hours are computed only to wrap the minutes and are not printed, so 3726 seconds gives
		// "02:06".
		int _totalSeconds = Mathf.CeilToInt(_time);
		int seconds = _totalSeconds % 60;
		
		int minutes = (_totalSeconds / 60);
		
		int hours = minutes / 60;
		
		if (hours >= 1)
			minutes %= 60;

		return string.Format("{0:D2}:{1:D2}", minutes, seconds);
	}

	/// <summary>
	/// 返回 分钟:秒数 的格式化显示
	/// </summary>
	/// <returns>The to minute format.</returns>
	/// <param name="timer">Timer.</param>
	public static string SecondToMinSecFormate(float timer)
	{
		// Unlike ConvertToTime this rounds down, so 59.9 gives "00:59". Minutes are not wrapped at
		// 60: 3726 gives "62:06".
		int _bufferMin = Mathf.FloorToInt(timer / 60);
		int _bufferSec = Mathf.FloorToInt(timer- _bufferMin * 60);
		
		return string.Format("{0:00}:{1:00}", _bufferMin, _bufferSec);
	}

	/// <summary>
	/// 秒转换为min
	/// </summary>
	/// <returns>The to minute.</returns>
	/// <param name="seconds">time.</param>
	public static int SecToMin(float seconds)
	{
		// Rounds down, so 119.9 seconds gives 1.
		int doubleCost2Min = Mathf.FloorToInt(seconds / 60);
		return doubleCost2Min;
	}

    /// <summary>
    /// 输入 比如"2013-12-5 11:49:37",时间格式的字符串，得到转换成秒后的数字
    /// </summary>
    /// <param name="dateTimeStr"></param>
    /// <returns>秒数</returns>
    public static double DateTimeStrToSeconds(string dateTimeStr)
    {
        // Convert.ToDateTime parses with the current culture and throws FormatException for an
        // unparsable string. Subtracting two DateTime values ignores their Kind.
        DateTime dt = Convert.ToDateTime(dateTimeStr);
        TimeSpan elapsedSpan = dt - TimeManager.UNIX_START;
        return elapsedSpan.TotalSeconds;
    }
}
