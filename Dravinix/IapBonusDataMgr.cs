/*
 * Loads an XML table of reward levels, each with a level weight and a pool of items carrying a
 * weight and a category, and draws a bonus pack from it. GetRandomBonus seeds a generator, picks a
 * level by weight, filters the level's items, then draws items by weight without replacement.
 * After each draw, cannon and missile items get a random etc value, and the remaining items that
 * share the drawn item's non-empty category are dropped. The seed is persisted in the local user
 * profile under its own key, so draws repeat until RemoveRandomIapBonusRecord deletes it.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System;

public class IapBonusDataMgr : DataMgrSingleton<IapBonusDataMgr>
{
    const string TEMP_KEY = "IapBonusSeed";
    Random randomEnvr;

    Dictionary<int, int> randomProb = new Dictionary<int, int>();
    Dictionary<int, List<BonusItem>> randomDailyBonus = new Dictionary<int, List<BonusItem>>();

    protected override void LoadConfig()
    {
        LoadBonus();
    }


    private void LoadBonus()
    {
        randomDailyBonus.Clear();
        randomProb.Clear();
        var xml = ConfigDataHelper.ReadFileContent("iapBonus");
        XDocument xmlDoc = XDocument.Parse(xml);
        foreach (XElement levelNode in xmlDoc.Root.Elements())
        {
            int level = int.Parse(levelNode.Attribute("level").Value);
            int prob = int.Parse(levelNode.Attribute("prob").Value);
            // A repeated level makes Dictionary.Add throw and aborts the load.
            randomProb.Add(level, prob);
            var bonusList = new List<BonusItem>();
            foreach (XElement bonusNode in levelNode.Elements())
            {
                BonusItem item = new BonusItem();
                item.id = bonusNode.Attribute("id").Value;
                item.dbType = (BonusType)Enum.Parse(typeof(BonusType), bonusNode.Attribute("type").Value);
                item.amount = int.Parse(bonusNode.Attribute("amount").Value);
                item.prob = int.Parse(bonusNode.Attribute("prob").Value);
                // Unlike etc in the daily loader, cat is read without a null check, so every item
                // element needs a cat attribute.
                item.cat = bonusNode.Attribute("cat").Value;

                bonusList.Add(item);
            }
            randomDailyBonus[level] = bonusList;
        }
    }

    int GetRandomLevel()
    {
        // Level 1 is returned when no level is hit, such as when all level weights are zero.
        int level = 1;
        int totalWeight = 0;
        foreach (var weight in randomProb.Values)
        {
            totalWeight += weight;
        }
        // Relies on randomEnvr having been seeded by GenerateRandomEnvr first.
        int random = randomEnvr.Next(0, totalWeight);
        foreach (var data in randomProb)
        {
            if (random < data.Value)
            {
                level = data.Key;
                break;
            }
            else
            {
                random -= data.Value;
            }
        }
        return level;
    }

    /// <summary>
    /// 产生随机礼包
    /// </summary>
    /// <param name="cnt">礼包内物品数</param>
    /// <param name="ignoreCrystal">是否忽略菠菜碎片等物品</param>
    /// <param name="level">ref，输入参数无效，记录等级</param>
    /// <returns></returns>
    public List<BonusItem> GetRandomBonus(int cnt, bool ignoreCrystal, ref int level)
    {
        GenerateRandomEnvr();
        level = GetRandomLevel();
        var srcList = randomDailyBonus[level];
        // The working pool is a separate list, so the RemoveAt calls below shrink only the pool,
        // not the configured level list.
        var bonusSrcList = new List<BonusItem>();
        var bonusList = new List<BonusItem>();
        for(int i = 0; i < srcList.Count; i++)
        {
            var item = srcList[i];
            if (ignoreCrystal && (item.dbType == BonusType.powerFragment || item.dbType == BonusType.powerShard
                || item.dbType == BonusType.powerCrystal))
            {
                continue;
            }
            bonusSrcList.Add(item.Clone());
        }

        //数量限制，保证不超过奖励的类型
        if(cnt > bonusSrcList.Count)
        {
            cnt = bonusSrcList.Count;
        }

        //随机选取
        int getCount = 0;
        // Each round rolls against the current pool total; for weights [4,6] and a roll of 7, 7<4
        // fails, the roll drops to 3, and 3<6 picks the second item.
        while (getCount < cnt)
        {
            int totalWeight = 0;
            foreach (var weight in bonusSrcList)
            {
                totalWeight += weight.prob;
            }
            BonusItem bonusItem = null;
            int random = randomEnvr.Next(0, totalWeight);
            for (int i = 0; i < bonusSrcList.Count; i++)
            {
                if (random < bonusSrcList[i].prob)
                {
                    bonusItem = bonusSrcList[i];
                    bonusList.Add(bonusItem);
                    bonusSrcList.RemoveAt(i);
                    getCount++;
                    break;
                }
                else
                {
                    random -= bonusSrcList[i].prob;
                }
            }

            if(bonusItem != null)
            {
                if(bonusItem.dbType == BonusType.cannon || bonusItem.dbType == BonusType.missile)
                {
                    bonusItem.etc = randomEnvr.Next(2, 6).ToString();//2-5 nPower
                }
            }

            // With items A(cat x), B(cat x) and C(cat y), drawing A removes B, so at most one item
            // per non-empty category ends up in the pack.
            if(bonusItem != null && !string.IsNullOrEmpty(bonusItem.cat))
            {
                // The index advances only when nothing is removed, because RemoveAt shifts the
                // next item into position i.
                for(int i = 0; i < bonusSrcList.Count; )
                {
                    if (bonusSrcList[i].cat == bonusItem.cat)
                    {
                        bonusSrcList.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }                
            }

            // The loop can end before reaching cnt once the cat removals have emptied the pool,
            // or when only zero-weight candidates remain.
            if(bonusSrcList.Count < 1 || bonusItem == null)
            {
                break;
            }
        }
        return bonusList;
    }

    /// <summary>
    /// 生成随机种子
    /// </summary>
    void GenerateRandomEnvr()
    {
        var date = System.DateTime.Now;
        // Uses the same seconds-in-year formula as the daily bonus, but stores the result under
        // this class's own key, so the two seeds are independent.
        int seed = date.Second + date.Minute * 60 + date.Hour * 60 * 60 + date.DayOfYear * 24 * 60 * 60;
        if (MonoSingleton<LocalUserProfileManager>.inst.HasKey(TEMP_KEY))
        {
            seed = MonoSingleton<LocalUserProfileManager>.inst.GetInt(TEMP_KEY, seed);
        }
        MonoSingleton<LocalUserProfileManager>.inst.SetInt(TEMP_KEY, seed);
        randomEnvr = new System.Random(seed);
    }

    /// <summary>
    /// 移除随机抽取种子记录
    /// </summary>
    public void RemoveRandomIapBonusRecord()
    {
        // Once the key is gone, the next GetRandomBonus seeds from the current time.
        MonoSingleton<LocalUserProfileManager>.inst.DeleteKey(TEMP_KEY);
    }
}
