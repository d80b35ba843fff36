/*
 * Tracks a monthly subscription from a server JSON payload that holds its expiry and the time of
 * the last daily claim, both in seconds since the Unix epoch. It answers whether today's reward
 * can be claimed, whether a new subscription can be bought, and how many claim days remain. Init
 * must run before the properties give meaningful answers, because until then both times are zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonthlyManager : Singleton<MonthlyManager>
{
    private double expireTime;
    private double receiveTime;

    public void Init(string json)
    {
        var data = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
        if (data != null)
        {
            // A missing key leaves the previous value in place, and a non-numeric value makes
            // double.Parse throw.
            if (data.ContainsKey("expire"))
            {
                expireTime = double.Parse(data["expire"].ToString());
            }
            if (data.ContainsKey("time"))
            {
                receiveTime = double.Parse(data["time"].ToString());
            }
        }
    }

    public bool CanReceviceMonthlyReward
    {
        get
        {
            if (MonoBehaviourSingleton<TimeManager>.inst.ServerTime < expireTime)
            {
                var lastReceive = TimeManager.UNIX_START.AddSeconds(receiveTime);
                var now = MonoBehaviourSingleton<TimeManager>.inst.Now;

                // Both times are shifted 8 hours before the day comparison, so the day boundary
                // sits 8 hours away from where it would fall on the unshifted times.
                bool isSameDay = TimeManager.IsSameDay(now.AddHours(8), lastReceive.AddHours(8));
                if (isSameDay)
                {
                    return false;
                }

                return true;
            }
            return false;
        }
    }

    public bool CanBuyMonthly
    {
        get
        {
            // At exactly the expiry second, neither this check nor the claim checks are true.
            if (MonoBehaviourSingleton<TimeManager>.inst.ServerTime > expireTime)
            {
                return true;
            }
            return false;
        }
    }

    public int LeftReceiveDays
    {
        get
        {
            if (MonoBehaviourSingleton<TimeManager>.inst.ServerTime < expireTime)
            {
                var lastReceive = TimeManager.UNIX_START.AddSeconds(receiveTime);
                var expireTs = TimeManager.UNIX_START.AddSeconds(expireTime);

                var leftTime = expireTs - MonoBehaviourSingleton<TimeManager>.inst.Now;

                var days = leftTime.Days;
                var now = MonoBehaviourSingleton<TimeManager>.inst.Now;
                var isSameDay = TimeManager.IsSameDay(now.AddHours(8), lastReceive.AddHours(8));
                // An unclaimed day today counts as one more. For example, with 5 full days left
                // and no claim yet today, the result is 6.
                if (!isSameDay)
                {
                    days++;
                }

                // The result is kept in the range 0 to 30.
                days = Mathf.Clamp(days, 0, 30);

                return days;
            }
            return 0;

        }
    }
}
