using System;
using UnityEngine;
using Debug = MyDebug.Debug;

public class ServersTime : MonoBehaviour
{
    public static readonly DateTime UNIX_START = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static ServersTime _inst = null;

    public static ServersTime Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = FindObjectOfType(typeof(ServersTime)) as ServersTime;
                if (_inst == null)
                {
                    GameObject go = new GameObject("ServersTime");
                    _inst = go.AddComponent<ServersTime>();
                }
            }
            return _inst;
        }
    }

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

    public double ServerTime_MS
    {
        get
        {
            double interval = Time.realtimeSinceStartup - localFlagTime;
            return Math.Round(serverStartTime_MS + interval * 1000);
        }
    }

    public double ServerStartTime_MS
    {
        get
        {
            return serverStartTime_MS;
        }
    }

    public DateTime Now
    {
        get
        {
            return UNIX_START.AddSeconds(ServerTime);
        }
    }

    public DateTime ZoomNow
    {
        get
        {
            return UNIX_START.AddSeconds(ServerTime +
                DataMgrSingleton<LevelRaceDataMgr>.Inst.ZoomOffsetSeconds);
        }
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
        if (_inst != null && _inst != this)
        {
            Destroy(gameObject);
            return;
        }

        _inst = this;

        DontDestroyOnLoad(gameObject);

        serverStartTime = (DateTime.Now - UNIX_START).TotalSeconds;
        localFlagTime = Time.realtimeSinceStartup;
    }
    public void ResetServerTime(double _timeAtServer)
    {
        serverStartTime_MS = _timeAtServer;
        serverStartTime = _timeAtServer / 1000.0f;
        localFlagTime = Time.realtimeSinceStartup;

        Messenger.Broadcast("ResetServerTime");

        weekFirstDay = GetWeekFirstDay(ZoomNow);
        Debug.LogWarning("weekFirstDay:" + weekFirstDay.ToString("yyyy-MM-dd HH:mm:ss"));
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
        int days = -1 * weekday;
        string FirstDay = datetime.AddDays(days).ToString("yyyy-MM-dd");//本周周一  
        return Convert.ToDateTime(FirstDay);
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
