/*
 * Keeps the current season's start and end, both as text and as Unix seconds, and turns them into
 * display strings. LoadRecord must run first, because the title and time properties read what it
 * stored.
 */
using MyDebug;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 赛季
/// </summary> 
public class SeasonRecordMgr : Singleton<SeasonRecordMgr>
{
    public string startAt;
    public string endAt;
    public double startAtUnixTime;
    public double endAtUnixTime;

    public void LoadRecord(object obj)
    {
        // obj must be a Dictionary<string, object> holding "startAt" and "endAt", or the as-cast
        // yields null and the indexer throws. Each text is parsed, shifted back by
        // PRCZoomOffsetSeconds, and measured in seconds from UNIX_START.
        Dictionary<string, object> seasonTimes = obj as Dictionary<string, object>;
        this.startAt = seasonTimes["startAt"].ToString();
        this.endAt = seasonTimes["endAt"].ToString();
        this.startAtUnixTime = (DateTime.Parse(startAt).AddSeconds(-TimeManager.PRCZoomOffsetSeconds) - TimeManager.UNIX_START).TotalSeconds;
        this.endAtUnixTime = (DateTime.Parse(endAt).AddSeconds(-TimeManager.PRCZoomOffsetSeconds) - TimeManager.UNIX_START).TotalSeconds;
    }

    public string SeasonTitle
    {
        get
        {
            return UIDataUtils.GetSeasonTime(startAt);
        }
    }

    public string SeasonLeftTime
    {
        get
        {
            double leftTime = endAtUnixTime - MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
            return TimeFormatter.FormatTime(leftTime, TimeFormatter.TimeUnitType.t1);
        }
    }

    public string LastSeasonTitle
    {
        get
        {
            return UIDataUtils.GetSeasonTime(GetLastStartAt());
        }
    }

    private string GetLastStartAt()
    {
        // Reverses LoadRecord for a start 1209600 seconds earlier. The seconds are subtracted from
        // the stored Unix value, and PRCZoomOffsetSeconds is added back, so the text is in the
        // same frame as startAt.
        DateTime result = TimeManager.UNIX_START.AddSeconds(startAtUnixTime - 1209600f).AddSeconds(TimeManager.PRCZoomOffsetSeconds);
        UnityEngine.Debug.Log(result.ToString("F"));

        return result.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
