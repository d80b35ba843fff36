/*
 * Loads difficulty entries from the levelRaceDiff JSON into a list. The top-level keys are numeric
 * ids, and each value maps ParameterType names to numbers. Entries are added in the order in which
 * the parser enumerates the keys. GetDiff finds an entry by id, and GetDiffWithSeed picks one by
 * its position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelRaceDiffMgr : DataMgrSingleton<LevelRaceDiffMgr>
{
    private List<LevelRaceDiff> diffList = new List<LevelRaceDiff>();

    public List<LevelRaceDiff> DiffList
    {
        get { return diffList; }
    }

    protected override void LoadConfig()
    {
        LoadDiffcult();
    }

    private void LoadDiffcult()
    {
        string txt = ConfigDataHelper.ReadFileContent("levelRaceDiff");
        Dictionary<string, object> rootDic = MiniJSON.Json.Deserialize(txt) as Dictionary<string, object>;
        diffList.Clear();
        foreach (KeyValuePair<string, object> keyValue in rootDic)
        {
            int id = int.Parse(keyValue.Key);
            Dictionary<ParameterType, float> _attr = new Dictionary<ParameterType, float>();
            Dictionary<string, object> attrDic = (Dictionary<string, object>)keyValue.Value;
            foreach (KeyValuePair<string, object> keyValue2 in attrDic)
            {
                // An unknown parameter name makes Enum.Parse throw and stops the load.
                ParameterType pType = (ParameterType)Enum.Parse(typeof(ParameterType), keyValue2.Key);
                float value = float.Parse(keyValue2.Value.ToString());
                _attr[pType] = value;
            }
            LevelRaceDiff diff = new LevelRaceDiff(id, _attr);
            diffList.Add(diff);
        }
    }

    public LevelRaceDiff GetDiff(int id)
    {
        LevelRaceDiff retDiff = null;
        foreach (var diff in diffList)
        {
            if (diff.Id == id)
            {
                retDiff = diff;
                break;
            }
        }
        return retDiff;
    }

    /// <summary>
    /// The seed picks a list position, not an Id. For example, a seed of -7 becomes 7, and with 3
    /// entries it selects index 1. An empty list still indexes 0 and throws.
    /// </summary>
    public LevelRaceDiff GetDiffWithSeed(int seed)
    {
        int id = 0;
        if (seed < 0)
        {
            seed = Mathf.Abs(seed);
        }
        if (diffList.Count != 0)
        {
            id = seed % diffList.Count;
        }
        return diffList[id];
    }

}
