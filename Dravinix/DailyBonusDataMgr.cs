/*
 * Loads three daily-bonus configurations and draws rewards from them: a fixed XML list keyed by
 * day, a random XML table with a weight per bonus type and a weight per item, and a JSON schedule
 * of special bonuses with time windows. GetRandomDailyBonus seeds a generator, picks distinct
 * bonus types by weight without replacement, then picks one item by weight inside each chosen
 * type. The seed is stored in the local user profile and reused on every later draw, so repeated
 * draws give the same result until RemoveRandomDailyBonusRecord deletes it. GetSpecialDailyBonus
 * returns the first scheduled entry whose window contains the given timestamp.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System;
using System.Linq;

public class DailyBonusDataMgr : DataMgrSingleton<DailyBonusDataMgr>
{
    const string TEMP_KEY = "RandomDailyBonusSeed";
    Random randomEnvr;
    
    Dictionary<int, List<BonusItem>> fixedDailyBonus = new Dictionary<int, List<BonusItem>>();
    Dictionary<BonusType, int> randomProb = new Dictionary<BonusType, int>();
    Dictionary<BonusType, List<BonusItem>> randomDailyBonus = new Dictionary<BonusType, List<BonusItem>>();
    /// <summary>
    /// Starts at 0 and is only ever raised, to the largest day attribute met while loading fixed
    /// bonuses.
    /// </summary>
    int maxFixedDay = 0;
    public int MaxFixedDay { get { return maxFixedDay; } }
    // SpecialDailyBonus
    List<SpecialDailyBonus> specialDailyBonusList = new List<SpecialDailyBonus>();

    protected override void LoadConfig()
    {
        LoadFixedDailyBonus();
        LoadRandomBonus();
        LoadSpecialDailyBonus();
    }

    private void LoadFixedDailyBonus()
    {
        fixedDailyBonus.Clear();
        var xml = ConfigDataHelper.ReadFileContent("dailyBonusFixed");
        XDocument xmlDoc = XDocument.Parse(xml);
        // Each child element is one day; a repeated day attribute replaces the earlier list, and a
        // missing day, id, type or amount attribute throws out of the load.
        foreach (XElement rewardNode in xmlDoc.Root.Elements())
        {
            int day = int.Parse(rewardNode.Attribute("day").Value);
            if(maxFixedDay < day)
            {
                maxFixedDay = day;
            }
            var rewardList = new List<BonusItem>();
            foreach (XElement bonusNode in rewardNode.Elements())
            {
                BonusItem item = new BonusItem();
                item.id = bonusNode.Attribute("id").Value;
                // Enum.Parse throws if the type text is not a BonusType member name.
                item.dbType = (BonusType)Enum.Parse(typeof(BonusType), bonusNode.Attribute("type").Value);
                item.amount = int.Parse(bonusNode.Attribute("amount").Value);
                // The etc attribute is optional; when it is absent, etc keeps the value BonusItem
                // starts with.
                if (bonusNode.Attribute("etc") != null)
                {
                    item.etc = bonusNode.Attribute("etc").Value;
                }
                rewardList.Add(item);
            }
            fixedDailyBonus[day] = rewardList;
        }
    }

    private void LoadRandomBonus()
    {
        randomDailyBonus.Clear();
        randomProb.Clear();
        var xml = ConfigDataHelper.ReadFileContent("dailyBonusRandom");
        XDocument xmlDoc = XDocument.Parse(xml);
        foreach (XElement rewardNode in xmlDoc.Root.Elements())
        {
            var dbType = (BonusType)Enum.Parse(typeof(BonusType), rewardNode.Attribute("type").Value); ;
            int prob = int.Parse(rewardNode.Attribute("prob").Value);
            // Dictionary.Add throws on a repeated type, so two elements with the same type make
            // the random table load fail.
            randomProb.Add(dbType, prob);
            var rewardList = new List<BonusItem>();
            foreach (XElement bonusNode in rewardNode.Elements())
            {
                BonusItem item = new BonusItem();
                item.id = bonusNode.Attribute("id").Value;
                // Items take their bonus type from the parent element rather than from their own
                // attributes.
                item.dbType = dbType;
                item.amount = int.Parse(bonusNode.Attribute("amount").Value);
                item.prob = int.Parse(bonusNode.Attribute("prob").Value);
                if(bonusNode.Attribute("etc") != null)
                {
                    item.etc = bonusNode.Attribute("etc").Value;
                }
                rewardList.Add(item);
            }
            randomDailyBonus[dbType] = rewardList;
        }
    }

    private void LoadSpecialDailyBonus()
    {
        // One try covers the whole schedule, so a bad entry logs the exception and keeps the
        // entries parsed before it while skipping the rest.
        try
        {
            specialDailyBonusList.Clear();
            string source = ConfigDataHelper.ReadFileContent("dailyBonusSpecial");
            var rawData = MiniJSON.Json.Deserialize(source) as Dictionary<string, object>;
            foreach (var item in rawData)
            {
                SpecialDailyBonus scheduleBonus = new SpecialDailyBonus();
                scheduleBonus.id = item.Key;
                var config = item.Value as Dictionary<string, object>;
                scheduleBonus.tag = config["tag"].ToString();

                // The start and end texts go through DateTime.Parse and are then turned into Unix
                // timestamps, which are what IsInSpecialDate compares against.
                DateTime startDate = DateTime.Parse(config["start"].ToString());
                scheduleBonus.startTime = TimeManager.GetUnixTimeStamp(startDate);

                DateTime endDate = DateTime.Parse(config["end"].ToString());
                scheduleBonus.endTime = TimeManager.GetUnixTimeStamp(endDate);
                
                var bonusCfg = config["bonus"] as List<object>;
                foreach(var bonus in bonusCfg)
                {
                    var bonusInfo = bonus as Dictionary<string, object>;
                    BonusItem bonusItem = new BonusItem();
                    bonusItem.dbType = (BonusType)Enum.Parse(typeof(BonusType), bonusInfo["type"].ToString());
                    bonusItem.amount = int.Parse(bonusInfo["amt"].ToString());
                    // Here the etc key is required, so an entry without it throws
                    // KeyNotFoundException; special items get no id.
                    bonusItem.etc = bonusInfo["etc"].ToString();
                    scheduleBonus.bonusList.Add(bonusItem);
                }
                specialDailyBonusList.Add(scheduleBonus);
            }
        }
        catch (Exception ex)
        {
            MyDebug.Debug.Log(ex);
        }
    }

    public List<BonusItem> GetRandomDailyBonus(int cnt, bool ignoreCrystal)
    {
        // Must run before the two helpers below, since both draw from randomEnvr.
        GenerateRandomEnvr();
        var bonusList = new List<BonusItem>();
        var dbTypeList = GetRandomBonusType(cnt, ignoreCrystal);
        foreach (var dbType in dbTypeList)
        {
            // GetRandomItem returns null when a type's item weights sum to zero, so the result can
            // hold fewer items than types drawn.
            var item = GetRandomItem(dbType);
            if (item != null)
            {
                bonusList.Add(item);
            }
        }
        return bonusList;
    }

    public List<BonusItem> GetFixedDailyBonus(int day)
    {
        // The cached list itself is returned, so a caller that changes it changes the configured
        // day's rewards.
        if (fixedDailyBonus.ContainsKey(day))
        {
            return fixedDailyBonus[day];
        }
        else
        {
            // A day with no configured entry yields a new empty list.
            return new List<BonusItem>();
        }
    }

    List<BonusType> GetRandomBonusType(int cnt, bool ignoreCrystal)
    {
        //数量限制，保证不超过奖励的类型
        if(cnt > randomProb.Count)
        {
            cnt = randomProb.Count;
        }

        int totalCnt = 0;
        var result = new List<BonusType>();
        var weights = new List<int>();
        foreach(var data in randomProb)
        {
            // With ignoreCrystal, the three power types are left out of the candidate types
            // entirely.
            if(ignoreCrystal && (data.Key == BonusType.powerCrystal || data.Key == BonusType.powerFragment || data.Key == BonusType.powerShard))
            {
                continue;
            }
            result.Add(data.Key);
            weights.Add(data.Value);
            totalCnt++;
        }
        // A second cap is needed because filtering may leave fewer candidates than the first cap
        // allowed.
        if(cnt > result.Count)
        {
            cnt = result.Count;
        }
        var returnBonusType = new List<BonusType>();
        int getCount = 0;
        //随机选取
        while (getCount < cnt)
        {
            int totalWeight = 0;
            foreach(var w in weights)
            {
                totalWeight += w;
            }

            // If every remaining weight is zero, the loop stops early and returns fewer types than
            // cnt; a cnt of zero or less skips the loop and returns an empty list.
            if (totalWeight <= 0)
            {
                break;
            }
            // Next's upper bound is exclusive, so the roll lies in 0 to totalWeight-1 and always
            // falls inside some positive weight's slot.
            int random = randomEnvr.Next(0, totalWeight);
            for (int i = 0; i < result.Count; i++)
            {
                if (random < weights[i])
                {
                    returnBonusType.Add(result[i]);
                    result.RemoveAt(i);
                    weights.RemoveAt(i);
                    getCount++;
                    break;
                }
                else
                {
                    random -= weights[i];
                }
            }
        }
        return returnBonusType;
    }

    BonusItem GetRandomItem(BonusType dbType)
    {
        // Types passed in come from randomProb, and both dictionaries are filled from the same
        // element, so the lookup finds a list.
        var list = randomDailyBonus[dbType];
        int totalWeight = 0;
        foreach (var weight in list)
        {
            totalWeight += weight.prob;
        }
        BonusItem item = null;
        // With a total of zero, Next(0,0) returns 0, no item satisfies 0<prob, and null is
        // returned.
        int random = randomEnvr.Next(0, totalWeight);
        foreach (var value in list)
        {
            if (random < value.prob)
            {
                item = value;
                break;
            }
            else
            {
                random -= value.prob;
            }
        }
        return item;
    }

    /// <summary>
    /// 生成随机种子
    /// </summary>
    void GenerateRandomEnvr()
    {
        var date = System.DateTime.Now;
        // Counts seconds from the start of the year offset by one day; for example day 2 at
        // 01:00:05 gives 5 + 0 + 3600 + 172800 = 176405, well within int range.
        int seed = date.Second + date.Minute * 60 + date.Hour * 60 * 60 + date.DayOfYear * 24 * 60 * 60;
        // A stored seed wins over the time-based one, which is what makes repeated draws
        // identical.
        if(MonoSingleton<LocalUserProfileManager>.inst.HasKey(TEMP_KEY))
        {
            seed = MonoSingleton<LocalUserProfileManager>.inst.GetInt(TEMP_KEY, seed);
        }
        // Writing back keeps the first seed in place until the record is removed.
        MonoSingleton<LocalUserProfileManager>.inst.SetInt(TEMP_KEY, seed);
        randomEnvr = new System.Random(seed);
    }

    /// <summary>
    /// 移除随机抽取种子记录
    /// </summary>
    public void RemoveRandomDailyBonusRecord()
    {
        // After deletion, the next draw seeds from the current time and stores that new seed.
        MonoSingleton<LocalUserProfileManager>.inst.DeleteKey(TEMP_KEY);
    }

    /// <summary>
    /// 获取当前时间是否属于特殊时间，并取得记录
    /// </summary>
    /// <returns><c>true</c>是特殊时间 <c>false</c>不是特殊时间.</returns>
    /// <param name="nowUnixTimeStamp">Now unix time stamp.</param>
    /// <param name="specialDailyBonus">Special daily bonus.</param>
    public bool GetSpecialDailyBonus(double nowUnixTimeStamp, out SpecialDailyBonus specialDailyBonus)
    {
        bool isInSpecialDate = false;
        specialDailyBonus = null;
        // Entries are checked in load order, so when windows overlap the first loaded entry wins.
        foreach(var item in specialDailyBonusList)
        {
            if(item.IsInSpecialDate(nowUnixTimeStamp))
            {
                isInSpecialDate = true;
                specialDailyBonus = item;
                break;
            }
        }
        return isInSpecialDate;
    }
}
