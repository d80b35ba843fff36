/*
 * Loads festival plane promotions from the "festivalPlaneScale" config. Each entry pairs a plane
 * code with an event window and a sale window during which the plane's activity cost applies.
 * Every query reads the server time from TimeManager, scans the list in load order and acts on the
 * first suitable active entry. GetPlaneCost starts from the default purchase cost given by
 * PlaneEtcInfoMgr and swaps in the activity cost during the sale window. GetActivePlaneInFestival
 * skips planes that PlaneRecordMgr already contains. LoadConfig has to run first; with an empty
 * list the queries return false, an empty string or null.
 */
using MyDebug;
using System;
using System.Collections.Generic;

public class FestivalPlaneDataMgr : DataMgrSingleton<FestivalPlaneDataMgr>
{
    public class FestivalPushPlaneCfgItem
    {
        public int id;
        public string tag;
        public double startTime;
        public double endTime;
        public string planeCode;
        public double saleStartTime;
        public double saleEndTime;

        /// <summary>
        /// The event window bounds are exclusive, unlike the inclusive sale window checks made by
        /// the queries below.
        /// </summary>
        public bool IsActive(double timeNow)
        {
            return timeNow > startTime && timeNow < endTime;
        }

        public double GetTimeLeft()
        {
            double ret = endTime - MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom;
            return ret > 0 ? ret : 0;
        }

        public override string ToString()
        {
            return string.Format("[FestivalPushPlaneCfgItem: id={0}, tag={1}, startTime={2}, endTime={3}, planeCode={4}, saleStartTime={5}, saleEndTime={6}]",
                id, tag, startTime, endTime, planeCode, saleStartTime, saleEndTime);
        }
    }

    private List<FestivalPushPlaneCfgItem> dataList = new List<FestivalPushPlaneCfgItem>();

    protected override void LoadConfig()
    {
        // Clearing first keeps a reload from duplicating entries.
        dataList.Clear();
        try
        {
            string ConfigText = ConfigDataHelper.ReadFileContent("festivalPlaneScale");
            Dictionary<string, object> dictRo = MiniJSON.Json.Deserialize(ConfigText) as Dictionary<string, object>;

            // Each value supplies four time strings plus tag and plane. A non-numeric key or
            // malformed value throws into the catch, which logs it and keeps the entries parsed so
            // far.
            foreach (var kv in dictRo)
            {
                Dictionary<string, object> item = kv.Value as Dictionary<string, object>;

                string startTimeStr = DataUtil.TryGetString(item, "start", string.Empty);
                string endTimeStr = DataUtil.TryGetString(item, "end", string.Empty);
                string saleStartStr = DataUtil.TryGetString(item, "saleStart", string.Empty);
                string saleEndStr = DataUtil.TryGetString(item, "saleEnd", string.Empty);
                FestivalPushPlaneCfgItem cfgItem = new FestivalPushPlaneCfgItem();
                cfgItem.id = int.Parse(kv.Key);
                cfgItem.tag = DataUtil.TryGetString(item, "tag", string.Empty);
                cfgItem.startTime = TimeFormatter.DateTimeStrToSeconds(startTimeStr);
                cfgItem.endTime = TimeFormatter.DateTimeStrToSeconds(endTimeStr);
                cfgItem.saleStartTime = TimeFormatter.DateTimeStrToSeconds(saleStartStr);
                cfgItem.saleEndTime = TimeFormatter.DateTimeStrToSeconds(saleEndStr);
                cfgItem.planeCode = DataUtil.TryGetString(item, "plane", string.Empty);
                dataList.Add(cfgItem);
            }

        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// 检查指定飞机是否当前在活动价格区间
    /// </summary>
    /// <param name="planeCode"></param>
    /// <returns></returns>
    public bool IsPlaneActiveInFestivalPrice(string planeCode)
    {
        bool inFestivalPrice = false;
        double timeNow = MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom;
        foreach (var item in dataList)
        {
            bool isActive = item.IsActive(timeNow);
            if (!isActive)
                continue;   //不在活动时间内的跳过

            // The first active entry for this plane decides the result. Because of the break, a
            // later active entry for the same plane is never checked, even if its sale window is
            // open.
            if (item.planeCode == planeCode)
            {
                //只有两者都处于活动时间内 才可以认为是活动时间
                //如已经超出了飞机的的促销价格时间 那么该飞机的该笔价格应该视为真实价格
                if (timeNow >= item.saleStartTime && timeNow <= item.saleEndTime)
                {
                    inFestivalPrice = true;
                }
                break;
            }
        }

        return inFestivalPrice;
    }
    /// <summary>
    /// 获取当前处于活动时间且尚未拥有的飞机代号
    /// </summary>
    /// <returns></returns>
    public string GetActivePlaneInFestival()
    {
        double timeNow = MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom;
        foreach (var item in dataList)
        {
            bool isActive = item.IsActive(timeNow);
            // Owned planes are skipped so that the next active entry can be offered. With no
            // match, the loop ends and an empty string is returned.
            if (isActive && !Singleton<PlaneRecordMgr>.inst.ContainsPlane(item.planeCode))
            {
                return item.planeCode;
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// 飞机是否处于活动时间
    /// </summary>
    /// <param name="planeCode"></param>
    /// <returns></returns>
    public bool IsPlaneInFestivalPeriod(string planeCode)
    {
        bool ret = false;
        double timeNow = MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom;
        foreach (var item in dataList)
        {
            bool isActive = item.IsActive(timeNow);
            if (item.planeCode == planeCode && isActive)
            {
                ret = true;
                break;
            }
        }
        return ret;
    }

    public Cost GetPlaneCost(out int leftTime, out bool inSpecialPrice)
    {
        double timeNow = MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom;
        leftTime = 0;
        inSpecialPrice = false;
        // Only the first active entry is priced, whatever its plane. If no entry is active, the
        // method returns null and leaves leftTime at 0 and inSpecialPrice false.
        foreach (var item in dataList)
        {
            bool isActive = item.IsActive(timeNow);
            if (isActive)
            {
                Cost ret = new Cost();
                int itemCount = 0;
                //获取飞机的默认购买价格
                DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPurchaseInfo(item.planeCode, ref itemCount, ref ret);

                //活动价格区间
                double end = item.saleEndTime;
                if (timeNow >= item.saleStartTime && timeNow <= end)
                {//活动时间

                    // Counts down to the sale end, truncated to whole seconds: saleEndTime 1000 at
                    // time 400.5 gives 599.
                    leftTime = (int)(end - timeNow);
                    inSpecialPrice = true;

                    PlaneEtcInfo val = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(item.planeCode);
                    // Keeps the cost type from the default purchase info and replaces its value
                    // with the plane's ActivityCost.
                    ret.SetValue(ret.CostType, val.ActivityCost);
                }
                else
                {//默认处理
                    // Outside the sale window, the countdown targets the event end instead and is
                    // clamped at zero.
                    leftTime = (int)item.GetTimeLeft();
                    inSpecialPrice = false;
                }
                return ret;
            }
        }

        return null;
    }
}
