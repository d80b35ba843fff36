/*
 * Holds one map's cloud settings: lists of Vector3 keyed by TerrainCloudAttr plus a single color
 * under colorAttr, and converts them to and from text. The string constructor parses each
 * attribute value, and Serialize writes them back in the same formats into a JSON object keyed by
 * attribute name. Vector lists use "|" between vectors and "," between components; colors use tabs
 * between r, g, b and a.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Globalization;

//地图云类 封装地图云参数字典
public class TerrainCloudParam
{
    //粒子属性
    private Dictionary<TerrainCloudAttr, Dictionary<string, Vector3>> attr
        = new Dictionary<TerrainCloudAttr, Dictionary<string, Vector3>>();

    //三层粒子颜色
    private Color cloudColor = Color.white;
    //构造函数
    public TerrainCloudParam(Dictionary<TerrainCloudAttr, string> _attr)
    {
        foreach(KeyValuePair<TerrainCloudAttr, string> pair in _attr)
        {
            //除颜色外将字符串转换成Dictionary 保存到attr中
            if (pair.Key != TerrainCloudAttr.colorAttr)
            {
                // Each value becomes a dictionary keyed "0", "1", ... by position; the color entry
                // never goes into attr.
                attr.Add(pair.Key, StringToVector3Dic(pair.Value));
            }
            else
            {
                cloudColor = ParseColor(pair.Value);
            }
        }
    }

    public TerrainCloudParam(Dictionary<TerrainCloudAttr, Dictionary<string, Vector3>> attr, Color color)
    {
        // The caller's dictionary is stored as is, not copied, so later changes to it show here.
        this.attr = attr;
        this.cloudColor = color;
    }

    //获得某种属性
    public Dictionary<string, Vector3> getAttrList(TerrainCloudAttr attrname)
    {
        if (attr.ContainsKey(attrname))
        {
            return attr[attrname];
        }

        // A missing attribute is logged and returns null, so callers must check the result.
        MyDebug.Debug.LogError("the attrname " + attrname.ToString() + " is not exist!!!");
        return null;
    }

    //获得三层粒子颜色
    public Color getCloudColor()
    {
        return cloudColor;
    }
    
    //序列化
    public string Serialize()
    {
        //获得粒子属性的字符串字典
        Dictionary<string, string> objDic = new Dictionary<string, string>();
        foreach (KeyValuePair<TerrainCloudAttr, Dictionary<string, Vector3>> dicItem in attr)
        {
            // Only the vector values are written; their keys are dropped, and parsing later
            // rebuilds them as position indices.
            objDic.Add(dicItem.Key.ToString(), Vector3DicToString(dicItem.Value));
        }
        //将颜色也加入
        objDic.Add(TerrainCloudAttr.colorAttr.ToString(), ColorToString(cloudColor));
        return MiniJSON.Json.Serialize(objDic);
    }


    #region private
    private string Vector3DicToString(Dictionary<string, Vector3> dic)
    {
        StringBuilder sb = new StringBuilder();

        foreach (KeyValuePair<string, Vector3> pair in dic)
        {
            sb.Append(Vector3ToString(pair.Value));
            sb.Append("|");
        }
        // Removes the trailing "|" left after the last vector, so "1,2,3|4,5,6|" becomes
        // "1,2,3|4,5,6".
        sb.Remove(sb.Length - 1, 1);
        return sb.ToString();
    }

    private Dictionary<string, Vector3> StringToVector3Dic(string json)
    {
        Dictionary<string, Vector3> dic = new Dictionary<string, Vector3>();

        // Example: "1,2,3|4,5,6" gives {"0": (1,2,3), "1": (4,5,6)}.
        string[] strs = json.Split('|');

        for (int i = 0, length = strs.Length; i < length; i++)
        {
            dic.Add(i.ToString(), ParseVector3(strs[i]));
        }
        return dic;
    }

    //将Vector3变成string
    private string Vector3ToString(Vector3 v)
    {
        // float text uses the invariant culture so the comma split in ParseVector3 holds.
        return v.x.ToString(CultureInfo.InvariantCulture) + "," + v.y.ToString(CultureInfo.InvariantCulture) + "," + v.z.ToString(CultureInfo.InvariantCulture);
    }
    //string变成Vector3
    private Vector3 ParseVector3(string s)
    {
        string[] rr = s.Split(',');
        // Text without exactly three comma-separated parts becomes Vector3.zero; three parts that
        // are not numbers make float.Parse throw.
        if (rr.Length != 3)
        {
            return Vector3.zero;
        }
        Vector3 a = new Vector3(float.Parse(rr[0], CultureInfo.InvariantCulture), float.Parse(rr[1], CultureInfo.InvariantCulture), float.Parse(rr[2], CultureInfo.InvariantCulture));
        return a;
    }

    //将color变成string
    private string ColorToString(Color x)
    {
        return x.r.ToString(CultureInfo.InvariantCulture) + "\t" + x.g.ToString(CultureInfo.InvariantCulture) + "\t" + x.b.ToString(CultureInfo.InvariantCulture) + "\t" + x.a.ToString(CultureInfo.InvariantCulture);
    }

    //将string变成color
    private Color ParseColor(string s)
    {
        string[] rr = s.Split('\t');
        // Anything but four tab-separated parts falls back to white, the same default as the
        // field; "1\t0.5\t0\t1" gives r=1, g=0.5, b=0, a=1.
        if (rr.Length != 4)
        {
            return Color.white;
        }
        return new Color(float.Parse(rr[0], CultureInfo.InvariantCulture), float.Parse(rr[1], CultureInfo.InvariantCulture), float.Parse(rr[2], CultureInfo.InvariantCulture), float.Parse(rr[3], CultureInfo.InvariantCulture));
    }
    #endregion
}
