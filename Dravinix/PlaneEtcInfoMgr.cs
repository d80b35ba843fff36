/*
 * Loads the plane catalogue (category, price, unlock rule, display offsets, tag) from an XML
 * config into a list kept in file order, and answers lookup, unlock and purchase questions over
 * it. Every query walks that list in order. The first configured plane also serves as the basic
 * plane used to pad random picks. Unlock checks read stars, level or medal points from other
 * managers, and ownership comes from PlaneRecordMgr. GetPurchaseInfo combines the push-category,
 * unlock and advance-buy checks into one flag and price.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using MyDebug;
using UnityEngine;

public class PlaneEtcInfoMgr : DataMgrSingleton<PlaneEtcInfoMgr>
{
    /// <summary>
    /// File order matters here: lookups, the previous-plane search and the basic-plane choice all
    /// depend on it.
    /// </summary>
    private List<PlaneEtcInfo> dataList = new List<PlaneEtcInfo>();

    //基础款飞机
    private PlaneEtcInfo basicPlaneInfo;

    private string[] planeNames;

    public string[] PlaneNames
    {
        get { return planeNames; }
    }

    /// <summary>
    /// Each root child's element name is the plane name. Every attribute read here is required,
    /// because a missing one makes .Value hit null. Enum attributes must spell a member name
    /// exactly, or Enum.Parse throws.
    /// </summary>
    protected override void LoadConfig()
    {
        dataList.Clear();
        string jsonData = ConfigDataHelper.ReadFileContent("planeEtcInfo");
        XDocument root = XDocument.Parse(jsonData);
        this.basicPlaneInfo = null;
        // Sized up front to the number of child elements so that planeNames[i] matches
        // dataList[i].
        this.planeNames = new string[root.Root.Elements().Count()];
        int i = 0;
        foreach (var el in root.Root.Elements())
        {
            string name = el.Name.ToString();
            PlaneCategory pCat = (PlaneCategory)Enum.Parse(typeof(PlaneCategory), el.Attribute("cat").Value);
            int id = int.Parse(el.Attribute("id").Value);
            int cost = int.Parse(el.Attribute("cost").Value);
            int duration = int.Parse(el.Attribute("duration").Value);
            // An unrecognised costType string leaves the price in gold instead of failing.
            CostType ct = CostType.gold;
            string sCostType = el.Attribute("costType").Value;
            if (sCostType == "gold")
                ct = CostType.gold;
            else if (sCostType == "diamond")
                ct = CostType.diamond;
            else if (sCostType == "darkCrystal")
                ct = CostType.darkCrystal;
            int cost2 = int.Parse(el.Attribute("cost2").Value);
            PlaneUnlockType unT = (PlaneUnlockType)Enum.Parse(typeof(PlaneUnlockType), el.Attribute("unlockType").Value);
            string unlockArg = el.Attribute("unlockArg").Value;
            int temp = 0;
            object unArg = unlockArg;
            // A numeric unlockArg is stored as a boxed int; anything else stays the raw string.
            // For example, "12" becomes 12 and "abc" stays a string. IsPlaneUnlocked casts it back
            // to int, so starNum, level and medal planes need a numeric argument.
            if (int.TryParse(unlockArg, out temp))
            {
                unArg = temp;
            }
            int advP = int.Parse(el.Attribute("advPay").Value);
            float scale = float.Parse(el.Attribute("scale").Value, CultureInfo.InvariantCulture);
            float modelScale = float.Parse(el.Attribute("modelScale").Value, CultureInfo.InvariantCulture);
            string[] pos = el.Attribute("pos").Value.ToString().Split(',');
            Vector3 posValue = Vector3.zero;
            // Needs exactly three comma-separated values. Any other count logs an error and leaves
            // the offset at zero, while a non-number among three values still makes float.Parse
            // throw.
            if (pos.GetLength(0) == 3)
            {
                posValue = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), float.Parse(pos[2], CultureInfo.InvariantCulture));
            }
            else
            {
                MyDebug.Debug.LogError("PlaneEtcInfo pos is error!");
            }

            TechnologPriceSys tps = (TechnologPriceSys)Enum.Parse(typeof(TechnologPriceSys), el.Attribute("tps").Value);
            PlaneEtcInfo info = new PlaneEtcInfo();
            info.Name = name;
            info.Id = id;
            info.Category = pCat;
            info.Cost = new Cost(ct, cost);
            info.UnlockType = unT;
            info.UnlockArg = unArg;
            info.AdvPayDiamond = advP;
            info.Scale = scale;
            info.Duration = duration;
            info.ModelScale = modelScale;
            info.Pos = posValue;
            info.TechPriceSys = tps;
            info.ActivityCost = cost2;
            // The tag drives CanBePush, CanDisplayInHangarBeforeOwn and IsStorePushPlane on the
            // info object.
            info.SetTag(int.Parse(el.Attribute("tag").Value));

            dataList.Add(info);
            planeNames[i] = name;

            // Only the first plane in the file becomes the basic plane.
            if (this.basicPlaneInfo == null)
                this.basicPlaneInfo = info;

            ++i;
        }
    }

    /// <summary>
    /// 获取基础飞机的名字
    /// </summary>
    /// <returns></returns>
    public string GetBasicPlane()
    {
        // Needs at least one loaded plane, because basicPlaneInfo stays null after an empty
        // config.
        return this.basicPlaneInfo.Name;
    }

    /// <summary>
    /// Linear search by name. With duplicate names the earliest entry wins, and an unknown name
    /// gives null.
    /// </summary>
    public PlaneEtcInfo GetPlaneEtcInfo(string planeName)
    {
        PlaneEtcInfo info = null;
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].Name == planeName)
            {
                info = dataList[i];
                break;
            }
        }

        return info;
    }

    /// <summary>
    /// Same search keyed by Id, with the same first-match and null rules.
    /// </summary>
    public PlaneEtcInfo GetPlaneEtcInfo(int planeID)
    {
        PlaneEtcInfo info = null;
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].Id == planeID)
            {
                info = dataList[i];
                break;
            }
        }

        return info;
    }

    /// <summary>
    /// 是否是推送飞机
    /// </summary>
    public bool IsPushPlane(string _planeName)
    {
        // Push planes are those in categories X, X2, X3 or X4. The name must be configured,
        // because info is used directly.
        PlaneEtcInfo info = GetPlaneEtcInfo(_planeName);
        if (info.Category == PlaneCategory.X || info.Category == PlaneCategory.X2 || info.Category == PlaneCategory.X3 || info.Category == PlaneCategory.X4)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 判断指定名称飞机是否合法
    /// </summary>
    public bool IsValidPlane(string planeName)
    {
        PlaneEtcInfo info = GetPlaneEtcInfo(planeName);
        if (info != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取飞机级别
    /// </summary>
    public PlaneCategory GetPlaneCategory(string _planeName)
    {
        PlaneEtcInfo info = GetPlaneEtcInfo(_planeName);
        if (info != null)
        {
            return info.Category;
        }
        // An unknown name logs an error and returns None. GetPlaneModelScale and GetPlanePos below
        // follow the same pattern, returning 1 and zero.
        MyDebug.Debug.LogError(_planeName + " not config!");
        return PlaneCategory.None;
    }

    /// <summary>
    /// 获取飞机名称
    /// </summary>
    public string GetPlaneName(int _planeID)
    {
        PlaneEtcInfo info = GetPlaneEtcInfo(_planeID);
        if (info != null)
        {
            return info.Name;
        }

        MyDebug.Debug.LogError(_planeID + " not config!");
        return string.Empty;
    }

    /// <summary>
    /// 获取相同解锁类型的前一架飞机，没有则返回自身
    /// </summary>
    /// <returns>plane name</returns>
    public string FindPreSameUnlockTypePlane(string _planeName)
    {
        // Starts from the plane's own name, so a plane that isn't found, or has no earlier match,
        // returns itself. The loop runs from the end of the list: first it finds the plane, then
        // it keeps moving toward the start for the nearest earlier plane with the same unlock type
        // that is not a store push plane. Example: for the list P1(level), P2(starNum), P3(level),
        // asking for P3 skips P2 and returns P1.
        string preName = _planeName;
        bool findSelf = false;
        PlaneUnlockType unlockType = PlaneUnlockType.level;
        for (int i = dataList.Count - 1; i >= 0; i--)
        {
            if (findSelf == false)
            {
                if (dataList[i].Name == _planeName)
                {
                    unlockType = dataList[i].UnlockType;
                    findSelf = true;
                }
            }
            else
            {
                if (dataList[i].UnlockType == unlockType && dataList[i].IsStorePushPlane == false)
                {
                    preName = dataList[i].Name;
                    break;
                }
            }
        }

        return preName;
    }

    /// <summary>
    /// 飞机模型放大系数
    /// </summary>
    public float GetPlaneModelScale(string _planeName)
    {
        PlaneEtcInfo info = GetPlaneEtcInfo(_planeName);
        if (info != null)
        {
            return info.ModelScale;
        }
        MyDebug.Debug.LogError(_planeName + " not config!");
        return 1f;
    }

    /// <summary>
    /// 飞机在机库中位置偏移 Vector3(x, y, z)
    /// </summary>
    public Vector3 GetPlanePos(string _planeName)
    {
        PlaneEtcInfo info = GetPlaneEtcInfo(_planeName);
        if (info != null)
        {
            return info.Pos;
        }
        MyDebug.Debug.LogError(_planeName + " not config!");
        return Vector3.zero;
    }

    /// <summary>
    /// 是否可以预购飞机
    /// </summary>
    public bool CanAdvanceBuy(string _planeName)
    {
        bool isOk = false;
        PlaneEtcInfo info = GetPlaneEtcInfo(_planeName);
        // Medal planes can never be bought in advance. Any other plane qualifies if it is the
        // first of its unlock type (the search returned its own name) or if the player already
        // owns the preceding plane of that type.
        if (info.UnlockType != PlaneUnlockType.medal)
        {
            string preName = FindPreSameUnlockTypePlane(_planeName);
            if (!String.IsNullOrEmpty(preName))
            {
                if (_planeName == preName)
                {
                    isOk = true;
                }
                else
                {
                    isOk = Singleton<PlaneRecordMgr>.inst.ContainsPlane(preName);
                }
            }
        }

        return isOk;
    }

    /// <summary>
    /// 飞机是否解锁
    /// </summary>
    public bool IsPlaneUnlocked(string _planeName)
    {
        PlaneEtcInfo info = GetPlaneEtcInfo(_planeName);
        bool isUnlock = false;

        // UnlockArg is unboxed as int for each handled type. For medal planes, season points count
        // unless they are negative, in which case overall VS points are used. Unlock types not
        // listed here report locked.
        switch (info.UnlockType)
        {
            case PlaneUnlockType.starNum:
                int unlockStarNum = (int)info.UnlockArg;
                if (CareerRecordMgr.Inst.GetTotalStar() >= unlockStarNum)
                    return true;
                break;
            case PlaneUnlockType.level:
                int levelNeed = (int)info.UnlockArg;
                if (UserProfile.inst.Level >= levelNeed)
                {
                    isUnlock = true;
                }
                break;
            case PlaneUnlockType.medal:
                int medalNeed = (int)info.UnlockArg;
                int medalNum = UserProfile.inst.SeasonVSPoint < 0 ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint;
                if (medalNum >= medalNeed)
                {
                    isUnlock = true;
                }
                break;
        }

        return isUnlock;
    }

    /// <summary>
    /// 得到飞机购买信息
    /// </summary>
    /// <param name="planeName">飞机名称</param>
    /// <param name="flag">返回值 0-不可购买 1-可以购买 2-可以预购</param>
    /// <param name="cost">花费</param>
    public void GetPurchaseInfo(string planeName, ref int flag, ref Cost cost)
    {
        // Sets the flag in priority order. Push-category planes are always buyable at list price
        // (1). Locked planes are offered for advance purchase at AdvPayDiamond diamonds if
        // CanAdvanceBuy allows (2); otherwise the flag stays 0 and cost is left untouched.
        // Unlocked planes are buyable at list price (1).
        PlaneEtcInfo info = GetPlaneEtcInfo(planeName);
        flag = 0;
        if (IsPushPlane(planeName))
        {
            cost.SetValue(info.Cost.CostType, info.Cost.CostValue);
            flag = 1;
        }
        else if (!IsPlaneUnlocked(planeName))
        {
            if (CanAdvanceBuy(planeName))
            {
                cost.SetValue(CostType.diamond, info.AdvPayDiamond);
                flag = 2;
            }
        }
        else
        {
            cost.SetValue(info.Cost.CostType, info.Cost.CostValue);
            flag = 1;
        }
    }

    /// <summary>
    /// 得到已解锁的所有飞机
    /// </summary>
    public List<string> GetCurrentUnlockedAndOwnedPlane()
    {
        // Store push planes and push-category planes are left out. Every other plane is included
        // if it is unlocked or already owned, in file order.
        List<string> unlockedList = new List<string>();
        for (int i = 0; i < this.dataList.Count; i++)
        {
            PlaneEtcInfo info = this.dataList[i];
            if (info.IsStorePushPlane)
                continue;

            string name = info.Name;
            if (false == IsPushPlane(name))
            {
                if (this.IsPlaneUnlocked(name))
                {
                    unlockedList.Add(name);
                }
                else if (Singleton<PlaneRecordMgr>.inst.ContainsPlane(name))
                {
                    unlockedList.Add(name);
                }
            }
        }

        return unlockedList;
    }

    /// <summary>
    /// 得到指定级别的飞机
    /// </summary>
    public List<string> GetPlaneList(PlaneCategory _category)
    {
        List<string> list = new List<string>();
        for (int i = 0; i < dataList.Count; i++)
        {
            PlaneEtcInfo info = dataList[i];
            if (info.Category == _category)
            {
                list.Add(info.Name);
            }
        }
        return list;
    }

    /// <summary>
    /// 得到所有飞机
    /// </summary>
    public List<string> GetPlaneList()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < dataList.Count; i++)
        {
            PlaneEtcInfo info = dataList[i];
            list.Add(info.Name);
        }
        return list;
    }

    /// <summary>
    /// 得到指定级别的飞机
    /// </summary>
    public List<PlaneEtcInfo> GetPlaneEtcInfoList(PlaneCategory _category)
    {
        List<PlaneEtcInfo> list = new List<PlaneEtcInfo>();
        for (int i = 0; i < dataList.Count; i++)
        {
            PlaneEtcInfo info = dataList[i];
            if (info.Category == _category)
            {
                list.Add(info);
            }
        }
        return list;
    }

    /// <summary>
    /// 在指定限制之间，获取随机飞机列表
    /// </summary>
    public List<PlaneEtcInfo> GetPlaneEtcInfoList(PlaneCategory _lowCat, PlaneCategory _highCat, int _num)
    {
        List<PlaneEtcInfo> res = new List<PlaneEtcInfo>();

        PlaneCategory[] amongs = { PlaneCategory.B, PlaneCategory.A, PlaneCategory.S, PlaneCategory.X };
        foreach (var a in amongs)
        {
            // The product is zero or negative exactly when a lies between the two bounds
            // inclusive, by underlying enum value, whichever bound is larger. Only the four
            // categories in amongs can be candidates.
            if ((a - _lowCat) * (a - _highCat) <= 0)
            {
                res.AddRange(this.GetPlaneEtcInfoList(a));
            }
        }

        //如果飞机数目不足，则加入basic飞机
        while (res.Count < _num)
        {
            res.Add(this.basicPlaneInfo);
        }

        //随机取N架飞机
        for (int i = 0; i < _num; i++)
        {
            var temp = res[i];
            int randomIndex = UnityEngine.Random.Range(0, res.Count);
            res[i] = res[randomIndex];
            res[randomIndex] = temp;
        }

        List<PlaneEtcInfo> mR = new List<PlaneEtcInfo>();
        for (int i = 0; i < _num; i++)
            mR.Add(res[i]);

        //按Id从大到小排序
        mR.Sort(delegate (PlaneEtcInfo x, PlaneEtcInfo y) { return y.Id - x.Id; });

        return mR;
    }

    /// <summary>
    /// 根据概率，取多架飞机，飞机按照Id从大到小排序
    /// </summary>
    public List<PlaneEtcInfo> GetPlaneEtcInfoList(List<int> planeIDList, List<float> probList, int _num)
    {
        // RandomChoose picks _num ids weighted by probList, and each chosen id is then looked up
        // by Id.
        List<int> idList = RandomUtils.RandomChoose(planeIDList, probList, _num, false);
        List<PlaneEtcInfo> res = new List<PlaneEtcInfo>();
        for (int i = 0; i < idList.Count; i++)
        {
            int id = idList[i];
            res.Add(this.GetPlaneEtcInfo(id));
        }


        //按Id从大到小排序
        res.Sort(delegate (PlaneEtcInfo x, PlaneEtcInfo y) { return y.Id - x.Id; });

        return res;
    }
}
