/*
 * Loads monthly festival windows from the "festivalMonthly" config into a list. It then answers,
 * against the server clock from TimeManager, whether any window is open and how many seconds the
 * first open one has left. LoadConfig has to run before the queries. Until it does, or after a
 * parse that throws early, they see an empty or partial list and return false or 0.
 */
using MyDebug;
using System;
using System.Collections.Generic;

public class FestivalMonthlyDataMgr : DataMgrSingleton<FestivalMonthlyDataMgr>
{
    public class FestivalMonthlyCfgItem
    {
        public int id;
        public string tag;
        public double startTime;
        public double endTime;

        public override string ToString()
        {
            return string.Format("[FestivalPushPlaneCfgItem: id={0}, tag={1}, startTime={2}, endTime={3}",
                id, tag, startTime, endTime);
        }

        /// <summary>
        /// Both bounds are exclusive: with startTime 100 and endTime 200, times 100 and 200 count
        /// as inactive and 150 as active.
        /// </summary>
        public bool IsActive(double timeNow)
        {
            return timeNow > startTime && timeNow < endTime;
        }

        /// <summary>
        /// Reads the server clock itself instead of taking a time, and clamps a past end to zero:
        /// endTime 500 at time 520 gives 0.
        /// </summary>
        public double GetTimeLeft()
        {
            double ret = endTime - MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom;
            return ret > 0 ? ret : 0;
        }
    }

    private List<FestivalMonthlyCfgItem> dataList = new List<FestivalMonthlyCfgItem>();

    protected override void LoadConfig()
    {
        // Clearing first keeps a reload from duplicating entries.
        dataList.Clear();
        try
        {
            string ConfigText = ConfigDataHelper.ReadFileContent("festivalMonthly");
            Dictionary<string, object> dictRo = MiniJSON.Json.Deserialize(ConfigText) as Dictionary<string, object>;

            // Each key is parsed as the numeric id, and each value is an object holding start, end
            // and tag strings. A non-numeric key or a non-object value throws into the catch
            // below, which logs it and keeps the entries added so far.
            foreach (var kv in dictRo)
            {
                Dictionary<string, object> item = kv.Value as Dictionary<string, object>;

                string startTimeStr = DataUtil.TryGetString(item, "start", string.Empty);
                string endTimeStr = DataUtil.TryGetString(item, "end", string.Empty);
                FestivalMonthlyCfgItem cfgItem = new FestivalMonthlyCfgItem();
                cfgItem.id = int.Parse(kv.Key);
                cfgItem.tag = DataUtil.TryGetString(item, "tag", string.Empty);
                cfgItem.startTime = TimeFormatter.DateTimeStrToSeconds(startTimeStr);
                cfgItem.endTime = TimeFormatter.DateTimeStrToSeconds(endTimeStr);
                dataList.Add(cfgItem);
            }

        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public bool MonthlyVisible()
    {
        double timeNow = MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom;
        foreach (var item in dataList)
        {
            if (item.IsActive(timeNow))
            {
                return true;
            }
        }
        return false;
    }

    public int GetLeftTime()
    {
        double timeNow = MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom;
        foreach (var item in dataList)
        {
            if (item.IsActive(timeNow))
            {
                // Only the first active entry in list order is used, and its remaining seconds are
                // truncated to a whole number.
                return (int)item.GetTimeLeft();
            }
        }
        return 0;
    }
}
