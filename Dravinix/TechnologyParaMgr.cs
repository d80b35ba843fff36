/*
 * Stores per-level values for one technology parameter and sums them across a player's upgraded
 * technologies. TechnologyPara maps a level to a value from its list. TechnologyParaWrapper
 * builds, once in its constructor, a total for each TechParaType from a map of technology IDs to
 * levels, using TechnologyAttrMgr; after that it only answers reads.
 */
using System;
using System.Collections.Generic;

public class TechnologyPara
{
    TechParaType techParaType;
    List<float> attrList;

    public TechnologyPara(TechParaType techParaType, List<float> attrList)
    {
        this.techParaType = techParaType;
        this.attrList = attrList;
    }

    public TechParaType TechParaType
    {
        get
        {
            return techParaType;
        }
    }

    public List<float> AttrList
    {
        get
        {
            return attrList;
        }
    }

    public override string ToString()
    {
        return string.Format("[TechnologyPara: techParaType={0}, attrList={1}]", techParaType, MiniJSON.Json.Serialize(attrList));
    }

	/// <summary>
	/// Levels are 1-based: 0 or below gives 0, and levels past the end repeat the last value. With
	/// [0.1, 0.2, 0.3], level 2 gives 0.2 and level 5 gives 0.3. A positive level needs a non-empty
	/// list.
	/// </summary>
	public float GetAttr(int level)
	{
		float value = 0;

		if(level > 0)
		{
			if(level <= this.attrList.Count)
			{
				value = this.attrList[level - 1];
			}
			else
			{
				value = this.attrList[this.attrList.Count - 1];
			}
		}

		return value;
	}
}

public class TechnologyParaWrapper
{
    private Dictionary<TechParaType, float> attrDic = new Dictionary<TechParaType, float>();

    /// <summary>
    /// Keys are technology IDs as strings and values are their levels; levels of 0 or less are
    /// skipped. Each ID with a positive level must exist in TechnologyAttrMgr. Values of the same
    /// parameter type add up, e.g. 0.2 from one technology and 0.05 from another give 0.25.
    /// </summary>
    public TechnologyParaWrapper(Dictionary<string, int> currentTechnology)
    {
        attrDic.Clear();

        if (currentTechnology != null)
        {
            foreach(var kv in currentTechnology)
            {
                int techLevel = kv.Value;
                if (techLevel > 0)
                {
                    int techId = int.Parse(kv.Key);
                    var techAttr = DataMgrSingleton<TechnologyAttrMgr>.Inst.GetTechnologyAttr(techId);
                    foreach (var techPara in techAttr.DataList)
                    {
                        var techParaType = techPara.TechParaType;
                        var attr = techPara.GetAttr(techLevel);
                        if (attrDic.ContainsKey(techParaType))
                        {
                            attrDic[techParaType] += attr;
                        }
                        else
                        {
                            attrDic[techParaType] = attr;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A parameter type that no upgraded technology provides reads as 0.
    /// </summary>
    public float GetAttrOrDefault(TechParaType techParaType)
    {
        if (attrDic.ContainsKey(techParaType))
        {
            return attrDic[techParaType];
        }
        return 0;
    }

    public override string ToString()
    {
        return string.Format("[TechnologyParaWrapper: attrDic={0}]", MiniJSON.Json.Serialize(attrDic));
    }
}
