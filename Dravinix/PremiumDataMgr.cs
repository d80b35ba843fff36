/*
 * Loads premium entries from a JSON object keyed by numeric id into a list, and finds them by id
 * or by type. Each entry supplies type and cost-type names, comma-separated cost and time lists,
 * and an effect value. Lookups return the first match in load order.
 */
using MiniJSON;
using System.Collections.Generic;
using UnityEngine;

public class PremiumDataMgr : DataMgrSingleton<PremiumDataMgr>
{
    private List<Premium> premiumList = new List<Premium>();

    public List<Premium> PremiumList
    {
        get { return premiumList; }
    }

    protected override void LoadConfig()
    {
        premiumList.Clear();
        string jsonData = ConfigDataHelper.ReadFileContent("premiumDataExt");
        var data = Json.Deserialize(jsonData) as Dictionary<string, object>;
        // If the text isn't a JSON object, the list stays empty.
        if (null != data)
        {
            foreach (KeyValuePair<string, object> item in data)
            {
                Premium pre = new Premium();
                pre.id = int.Parse(item.Key);
                Dictionary<string, object> tempData = item.Value as Dictionary<string, object>;
                pre.type = (PremiumType)System.Enum.Parse(typeof(PremiumType), tempData["type"].ToString());
                pre.costType = (CostType)System.Enum.Parse(typeof(CostType), tempData["costType"].ToString());

                string[] val = tempData["costVal"].ToString().Split(',');
                string[] tim = tempData["time"].ToString().Split(',');
                List<int> valList = new List<int>(val.Length);
                List<int> timList = new List<int>(tim.Length);
                // costVal and time are read in pairs by index, so time needs at least as many
                // entries as costVal, and any extra time entries are dropped. For example, costVal
                // "10,20" with time "60,120" gives [10,20] and [60,120].
                for (int i = 0; i < val.Length; i++)
                {
                    valList.Add(int.Parse(val[i]));
                    timList.Add(int.Parse(tim[i]));
                }
                pre.costVal = valList;
                pre.time = timList;

                // Uses the shared parser, so a value containing % is divided by 100.
                pre.affect = PlaneParameterMgr.ParseFloat(tempData["affect"].ToString());

                premiumList.Add(pre);
            }
        }

    }

    /// <summary>
    /// 获取体验类型
    /// </summary>
    public PremiumType GetPremiumType(int _premiumID)
    {
        // Returns None when no entry has the id; GetPremium returns null in the same case.
        PremiumType type = PremiumType.None;
        foreach (var item in this.premiumList)
        {
            if (item.id == _premiumID)
            {
                type = item.type;
                break;
            }
        }

        return type;
    }

    /// <summary>
    /// 获取体验数据
    /// </summary>
    public Premium GetPremium(PremiumType _pType)
    {
        Premium p = null;
        foreach (var item in this.premiumList)
        {
            if (item.type == _pType)
            {
                p = item;
                break;
            }
        }

        return p;
    }

    /// <summary>
    /// 获取体验数据
    /// </summary>
    public Premium GetPremium(int _pID)
    {
        Premium p = null;
        foreach (var item in this.premiumList)
        {
            if (item.id == _pID)
            {
                p = item;
                break;
            }
        }

        return p;
    }
}
