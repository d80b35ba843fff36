/*
 * Keeps, per plane, the current level of each technology, loaded from JSON and exported back as
 * JSON. LoadTechnologyRecord replaces the whole record, and UpgradeTechnology raises one level at
 * a time up to the limit from TechnologyLimitMgr and sends the upgrade to the server; both
 * broadcast "TechnologyUpdate". The full-tech queries compare stored levels with those limits for
 * each technology TechnologyTreeMgr lists for a plane.
 */
using System.Collections.Generic;
using System.Linq;

public class TechnologyRecordMgr
{
    private static TechnologyRecordMgr _inst;
    /// <summary>
    /// The last JSON given to LoadTechnologyRecord; upgrades change dataDic but not this text, so
    /// ExportTechnologyToJson gives the current state.
    /// </summary>
    public string jsonStr = null;

    //飞机名 : 科技树 每个的等级
    private Dictionary<string, Dictionary<string, int>> dataDic = new Dictionary<string, Dictionary<string, int>>();
    private TechnologyRecordMgr()
    {

    }

    /// <summary>
    /// Created on first access; the private constructor keeps other code from making a second
    /// instance.
    /// </summary>
    public static TechnologyRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new TechnologyRecordMgr();
            }
            return _inst;
        }
    }

    public void LoadTechnologyRecord(string json)
    {
        jsonStr = json;
        var obj = MiniJSON.Json.Deserialize(json);
        // A fresh dictionary replaces the old one, so technologies absent from the new JSON are
        // dropped rather than kept.
        dataDic = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string, object> objDic = obj as Dictionary<string, object>;
        if (objDic != null)
        {
            foreach (KeyValuePair<string, object> dicItem in objDic)
            {
                // Entries whose value is not a JSON object are skipped.
                Dictionary<string, object> vvDic = dicItem.Value as Dictionary<string, object>;
                if (vvDic != null)
                {
                    var li = new Dictionary<string, int>();
                    foreach (KeyValuePair<string, object> lii in vvDic)
                    {
                        // Levels are parsed from their text form, so a whole number works whatever
                        // numeric type MiniJSON produced; non-integer text throws.
                        li.Add(lii.Key, int.Parse(lii.Value.ToString()));
                    }
                    dataDic.Add(dicItem.Key, li);
                }
            }
        }
        // Sent even when the JSON was not an object and the record ended up empty.
        Messenger.Broadcast("TechnologyUpdate");
    }

    public string ExportTechnologyToJson()
    {
        return MiniJSON.Json.Serialize(dataDic);
    }

    public int GetTechLevel(string planeName, int techID)
    {
        int level = 0;
        if (!string.IsNullOrEmpty(planeName))
        {
            Dictionary<string, int> techDic = null;
            if (dataDic.TryGetValue(planeName, out techDic))
            {
               // Tech ids are stored as string keys; a missing plane or tech gives level 0.
               if (!techDic.TryGetValue(techID.ToString(), out level))
               {
                   level = 0;
               }
            }
        }
        return level;
    }

    public Dictionary<string, int> GetTechRecordDic(string planeName)
    {
        Dictionary<string, int> techDic = null;
        dataDic.TryGetValue(planeName, out techDic);
        // When the plane has a record, its live inner dictionary is returned, so changes to it
        // alter the record; otherwise a new empty one that is not stored.
        if (techDic == null)
        {
            techDic = new Dictionary<string, int>();
        }
        return techDic;
    }

    public void UpgradeTechnology(string _planeName, int _techID)
    {
        Dictionary<string, int> techDic = null;
        dataDic.TryGetValue(_planeName, out techDic);
        if (techDic == null)
        {
            techDic = new Dictionary<string, int>();
            dataDic[_planeName] = techDic;
        }

        int level = 0;
        if (!techDic.TryGetValue(_techID.ToString(), out level))
        {
            level = 0;
        }

        int maxLevel = DataMgrSingleton<TechnologyLimitMgr>.Inst.GetPlaneTechnologyMaxLevel(_planeName, _techID);
        // Example: level 2 with a limit of 3 becomes 3; at 3 nothing happens, with no broadcast
        // and no request.
        if (level < maxLevel)
        {
            techDic[_techID.ToString()] = level + 1;
            Messenger.Broadcast("TechnologyUpdate");

            // The local level is changed and announced before this request is sent.
            MonoSingleton<Client>.inst.Request("UpgradeTechnologyNext", new object[] { _planeName, _techID });
        }
    }

    //满级科技列表
    public Dictionary<string, int> GetFullTech(string planeName)
    {
        // Maps every tech id in the plane's tree to its max level, without reading the stored
        // record.
        Dictionary<string, int> techDic = new Dictionary<string, int>();

        List<int> idList = DataMgrSingleton<TechnologyTreeMgr>.Inst.GetPlaneTechList(planeName);
        for (int i = 0; i < idList.Count; i++)
        {
            int techID = idList[i];
            int maxLevel = DataMgrSingleton<TechnologyLimitMgr>.Inst.GetPlaneTechnologyMaxLevel(planeName, techID);
            techDic[techID.ToString()] = maxLevel;
        }
        return techDic;
    }



    //该飞机的科技是否都拉满
    public bool IsFullTech(string planeName)
    {
        bool isFull = true;
        
        List<int> idList = DataMgrSingleton<TechnologyTreeMgr>.Inst.GetPlaneTechList(planeName);
        // A plane with no listed technologies counts as not full.
        if (idList == null || idList.Count == 0)
        {
            isFull = false;
        }
        else
        {
            for (int i = 0; i < idList.Count; i++)
            {
                int maxLevel = DataMgrSingleton<TechnologyLimitMgr>.Inst.GetPlaneTechnologyMaxLevel(planeName, idList[i]);
                int curLevel = GetTechLevel(planeName, idList[i]);
                if (curLevel < maxLevel)
                {
                    isFull = false;
                    break;
                }
            }
        }
        return isFull;

    }

    //拥有的飞机，科技都拉满的飞机数,（普通飞机和用年薪请的飞机）
    public int GetFullTechCount()
    {
        int count = 0;
        var planeList = new List<string>();
        // Owned and hired plane names are both checked; a name present in both lists is counted
        // once per list.
        planeList.AddRange(Singleton<PlaneRecordMgr>.inst.OwnerPlanes);
        planeList.AddRange(Singleton<PlaneRecordMgr>.inst.HirePlanes.Keys.ToList());
        foreach(var planeName in planeList)
        {
            if (Inst.IsFullTech(planeName))
            {
                count++;
            }
        }

        return count;
    }

}
