/*
 * Loads two configs used to cap and display technology upgrades per plane: the "technologyLimit"
 * XML with maximum levels and the "techIconName" JSON with icon names. LoadConfig runs both
 * loaders, and each clears only its own collection. Limits are kept as a flat list with one
 * TechnologyLimit per technology and plane pair, and the lookups filter it by plane name plus
 * technology type or ID. A missing limit reads as level 0, and a missing icon falls back to the ID
 * text with an error log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MyDebug;

/// <summary>
/// All fields are set once in the constructor and exposed read-only.
/// </summary>
public class TechnologyLimit
{
    int id;
    TechnologyType tType;
    string planeName;
    int maxLevel;

    public TechnologyLimit(int id, TechnologyType tType, string planeName, int maxLevel)
    {
        this.id = id;
        this.tType = tType;
        this.planeName = planeName;
        this.maxLevel = maxLevel;
    }

    public int Id
    {
        get
        {
            return id;
        }
    }

    public TechnologyType TType
    {
        get
        {
            return tType;
        }
    }

    public string PlaneName
    {
        get
        {
            return planeName;
        }
    }

    public int MaxLevel
    {
        get
        {
            return maxLevel;
        }
    }

    public override string ToString()
    {
        return string.Format("[TechnologyLimit: id={0}, tType={1}, planeName={2}, maxLevel={3}]", id, tType, planeName, maxLevel);
    }
}

public class TechnologyLimitMgr : DataMgrSingleton<TechnologyLimitMgr>
{
    private List<TechnologyLimit> dataList = new List<TechnologyLimit>();
    private Dictionary<int, string> techIconNameDic = new Dictionary<int, string>();

    public TechnologyLimitMgr()
    {
    }

    protected override void LoadConfig()
    {
        LoadTechnologyLimit();
        LoadTechIconName();
    }

    private void LoadTechnologyLimit()
    {
        dataList.Clear();
        string text = ConfigDataHelper.ReadFileContent("technologyLimit");
        var root = XDocument.Parse(text);

        // Each root child is a technology named by its TechnologyType member, with an id
        // attribute. Each of its children is named after a plane and holds that plane's maximum
        // level as text; a child with text 5 yields a limit of 5 for that plane.
        foreach (var techNode in root.Root.Elements())
        {
            TechnologyType tType = (TechnologyType)Enum.Parse(typeof(TechnologyType), techNode.Name.ToString());
            int id = int.Parse(techNode.Attribute("id").Value);

            foreach (var limitNode in techNode.Elements())
            {
                string planeName = limitNode.Name.ToString();
                int maxLevel = int.Parse(limitNode.Value);
                TechnologyLimit techLimit = new TechnologyLimit(id, tType, planeName, maxLevel);
                dataList.Add(techLimit);
            }
        }
    }

    void LoadTechIconName()
    {
        techIconNameDic.Clear();

        var text = ConfigDataHelper.ReadFileContent("techIconName");
        Dictionary<string, object> data = MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;

        // Keys are technology IDs as decimal strings and values are icon names; a repeated ID
        // keeps the last value read.
        foreach (var kv in data)
        {
            var techID = int.Parse(kv.Key);
            var iconName = kv.Value.ToString();
            techIconNameDic[techID] = iconName;
        }
    }

    /// <summary>
    /// Returns a new list in config order, empty when the plane has no limits.
    /// </summary>
    public List<TechnologyLimit> GetPlaneTechnologyLimit(string planeName)
    {
        List<TechnologyLimit> techLimitList = new List<TechnologyLimit>();

        foreach (var item in dataList)
        {
            if (item.PlaneName == planeName)
            {
                techLimitList.Add(item);
            }
        }
        return techLimitList;
    }

    /// <summary>
    /// Returns the first match in load order, or null.
    /// </summary>
    public TechnologyLimit GetPlaneTechnologyLimit(string planeName, TechnologyType tType)
    {
        return dataList.Where(item => item.PlaneName == planeName && item.TType == tType).FirstOrDefault();
    }

    public TechnologyLimit GetPlaneTechnologyLimit(string planeName, int techId)
    {
        return dataList.Where(item => item.PlaneName == planeName && item.Id == techId).FirstOrDefault();
    }

    /// <summary>
    /// Returns 0 when the plane has no entry for that technology, so a cap of 0 and an unconfigured
    /// pair look the same.
    /// </summary>
    public int GetPlaneTechnologyMaxLevel(string planeName, TechnologyType tType)
    {
        var techLimit = GetPlaneTechnologyLimit(planeName, tType);
        return techLimit == null ? 0 : techLimit.MaxLevel;
    }

    public int GetPlaneTechnologyMaxLevel(string planeName, int techId)
    {
        var techLimit = GetPlaneTechnologyLimit(planeName, techId);
        return techLimit == null ? 0 : techLimit.MaxLevel;
    }

    /// <summary>
    /// An unconfigured ID returns its own number as the name, e.g. 12 gives "12", and logs an error
    /// on every call.
    /// </summary>
    public string GetTechIconName(int techID)
    {
        string iconName = null;
        if (!techIconNameDic.TryGetValue(techID, out iconName))
        {
            iconName = techID.ToString();
            Debug.LogError("Technology " + techID + "  not config icon ");
        }
        return iconName;
    }
}
