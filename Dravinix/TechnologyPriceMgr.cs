/*
 * Loads two price tables from XML config, one for general and one for dark technologies, each
 * keyed by tree position and holding one Cost per level. Both tables are filled and read the same
 * way, except for how the currency type is parsed. The plane-based lookups ask TechnologyTreeMgr
 * for the position first, then index the table.
 */
using MiniJSON;
using System.Collections.Generic;
using MyDebug;
using System.Xml.Linq;

public class TechnologyPriceMgr : DataMgrSingleton<TechnologyPriceMgr> {
    Dictionary<int, List<Cost>> dataDic = new Dictionary<int, List<Cost>>();
    Dictionary<int, List<Cost>> darkDataDic = new Dictionary<int, List<Cost>>();

    protected override void LoadConfig()
    {
        LoadGeneralTechnologyPrice();
        LoadDarkTechnologyPrice();
    }

    private void LoadGeneralTechnologyPrice()
    {
        // Cleared first so a reload replaces the table instead of making Add fail on position ids
        // already present.
        dataDic.Clear();
        string str = ConfigDataHelper.ReadFileContent("technologyPrice");
        var doc = XDocument.Parse(str);
        foreach (var xmlElem in doc.Root.Elements())
        {
            var position = int.Parse(xmlElem.Attribute("id").Value);
            var priceList = new List<Cost>();
            foreach (var xmlItem in xmlElem.Elements())
            {
                var level = int.Parse(xmlItem.Attribute("id").Value);
                var amount = int.Parse(xmlItem.Attribute("price").Value);
                var t = xmlItem.Attribute("type").Value;//g/c table
                // Only the exact text "g" gives Gold; any other type value becomes Cash.
                var type = t == "g" ? CostType.Gold : CostType.Cash;
                // Index level-1 must not exceed the number of levels already read, so listing
                // levels 1, 2, 3 in order works, and a level that skips ahead throws from Insert.
                priceList.Insert(level-1, new Cost(type, amount));
            }
            dataDic.Add(position, priceList);
        }
    }

    public Cost GetCostAtPos(int posOnTree, int techLevel)
    {
        // Levels below 1 are treated as level 1, so level 0 reads the first cost.
        if (techLevel < 1)
        {
            techLevel = 1;
        } 
        Cost outCost = null;
        if (dataDic.ContainsKey(posOnTree))
        {
            var list = dataDic[posOnTree];
            // Example: a position with 3 configured levels returns list[2] for level 3, and null
            // for level 4.
            if (techLevel <= list.Count)
            {
                outCost = list[techLevel - 1]; 
            }
        }
        // Null covers both an unknown position and a level past the end of the list; the error is
        // logged and null still goes back to the caller.
        if (outCost == null)
        {
            Debug.LogError("pos : " + posOnTree + "   leve:" + techLevel + "  not config!");
        }
        return outCost;
    }

    public Cost GetTechCost(string planeName, int techId, int level)
    {
        int pos = DataMgrSingleton<TechnologyTreeMgr>.Inst.GetTechPosition(planeName, techId);
        Cost outCost = GetCostAtPos(pos, level);
        return outCost;
    }

    #region DarkTechnology
    private void LoadDarkTechnologyPrice()
    {
        darkDataDic.Clear();
        string str = ConfigDataHelper.ReadFileContent("darkTechnologyPrice");
        var doc = XDocument.Parse(str);
        foreach (var xmlElem in doc.Root.Elements())
        {
            var position = int.Parse(xmlElem.Attribute("id").Value);
            var priceList = new List<Cost>();
            foreach (var xmlItem in xmlElem.Elements())
            {
                var level = int.Parse(xmlItem.Attribute("id").Value);
                var amount = int.Parse(xmlItem.Attribute("price").Value);
                // Unlike the general table, the type text must be a CostType member name, matched
                // case-sensitively; an unknown name throws from Enum.Parse.
                var type = (CostType)System.Enum.Parse(typeof(CostType), xmlItem.Attribute("type").Value); //g/c table
                priceList.Insert(level - 1, new Cost(type, amount));
            }
            darkDataDic.Add(position, priceList);
        }
    }

    /// <summary>
    /// Same clamping, lookup and null-with-error behavior as GetCostAtPos, but over the dark table.
    /// </summary>
    public Cost GetCostAtPosDark(int posOnTree, int techLevel)
    {
        if (techLevel < 1)
        {
            techLevel = 1;
        }
        Cost outCost = null;
        if (darkDataDic.ContainsKey(posOnTree))
        {
            var list = darkDataDic[posOnTree];
            if (techLevel <= list.Count)
            {
                outCost = list[techLevel - 1];
            }
        }
        if (outCost == null)
        {
            Debug.LogError("pos : " + posOnTree + "   leve:" + techLevel + "  not config!");
        }
        return outCost;
    }

    public Cost GetTechCostDark(string planeName, int techId, int level)
    {
        int pos = DataMgrSingleton<TechnologyTreeMgr>.Inst.GetTechPosition(planeName, techId);
        Cost outCost = GetCostAtPosDark(pos, level);
        return outCost;
    }

    #endregion

    public void Test()
    {
        // Writes both tables to the log as JSON.
        Debug.Log(Json.Serialize(dataDic));
        Debug.Log(Json.Serialize(darkDataDic));
    }
}
