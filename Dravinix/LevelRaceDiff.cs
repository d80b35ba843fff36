/*
 * Pairs a difficulty id with a map of parameter values. GetAttrValueOrDefault reads one value and
 * treats a missing parameter as 0, and ToString serialises the map with MiniJSON.
 */
using System.Collections.Generic;

using MiniJSON;

public class LevelRaceDiff
{
    private int id;
    private Dictionary<ParameterType, float> attr = new Dictionary<ParameterType, float>();

    public LevelRaceDiff(int id, Dictionary<ParameterType, float> attr)
    {
        this.id = id;
        // The caller's dictionary itself is kept, so later changes to it show through Attr.
        this.attr = attr;
    }

    public Dictionary<ParameterType, float> Attr
    {
        get { return attr; }
    }

    public int Id
    {
        get { return id; }
    }

    public override string ToString()
    {
        return string.Format("[LevelRaceDiff: id={0}, attr={1}]", id, Json.Serialize(attr));
    }

    public float GetAttrValueOrDefault(ParameterType _pType)
    {
        if (attr.ContainsKey(_pType))
        {
            return attr[_pType];
        }
        return 0;
    }

}
