/*
 * Loads push-pack bonus windows from the "festivalPushPackAdd" config and reports, using
 * TimeManager's server time, whether any window is open now. Each entry also carries an
 * extraIapBounds integer, which defaults to 0 when absent. LoadConfig has to run before
 * IsPushPackAdd; with an empty list that query returns false.
 */
using MyDebug;
using System;
using System.Collections.Generic;

public class FestivalPushPackDataMgr : DataMgrSingleton<FestivalPushPackDataMgr>
{
    public class FestivalPushPackCfgItem
    {
        public int id;
        public string tag;
        public double startTime;
        public double endTime;
        public int extraIapBounds;

        public override string ToString()
        {
            return string.Format("[FestivalPushPlaneCfgItem: id={0}, tag={1}, startTime={2}, endTime={3}, extraIapBounds={4}]",
                id, tag, startTime, endTime, extraIapBounds);
        }

        /// <summary>
        /// Both bounds are exclusive: with startTime 100 and endTime 200, only times strictly
        /// between them count as active.
        /// </summary>
        public bool IsActive(double timeNow)
        {
            return timeNow > startTime && timeNow < endTime;
        }

        /// <summary>
        /// Reads the server clock itself and clamps a past end to zero rather than returning a
        /// negative value.
        /// </summary>
        public double GetTimeLeft()
        {
            double ret = endTime - MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom;
            return ret > 0 ? ret : 0;
        }
    }

    private List<FestivalPushPackCfgItem> dataList = new List<FestivalPushPackCfgItem>();

    protected override void LoadConfig()
    {
        // Clearing first keeps a reload from duplicating entries.
        dataList.Clear();
        try
        {
            string ConfigText = ConfigDataHelper.ReadFileContent("festivalPushPackAdd");
            Dictionary<string, object> dictRo = MiniJSON.Json.Deserialize(ConfigText) as Dictionary<string, object>;

            // A non-numeric key or a non-object value throws into the catch below, which logs it
            // and keeps the entries added so far.
            foreach (var kv in dictRo)
            {
                Dictionary<string, object> item = kv.Value as Dictionary<string, object>;

                string startTimeStr = DataUtil.TryGetString(item, "start", string.Empty);
                string endTimeStr = DataUtil.TryGetString(item, "end", string.Empty);
                FestivalPushPackCfgItem cfgItem = new FestivalPushPackCfgItem();
                cfgItem.id = int.Parse(kv.Key);
                cfgItem.tag = DataUtil.TryGetString(item, "tag", string.Empty);
                cfgItem.startTime = TimeFormatter.DateTimeStrToSeconds(startTimeStr);
                cfgItem.endTime = TimeFormatter.DateTimeStrToSeconds(endTimeStr);
                cfgItem.extraIapBounds = DataUtil.TryGetInt(item, "extraIapBounds", 0);
                dataList.Add(cfgItem);
            }

        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public bool IsPushPackAdd()
    {
        double timeNow = MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom;
        foreach (var item in dataList)
        {
            // Any single active entry is enough. Ids, tags and bonus values are not compared, so
            // overlapping windows still yield just true.
            if (item.IsActive(timeNow))
            {
                return true;
            }
        }
        return false;
    }
}
