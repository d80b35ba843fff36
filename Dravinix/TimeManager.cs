using System;
using UnityEngine;
using Debug = MyDebug.Debug;

/// <summary>
/// The server's clock: set by ResetServerTime from each server answer and run on from there with
/// the real time since. Timestamps are Unix seconds; "client trusty" times are server time shown
/// in the device's time zone, "server time zoom" times in the server's zone (UTC+8).
/// </summary>
public class TimeManager : MonoSingleton<TimeManager>
{
    public static readonly DateTime UNIX_START = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Offset of the server's zone (China, UTC+8) in seconds; PRCZoomOffsetSeconds is the same.
    /// </summary>
    public const int PRCZoneOffsetSeconds = 8 * 3600;
    public const int PRCZoomOffsetSeconds = PRCZoneOffsetSeconds;

    // Server startup time
    private double serverStartTime;
    private double serverStartTime_MS;

    // Local flag time
    private double localFlagTime;

    public double ServerTime
    {
        get
        {
            double interval = Time.realtimeSinceStartup - localFlagTime;
            return Math.Round(serverStartTime + interval);
        }
    }

    public double ServerTimestamp
    {
        get { return ServerTime; }
    }

    public double ServerTime_MS
    {
        get
        {
            double interval = Time.realtimeSinceStartup - localFlagTime;
            return Math.Round(serverStartTime_MS + interval * 1000);
        }
    }

    public DateTime Now
    {
        get
        {
            return UNIX_START.AddSeconds(ServerTime);
        }
    }

    /// <summary>
    /// Offset of the device's time zone in seconds.
    /// </summary>
    public double Timezone
    {
        get { return TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalSeconds; }
    }

    public DateTime ClientTrustyNowTime
    {
        get { return TimestampToClientTrustyTime(ServerTimestamp); }
    }

    public double ServerTimeAtServerTimeZoom
    {
        get { return ServerTime + PRCZoneOffsetSeconds; }
    }

    public DateTime ServerDateTimeAtServerTimeZoom
    {
        get { return UNIX_START.AddSeconds(ServerTimeAtServerTimeZoom); }
    }

    public double SecondsToTomorrow
    {
        get { return CalcSecondsToNextDay(ClientTrustyNowTime); }
    }

    private DateTime weekFirstDay;
    public DateTime WeekFirstDay
    {
        get
        {
            return weekFirstDay;
        }
    }

    private void Awake()
    {
        if (Exist() && Inst != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        serverStartTime = (DateTime.UtcNow - UNIX_START).TotalSeconds;
        serverStartTime_MS = serverStartTime * 1000;
        localFlagTime = Time.realtimeSinceStartup;
    }

    public void ResetServerTime(double _timeAtServer)
    {
        serverStartTime_MS = _timeAtServer;
        serverStartTime = _timeAtServer / 1000.0;
        localFlagTime = Time.realtimeSinceStartup;

        Messenger.Broadcast("ResetServerTime");

        weekFirstDay = GetWeekFirstDay(ServerDateTimeAtServerTimeZoom);
        Debug.LogWarning("weekFirstDay:" + weekFirstDay.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public DateTime TimestampToClientTrustyTime(double timestamp)
    {
        return UNIX_START.AddSeconds(timestamp + Timezone);
    }

    /// <summary>
    /// Week of the year, weeks starting on Monday.
    /// </summary>
    public int WeekOfYear(DateTime time)
    {
        return System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(time, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);
    }

    public static DateTime TimestampToLocalTime(double timestamp)
    {
        return UNIX_START.AddSeconds(timestamp).ToLocalTime();
    }

    public static float GetUnixTimeStamp(DateTime _time)
    {
        return (float)(_time - UNIX_START).TotalSeconds;
    }

    /// <summary>
    /// 返回传进来日期的当周第一天（手动设置为周一）
    /// </summary>
    /// <param name="datetime"></param>
    /// <returns></returns>
    public static DateTime GetWeekFirstDay(DateTime datetime)
    {
        int weekday = Convert.ToInt32(datetime.DayOfWeek);//得到星期几  
        weekday = weekday == 0 ? 6 : weekday - 1;
        return datetime.Date.AddDays(-weekday);
    }

    /// <summary>
    /// The Sunday that ends the week of datetime (00:00).
    /// </summary>
    public static DateTime GetSundayDate(DateTime datetime)
    {
        return GetWeekFirstDay(datetime).AddDays(6);
    }

    public static DateTime Get00am(DateTime datetime)
    {
        return datetime.Date;
    }

    public static double CalcSecondsToNextDay(DateTime datetime)
    {
        return (datetime.Date.AddDays(1) - datetime).TotalSeconds;
    }

    public static int CalcTotalSeconds(int _days, int _hours, int _minutes)
    {
        return _days * 24 * 60 * 60 + _hours * 60 * 60 + _minutes * 60;
    }

    public static bool IsSameDay(DateTime t1, DateTime t2)
    {
        if (t1.DayOfYear == t2.DayOfYear && t1.Year == t2.Year)
        {
            return true;
        }
        return false;
    }
}
