/*
 * Keeps the player's PVP bonus package record: a start time, interval, target, current count,
 * achieved and received flags, and a bonus list. LoadRecord fills it from JSON, using the config
 * manager's values for a missing interval or target. The package state is worked out on every read
 * from the two flags and the server time elapsed since startTime. RecieveBonus grants the bonus
 * locally, notifies the server, marks the package received and broadcasts an event.
 */
using System;
using System.Collections.Generic;

public class PvpBonusPkgRecordMgr : Singleton<PvpBonusPkgRecordMgr>
{

    /// <summary>
    /// 设定开始计数时的服务器时间点（标准时间GMT-0戳）
    /// </summary>
    private double startTime;

    /// <summary>
    /// 重置的时间间隔
    /// </summary>
    private int interval;

    /// <summary>
    /// 达标值
    /// </summary>
    private int target = 5;

    /// <summary>
    /// 当前数据
    /// </summary>
    private int current;

    /// <summary>
    /// 是否达标（当存在达标未领取的奖励时该属性值为true）
    /// </summary>
    private bool isAchieved;

    /// <summary>
    /// 是否已领取（该属性不重置）
    /// </summary>
    private bool isReceived;

    /// <summary>
    /// 奖励列表
    /// </summary>
    private List<Cost> bonus = new List<Cost>();

    /// <summary>
    /// 奖励列表
    /// </summary>
    public List<Cost> Bonus
    {
        get
        {
            return bonus;
        }
    }

    public bool HasBonus
    {
        get
        {
            // After RecieveBonus sets isReceived, the state can no longer be WaitReceive, so this
            // turns false even though the list is not cleared.
            return this.GetCurrentBonusState == PvpBonusPkgState.WaitReceive && bonus.Count > 0;
        }
    }

    /// <summary>
    /// 重置的时间间隔
    /// </summary>
    public int Interval
    {
        get
        {
            return interval;
        }
    }

    /// <summary>
    /// 达标值
    /// </summary>
    public int Target
    {
        get
        {
            return target;
        }
    }

    /// <summary>
    /// 数量
    /// </summary>
    public int Current
    {
        get
        {
            return this.current;
        }
    }

    /// <summary>
    /// 剩余重置的时间
    /// </summary>
    public double ResetInTime
    {
        get
        {
            // The result goes negative once the interval has passed; with interval 86400,
            // startTime 1000 and server time 90000, the elapsed time is 89000 and -2600 is
            // returned.
            var spanTime = MonoBehaviourSingleton<TimeManager>.inst.ServerTime - this.startTime;// 距离上次重置所经过的时间
            return this.interval - spanTime;
        }
    }

    /// <summary>
    /// 当前礼包状态（我们规定了重置为服务器上UTC时间00：00:00）
    /// </summary>
    public PvpBonusPkgState GetCurrentBonusState
    {
        get
        {
            var bonusState = PvpBonusPkgState.WaitStart;
            // Not achieved gives WaitComplete; achieved but not received gives WaitReceive;
            // achieved and received gives WaitStart within the interval and WaitComplete after it.
            if (this.isAchieved)
            {
                if (this.isReceived)
                {
                    // 进行时间判断
                    var spanTime = MonoBehaviourSingleton<TimeManager>.inst.ServerTime - this.startTime;// 距离上次重置所经过的时间
                    if (spanTime > this.interval)
                    {
                        //  已完成但已过计算周期
                        this.current = 0;// 强制重置
                        bonusState = PvpBonusPkgState.WaitComplete;
                    }
                    else
                    {
                        // 时间还没到
                        bonusState = PvpBonusPkgState.WaitStart;
                    }
                }
                else
                {
                    // 达标了，但是礼包还没领取
                    bonusState = PvpBonusPkgState.WaitReceive;
                }
            }
            else
            {
                // 没有达标，应该进行计算
                bonusState = PvpBonusPkgState.WaitComplete;
            }
            return bonusState;
        }
    }

    /// <summary>
    /// 读取记录
    /// </summary>
    /// <param name="jsonRecord">Json record.</param>
    public void LoadRecord(string jsonRecord)
    {
        try
        {
            // Defaults come first, so a null or unparsable record still leaves target and interval
            // at the config values, while the other fields keep whatever they held before.
            this.SetDefaultVal();
            var record = MiniJSON.Json.Deserialize(jsonRecord) as Dictionary<string, object>;
            if (record == null)
            {
                return;
            }

            this.startTime = DataUtil.TryGetDouble(record, "start", 0);
            this.interval = DataUtil.TryGetInt(record, "itv", DataMgrSingleton<PvpBonusPkgCfgMgr>.Inst.Interval);
            this.target = DataUtil.TryGetInt(record, "tgt", DataMgrSingleton<PvpBonusPkgCfgMgr>.Inst.Target);
            this.current = DataUtil.TryGetInt(record, "cur", 0);
            // Any nonzero stored integer counts as true.
            this.isAchieved = DataUtil.TryGetInt(record, "achi", 0) == 0 ? false : true;
            this.isReceived = DataUtil.TryGetInt(record, "rcv", 0) == 0 ? false : true;
            // The list is cleared before parsing, so a malformed bonus string leaves an empty list
            // rather than old rewards.
            this.bonus.Clear();
            try
            {
                if (record.ContainsKey("bonus"))
                {
                    var bonus = record["bonus"].ToString();
                    if (!string.IsNullOrEmpty(bonus))
                    {
                        // The bonus text is parsed with ',' and ':' as the two separators.
                        this.bonus = DataUtil.ParseCostList(bonus, ',', ':');
                    }
                }
            }
            catch(Exception ex)
            {
                // A bad bonus entry only logs warnings; the rest of the record stays loaded.
                MyDebug.Debug.LogWarning(record["bonus"].ToString());
                MyDebug.Debug.LogWarning(" 奖励数据格式不对" + ex);
            }
        }
        catch(Exception ex)
        {
            MyDebug.Debug.LogError(ex);
        }
    }

    /// <summary>
    /// 设定默认属性
    /// </summary>
    private void SetDefaultVal()
    {
        this.target = DataMgrSingleton<PvpBonusPkgCfgMgr>.Inst.Target;
        this.interval = DataMgrSingleton<PvpBonusPkgCfgMgr>.Inst.Interval;
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void RecieveBonus()
    {
        foreach(var bonus in this.bonus)
        {
            CostHelper.IncreaseMoney(bonus);
        }
        // Rewards are added locally before the server request, and isReceived is set before the
        // broadcast so listeners already see the received state.
        MonoSingleton<Client>.inst.Request("ReceivePvpBonusPackage");
        this.isReceived = true;
        Messenger.Broadcast("PvpBonusPackageReceived");
    }
}
