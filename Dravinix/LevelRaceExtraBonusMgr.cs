/*
 * Loads extra-bonus options from the levelRaceExtraBonus JSON into a list. The JSON is keyed by
 * numeric id, with type, ratio and prob fields for each option. GetExtraBonus finds an option by
 * id. GetExtraBonusWithSeed makes a weighted draw in which each option's prob is its weight, so
 * the same seed gives the same option while the list is unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class LevelRaceExtraBonusMgr : DataMgrSingleton<LevelRaceExtraBonusMgr>
{
    private List<LevelRaceExtraBonus> bonusList = new List<LevelRaceExtraBonus>();

    public List<LevelRaceExtraBonus> BonusList
    {
        get { return bonusList; }
    }

    protected override void LoadConfig()
    {
        LoadExtraBonus();
    }

    private void LoadExtraBonus()
    {
        string txt = ConfigDataHelper.ReadFileContent("levelRaceExtraBonus");
        Dictionary<string, object> rootDic = MiniJSON.Json.Deserialize(txt) as Dictionary<string, object>;
        bonusList.Clear();
        foreach (KeyValuePair<string, object> keyValue in rootDic)
        {
            int id = int.Parse(keyValue.Key);
            Dictionary<string, object> bonusDic = (Dictionary<string, object>)keyValue.Value;
            // An unknown type name makes Enum.Parse throw. A missing type, ratio or prob field
            // also throws.
            CostType costType = (CostType)Enum.Parse(typeof(CostType), bonusDic["type"].ToString());
            float ratio = float.Parse(bonusDic["ratio"].ToString());
            int prob = int.Parse(bonusDic["prob"].ToString());
            LevelRaceExtraBonus bonus = new LevelRaceExtraBonus(id, costType, ratio, prob);
            bonusList.Add(bonus);
        }
    }

    public LevelRaceExtraBonus GetExtraBonus(int id)
    {
        LevelRaceExtraBonus retBonus = null;
        foreach (var Bonus in bonusList)
        {
            if (Bonus.Id == id)
            {
                retBonus = Bonus;
                break;
            }
        }
        return retBonus;
    }

    /// <summary>
    /// For example, weights 50, 30 and 20 sum to 100, so randval is between 1 and 100. A draw of 65
    /// exceeds 50 and becomes 15, which then picks the second option. An empty list makes Next(0)
    /// return 0, the loop never runs, and null is returned.
    /// </summary>
    public LevelRaceExtraBonus GetExtraBonusWithSeed(int seed)
    {
        int probSum = 0;
        for (int i = 0; i < bonusList.Count; i++)
        {
            probSum += bonusList[i].Prob;
        }

        System.Random rand = new System.Random(seed);
        int randval = rand.Next(probSum) + 1;
        LevelRaceExtraBonus retBonus = null;
        for (int i = 0; i < bonusList.Count; i++)
        {
            if (randval <= bonusList[i].Prob)
            {
                retBonus = bonusList[i];
                break;
            }
            else
            {
                // If the remaining value is larger than the last weight, the last option is still
                // taken, so a non-empty list always yields an option.
                if (i == bonusList.Count - 1)
                {
                    retBonus = bonusList[i];
                }
                else
                {
                    randval -= bonusList[i].Prob;
                }
            }
        }
        return retBonus;
    }
}
