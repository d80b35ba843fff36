/*
 * Reads the PVP bonus package settings from a JSON config: the target value and the reset interval
 * in seconds, which the record manager uses as its defaults.
 */
using System;
using System.Collections.Generic;

public class PvpBonusPkgCfgMgr : DataMgrSingleton<PvpBonusPkgCfgMgr>
{

    /// <summary>
    /// 达标值
    /// </summary>
    private int target;

    /// <summary>
    /// 下一次重置的时间间隔设置
    /// </summary>
    private int interval;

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
    /// 下一次重置的时间间隔设置
    /// </summary>
    public int Interval
    {
        get
        {
            return interval;
        }
    }
    protected override void LoadConfig()
    {
        try
        {
            string source = ConfigDataHelper.ReadFileContent("pvpBonusPkg");
            var config = MiniJSON.Json.Deserialize(source) as Dictionary<string, object>;
            // 5 is passed as the fallback target; if deserializing throws, both fields keep their
            // earlier values, which start at 0.
            this.target = DataUtil.TryGetInt(config, "target", 5);
            // The fallback interval is one day, 86400 seconds.
            this.interval = DataUtil.TryGetInt(config, "interval", (int)TimeSpan.FromDays(1).TotalSeconds);
        }
        catch(Exception ex)
        {
            MyDebug.Debug.LogError(ex);
        }
    }
}
