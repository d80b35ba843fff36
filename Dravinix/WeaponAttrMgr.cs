/*
 * Loads weapon configuration from three config files and answers lookups on it. LoadConfig reads
 * three files: the weaponAttr XML into WeaponAttr entries and per-type name lists, the weaponParam
 * JSON into WeaponParam entries, and the missileMaxTraceAngle JSON into a map from code to angle.
 * Each loader clears its own collections first, so a reload replaces earlier data. Lookups by
 * code, or by type and ID, scan the lists and return the first match or null. The free weapon of
 * each type is found on first request and cached.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public class WeaponAttrMgr : DataMgrSingleton<WeaponAttrMgr>
{
    private List<WeaponAttr> attrList = new List<WeaponAttr>();  //天生带属性的武器(武器功能属性)

    /// <summary>
    /// 免费武器(导弹，加农的 假定唯一)
    /// </summary>
    private string freeCannon;//免费普通炮
    private string freeMissile;//免费普通导弹
    private string freeMissileGr;//免费跟踪导弹

    protected override void LoadConfig()
    {
        LoadWeaponAttr();

        LoadWeaponParam();

        LoadMissileMaxTraceAngle();
    }

    private void LoadWeaponAttr()
    {
        attrList.Clear();

        string content = ConfigDataHelper.ReadFileContent("weaponAttr");

        XDocument xdoc = XDocument.Parse(content);

        missileNames.Clear();
        cannonNames.Clear();
        missileGrNames.Clear();

        // Each child of the root is one weapon. Its element name is the code, and its type and wID
        // attributes give the type and ID. Its attr and wares children give the effects and the
        // purchase options.
        foreach (var node in xdoc.Root.Elements())
        {
            string code = node.Name.ToString();
            // Enum.Parse is case-sensitive here and throws on a type name the enum lacks.
            // int.Parse throws on a non-numeric wID.
            WeaponType wType = (WeaponType)System.Enum.Parse(typeof(WeaponType), node.Attribute("type").Value);
            int wID = int.Parse(node.Attribute("wID").Value);

            XElement attr = node.Elements().Where(item => item.Name.ToString() == "attr").FirstOrDefault();
            XElement waresNode = node.Elements().Where(item => item.Name.ToString() == "wares").FirstOrDefault();

            // Types other than these three still get a WeaponAttr but appear in no name list.
            if (wType == WeaponType.Missile)
            {
                missileNames.Add(code);
            }
            else if (wType == WeaponType.Cannon)
            {
                cannonNames.Add(code);
            }
            else if (wType == WeaponType.MissileGr)
            {
                missileGrNames.Add(code);
            }
            
            Dictionary<WeaponEffectAttr, float> attrDict = new Dictionary<WeaponEffectAttr, float>();
            foreach (var item in attr.Attributes())
            {
                // Each attribute name must be a WeaponEffectAttr member. Values are parsed with
                // the invariant culture, so a dot is always the decimal separator.
                attrDict.Add((WeaponEffectAttr)System.Enum.Parse(typeof(WeaponEffectAttr), item.Name.ToString()), float.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture));
            }

            List<WeaponWares> wlist = new List<WeaponWares>();
            // Each child of wares is one purchase option with time, cost and costType attributes.
            // The options are kept in file order, so GetWeaponWares indexes follow that order.
            foreach (var node_2 in waresNode.Elements())
            {
                int time = int.Parse(node_2.Attribute("time").Value);
                int cost = int.Parse(node_2.Attribute("cost").Value);
                CostType costType = (CostType)System.Enum.Parse(typeof(CostType), node_2.Attribute("costType").Value);

                WeaponWares ww = new WeaponWares(time, new Cost(costType, cost));
                wlist.Add(ww);
            }

            WeaponAttr wa = new WeaponAttr(wType, wID, code, wlist, attrDict);
            attrList.Add(wa);
        }
    }

    private List<WeaponParam> paramList = new List<WeaponParam>(); //天生不带属性的武器(战斗参数)
    private Dictionary<string, float> traceAngle = new Dictionary<string, float>();// 天生武器 跟踪角度
    private void LoadWeaponParam()
    {
        paramList.Clear();

        string content = ConfigDataHelper.ReadFileContent("weaponParam");
        // The JSON must be an object mapping each weapon code to an object of effect names and
        // numbers. Each number is parsed from its string form.
        Dictionary<string, object> json = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;

        foreach(var item in json)
        {
            string code = item.Key;
            Dictionary<string, object> paramDict = item.Value as Dictionary<string, object>;

            Dictionary<WeaponEffectAttr, float> attr = new Dictionary<WeaponEffectAttr, float>();

            foreach(var item2 in paramDict)
            {
                WeaponEffectAttr eType = (WeaponEffectAttr)System.Enum.Parse(typeof(WeaponEffectAttr), item2.Key);
                float value = float.Parse(item2.Value.ToString());
                attr[eType] = value;
            }

            WeaponParam wp = new WeaponParam(code, attr);
            paramList.Add(wp);
        }
    }

    private void LoadMissileMaxTraceAngle()
    {
        traceAngle.Clear();

        string content = ConfigDataHelper.ReadFileContent("missileMaxTraceAngle");
        var json = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;

        foreach (var item in json)
        {
            traceAngle[item.Key] = float.Parse(item.Value.ToString());
        }
    }

    // other
    public float GetMissileMaxTraceAngle(string weaponCode)
    {
        float angle = 0;
        if (!traceAngle.TryGetValue(weaponCode, out angle))
        {
            // A code absent from missileMaxTraceAngle gets a trace angle of 70.
            angle = 70;
        }
        return angle;
    }

    private List<string> missileNames = new List<string>();
    private List<string> cannonNames = new List<string>();
    private List<string> missileGrNames = new List<string>();
    public List<string> MissileNames { get { return missileNames; } }
    public List<string> CannonNames { get { return cannonNames; } }
    public List<string> MissileGrNames { get { return missileGrNames; } }


    public WeaponAttr GetWeaponAttr(string _weaponCode)
    {
        return attrList.Where(item => item.Code == _weaponCode).FirstOrDefault();
    }

    public WeaponAttr GetWeaponAttr(WeaponType _wType, int _id)
    {
        return attrList.Where(item => item.WType == _wType && item.ID == _id).FirstOrDefault();
    }

    public string FreeCannon
    {
        get
        {
            // Only a found name is cached. While no free weapon of this type exists, the getter
            // scans again on every call. The cached name is kept across later LoadConfig calls.
            if (freeCannon == null)
            {
                freeCannon = FinFreeWeapon(WeaponType.Cannon);
            }
            return freeCannon;
        }
    }

    public string FreeMissile
    {
        get
        {
            if (freeMissile == null)
            {
                freeMissile = FinFreeWeapon(WeaponType.Missile);
            }
            return freeMissile;
        }
    }

    public string FreeMissileGr
    {
        get
        {
            if (freeMissileGr == null)
            {
                freeMissileGr = FinFreeWeapon(WeaponType.MissileGr);
            }
            return freeMissileGr;
        }
    }

    /// <summary>
    /// The loop does not stop at a match, so when two free weapons share a type, the later one in
    /// the file wins. Null means there is none.
    /// </summary>
    private string FinFreeWeapon(WeaponType _wType)
    {
        string freeWeaponName = null;
        foreach (WeaponAttr wa in attrList)
        {
            if (wa.WType == _wType && wa.IsFree)
            {
                freeWeaponName = wa.Code;
            }
        }
        return freeWeaponName;
    }

    public bool IsFreeWeapon(string _weaponName)
    {
        // Stops at the first entry that has the matching code and is free. An unknown name gives
        // false.
        bool res = false;
        foreach (WeaponAttr wa in attrList)
        {
            if (wa.Code == _weaponName && wa.IsFree)
            {
                res = true;
                break;
            }
        }
        return res;
    }
    /// <summary>
    /// 获取武器的战斗参数
    /// </summary>
    public WeaponParam GetWeaponParam(string weaponCode)
    {
        return paramList.Where(item => item.Code == weaponCode).FirstOrDefault();
    }
}
