/*
 * Keeps the server-supplied holiday table and answers questions about it against the current
 * server time. Init rebuilds the table from entries that have start and end times and optional
 * flags. The other members scan the table for the first entry with a given flag, test a named
 * holiday's window, or derive the special plane's price and its deadline. With more than one
 * matching entry, the result follows dictionary enumeration order.
 */
using System.Collections.Generic;


public class HolidayManager : Singleton<HolidayManager>
{
    /// <summary>
    /// startTime and endTime are compared with TimeManager.Inst.ServerTime, so they use the same
    /// time unit.
    /// </summary>
    public class Holiday
    {
        public int startTime;
        public int endTime;
        public bool monthly;//月卡
        public string extraPlane;//特殊飞机
        public bool extraSupply;//额外的补给
    }

    private Dictionary<string, Holiday> holidayTimes = new Dictionary<string, Holiday>();

    /// <summary>
    /// Does nothing when obj is not a dictionary, which leaves the previous table in place. Entries
    /// whose value is not a dictionary are skipped, and start and end must be present and parse as
    /// int.
    /// </summary>
    public void Init(object obj)
    {
        Dictionary<string, object> holidays = obj as Dictionary<string, object>;
        if (holidays != null)
        {
            holidayTimes.Clear();
            foreach (var pair in holidays)
            {
                Dictionary<string, object> data = pair.Value as Dictionary<string, object>;
                if (data != null)
                {
                    Holiday newHoliday = new Holiday();
                    newHoliday.startTime = int.Parse(data["start"].ToString());
                    newHoliday.endTime = int.Parse(data["end"].ToString());
                    // Only the presence of extraIap matters, not its value. extraIapBounds below
                    // works the same way.
                    if (data.ContainsKey("extraIap"))
                    {
                        newHoliday.monthly = true;
                    }
                    else
                    {
                        newHoliday.monthly = false;
                    }
                    if(data.ContainsKey("extraPlane"))
                    {
                        newHoliday.extraPlane = data["extraPlane"].ToString();
                    }
                    else
                    {
                        newHoliday.extraPlane = string.Empty;
                    }

                    if (data.ContainsKey("extraIapBounds"))
                    {
                        newHoliday.extraSupply = true;
                    }
                    else
                    { 
                        newHoliday.extraSupply = false;
                    }
                    holidayTimes.Add(pair.Key, newHoliday);
                }
            }
        }
    }

    public string SpecialPlane
    {
        get
        {
            foreach (var pair in holidayTimes)
            {
                if (!string.IsNullOrEmpty(pair.Value.extraPlane))
                {
                    return pair.Value.extraPlane;
                }
            }
            return string.Empty;
        }
    }

    public bool IsInHoliday
    {
        get
        {
            foreach (var pair in holidayTimes)
            {
                // Both bounds are exclusive here, while IsInSpecialHoliday includes startTime and
                // endTime.
                if(TimeManager.Inst.ServerTime > pair.Value.startTime && TimeManager.Inst.ServerTime < pair.Value.endTime)
                {
                    return true;
                }
            }           
            return false;
        }
    }

    public string HolidayName
    {
        get
        {
            foreach (var pair in holidayTimes)
            {
                if (TimeManager.Inst.ServerTime > pair.Value.startTime && TimeManager.Inst.ServerTime < pair.Value.endTime)
                {
                    return pair.Key;
                }
            }           
            return string.Empty;
        }
    }

    /// <summary>
    /// Time remaining in a named holiday: with endTime 1000 and server time 900 it returns 100.
    /// Outside the window, or for an unknown name, it returns 0.
    /// </summary>
    public int HolidayExpireTime(string holidayName)
    {
        if (IsInSpecialHoliday(holidayName))
        {
            return (int)(holidayTimes[holidayName].endTime - TimeManager.Inst.ServerTime);
        }
        else
        {
            return 0;
        }
    }

    public string MonthlyHolidayName
    {
        get
        {
            foreach (var pair in holidayTimes)
            {
                if (pair.Value.monthly)
                {
                    return pair.Key;
                }
            }
            return string.Empty;
        }
    }
    public string SpecialPlaneHolidayName
    {
        get
        {
            foreach (var pair in holidayTimes)
            {
                if (!string.IsNullOrEmpty(pair.Value.extraPlane))
                {
                    return pair.Key;
                }
            }
            return string.Empty;
        }
    }

    public string ExtraSupplyHolidayName
    {
        get
        {
            foreach (var pair in holidayTimes)
            {
                if (pair.Value.extraSupply)
                {
                    return pair.Key;
                }
            }
            return string.Empty;
        }
    }

    public Holiday GetHoliday(string holidayName)
    {
        if (holidayTimes.ContainsKey(holidayName))
        {
            return holidayTimes[holidayName];
        }
        return null;
    }

    public bool IsBeforeSpecialHoliday(string holidayName)
    {
        if (holidayTimes.ContainsKey(holidayName))
        {
            return TimeManager.Inst.ServerTime < holidayTimes[holidayName].startTime;
        }
        return false;
    }

    public bool IsInSpecialHoliday(string holidayName)
    {
        if (holidayTimes.ContainsKey(holidayName))
        {
            return TimeManager.Inst.ServerTime <= holidayTimes[holidayName].endTime && TimeManager.Inst.ServerTime >= holidayTimes[holidayName].startTime;
        }
        return false;
    }

    public bool IsAfterSpecialHoliday(string holidayName)
    {
        if (holidayTimes.ContainsKey(holidayName))
        {
            return TimeManager.Inst.ServerTime > holidayTimes[holidayName].endTime;
        }
        return false;
    }

    public bool SpecialPlaneVisible
    {
        get
        {
            foreach (var pair in holidayTimes)
            { 
                // True only while some holiday with an extra plane is inside its window and the
                // player does not own that plane yet.
                if(!string.IsNullOrEmpty(pair.Value.extraPlane) && IsInSpecialHoliday(pair.Key) && !UserProfile.inst.OwnerPlanes.Contains(pair.Value.extraPlane))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool MonthlyVisible
    {
        get
        {
            #region 领取返还
            //如果可以领钱，依旧要显示
            if (MonthlyManager.inst.CanReceviceMonthlyReward)
            {
                return true;
            }
            //如果还有几天的奖励要领取
            if (MonthlyManager.inst.LeftReceiveDays > 0)
            {
                return true;
            }
            #endregion
            // Otherwise the monthly offer shows only while a monthly holiday is inside its window
            // and the monthly card can be bought.
            foreach(var pair in holidayTimes)
            {
                if(pair.Value.monthly && IsInSpecialHoliday(pair.Key)&&MonthlyManager.inst.CanBuyMonthly)
                {
                    return true;
                }
            }
			return false;
        }
    }

    public Cost SpecialPlanePrice
    {
        get
        {
            // Assumes some holiday has an extra plane, because the lookup below indexes the table
            // by SpecialPlaneHolidayName without a key check.
            PlaneEtcInfo planeEtcInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(SpecialPlane);
            Cost cost = new Cost();
            int UP = 0;
            DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPurchaseInfo(SpecialPlane, ref UP, ref cost);
            // The activity price applies up to 86400 after the start: with startTime 1000 it holds
            // while server time is at most 87400. After that, the normal purchase cost stays.
            if(TimeManager.Inst.ServerTime <= holidayTimes[SpecialPlaneHolidayName].startTime+86400)
            {
                cost.SetValue(cost.CostType, planeEtcInfo.ActivityCost);
            }
            return cost;
        }
    }
    public int SpecialPlanePriceExpireTime
    {
        get
        {
            // Time left at the activity price. For example, startTime 1000 and server time 50400
            // give 37000, and the value turns negative once that period is over.
            return (int)(holidayTimes[SpecialPlaneHolidayName].startTime + 86400 - TimeManager.Inst.ServerTime);
        }
    }
}
