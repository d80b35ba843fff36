/*
 * Loads per-plane parameter values from an XML config and one reference value per parameter type
 * from a JSON config, and answers lookups by plane name. LoadConfig fills the plane table first
 * and the reference table second. The plane table takes each plane's Id from PlaneEtcInfoMgr.
 * ParseFloat is also used by other loaders for values that may carry a percent sign.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine.UI;

/// <summary>
/// 飞机参数
/// </summary>
public class PlaneParameterMgr : DataMgrSingleton<PlaneParameterMgr>
{
    private Dictionary<string, PlaneParameter> dataDic = new Dictionary<string, PlaneParameter>();

    //参数归一化映射
    private Dictionary<Dravinix.ParameterType, float> paraRelateRef = new Dictionary<Dravinix.ParameterType, float>();

    protected override void LoadConfig()
    {
        this.LoadplaneParameter();

        this.LoadRaraRelateRef();
    }

    private void LoadplaneParameter()
    {
        dataDic.Clear();
        string jsonData = ConfigDataHelper.ReadFileContent("planeParameter");
        XDocument root = XDocument.Parse(jsonData);
        Type paraEnumType = typeof(Dravinix.ParameterType);
        // Each child's element name is the plane name, and each grandchild's element name must be
        // a ParameterType member. A parameter repeated within one plane makes Dictionary.Add
        // throw, while a repeated plane name overwrites the earlier entry.
        foreach (var el in root.Root.Elements())
        {
            string name = el.Name.ToString();
            Dravinix.PlaneNature nature = (Dravinix.PlaneNature)Enum.Parse(typeof(Dravinix.PlaneNature), el.Attribute("nature").Value);

            Dictionary<Dravinix.ParameterType, float> pais = new Dictionary<Dravinix.ParameterType, float>();
            foreach (var pa in el.Elements())
            {
                string parName = pa.Name.ToString();
                float parValue = ParseFloat(pa.Attribute("value").Value);
                Dravinix.ParameterType pType = (Dravinix.ParameterType)Enum.Parse(paraEnumType, parName);
                pais.Add(pType, parValue);
            }

            // This table knows its planes by name; the plane info table gives the id.
            PlaneEtcInfo etcInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(name);
            // A plane missing from the plane info table gets Id 0.
            PlaneParameter info = new PlaneParameter(etcInfo != null ? etcInfo.Id : 0, nature, pais);
            dataDic[name] = info;
        }
    }

    private void LoadRaraRelateRef()
    {
        paraRelateRef.Clear();
        string jsonData = ConfigDataHelper.ReadFileContent("planeParaRelateRef");
        var dicR = Json.Deserialize(jsonData) as Dictionary<string, object>;
        foreach (var di in dicR)
        {
            Dravinix.ParameterType pType = (Dravinix.ParameterType)Enum.Parse(typeof(Dravinix.ParameterType), di.Key);
            // These values are parsed with the current culture, unlike the XML values, which use
            // the invariant culture.
            float val = float.Parse(di.Value.ToString());
            this.paraRelateRef[pType] = val;
        }
    }

    public static float ParseFloat(string _value)
    {
        float temp = 0f;
        // Null or empty input gives 0. For a value containing %, the parsed number is divided by
        // 100.
        if (!string.IsNullOrEmpty(_value))
        {
            if (_value.Contains("%"))
            {
                temp = float.Parse(_value.Replace('%', '\0'), System.Globalization.CultureInfo.InvariantCulture) / 100f;
            }
            else
            {
                temp = float.Parse(_value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        return temp;
    }

    /// <summary>
    /// 获得飞机数据
    /// </summary>
    public PlaneParameter GetPlaneParameter(string _planeName)
    {
        PlaneParameter info;
        dataDic.TryGetValue(_planeName, out info);
        return info;
    }

    //飞机未配置参数时返回0
    public float GetAttrValue(string _planeName, Dravinix.ParameterType _paraType)
    {
        PlaneParameter info = GetPlaneParameter(_planeName);
        return (info == null)? 0 : info.GetOffsetAttrOrDefault(_paraType);
    }

    public float GetRefVal(ParameterType _paraType)
    {
        return GetRefVal(PlaneParameter.ToDravinix(_paraType));
    }

    //未配置参考值时返回100
    public float GetRefVal(Dravinix.ParameterType _paraType)
    {
        float refV = 100;

        // TryGetValue writes 0 into refV on a miss, so the default of 100 has to be set again
        // here.
        if (!paraRelateRef.TryGetValue(_paraType, out refV))
            refV = 100;

        return refV;
    }
}
