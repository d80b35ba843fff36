/*
 * Holds network and lag tuning values for the Photon layer, each with a hard-coded default and
 * exposed only through read-only properties. LoadConfig passes this instance to SetData, which
 * reads the "photonParam" XML text and overwrites matching private fields by reflection. Each
 * child element of the XML root names a field without its leading underscore, and its "type"
 * attribute picks the parser. Elements with no matching field or an unknown type are logged and
 * skipped, so those fields keep their defaults. DataTest logs every public property so the loaded
 * result can be checked.
 */
using System;
using UnityEngine;
using System.Xml.Linq;
using System.Reflection;
using System.Globalization;
using MyDebug;
using Debug = MyDebug.Debug;

public class PhotonParamMgr : DataMgrSingleton<PhotonParamMgr>
{
    /// <summary>
    /// Defaults that stay in effect for any field the config leaves out; field names must match XML
    /// element names exactly (case-sensitive, plus the leading underscore), so renaming a field
    /// silently stops it being configured.
    /// </summary>
    private bool _PvpEscapeSwitch = true;
    /// <summary>
    /// Thresholds fall from Huge (400) to Low (100); the gap fields below hold five values, one
    /// more than there are thresholds.
    /// </summary>
    private int _LagHuge = 400;
    private int _LagHigh = 300;
    private int _LagMiddle = 200;
    private int _LagLow = 100;
    private float _LagHugeGap = 0.2f;
    private float _LagHighGap = 0.2f;
    private float _LagMiddleGap = 0.182f;
    private float _LagLowGap = 0.1666f;
    private float _LagLittleGap = 0.1666f;

    /// <summary>
    /// Separate set of the same five gaps for 2V2, with its own defaults.
    /// </summary>
    private float _LagHugeGap2V2 = 0.2f;
    private float _LagHighGap2V2 = 0.2f;
    private float _LagMiddleGap2V2 = 0.2f;
    private float _LagLowGap2V2 = 0.2f;
    private float _LagLittleGap2V2 = 0.182f;

    private int _PlaneDelayedNumFloating = 6;
    private string _PhotonChina = "192.168.0.240";
    private string _PhotonAmerican = "192.168.0.240";
    private int _PauseLimits = 2;
    private float _MisRemoteSpeedUpMul = 3.5f;
    private float _PlanePosDelayMul = 1.05f;
    private float _PlanePosDelayEdge = 0.4f;
    private float _PlanePosDelayAffectMissile = 3f;
    private float _PlayLagMul = 0.001f;
    private float _RemotePlayDelayMul = 0.0012f;
    private bool _SpeedCheatOpen = true;
    private bool _MissileDamageLocal = true;

    public PhotonParamMgr()
    {
    }

    /// <summary>
    /// Getters only: the backing fields are written solely by SetData, through reflection.
    /// </summary>
    public bool PvpEscapeSwitch
    {
        get { return _PvpEscapeSwitch; }
    }

    public int LagHuge
    {
        get { return _LagHuge; }
    }

    public int LagHigh
    {
        get { return _LagHigh; }
    }

    public int LagMiddle
    {
        get { return _LagMiddle; }
    }

    public int LagLow
    {
        get { return _LagLow; }
    }

    public float LagHugeGap
    {
        get { return _LagHugeGap; }
    }

    public float LagHighGap
    {
        get { return _LagHighGap; }
    }

    public float LagMiddleGap
    {
        get { return _LagMiddleGap; }
    }

    public float LagLowGap
    {
        get { return _LagLowGap; }
    }

    public float LagLittleGap
    {
        get { return _LagLittleGap; }
    }

    public float LagHugeGap2V2
    {
        get { return _LagHugeGap2V2; }
    }

    public float LagHighGap2V2
    {
        get { return _LagHighGap2V2; }
    }

    public float LagMiddleGap2V2
    {
        get { return _LagMiddleGap2V2; }
    }

    public float LagLowGap2V2
    {
        get { return _LagLowGap2V2; }
    }

    public float LagLittleGap2V2
    {
        get { return _LagLittleGap2V2; }
    }

    public int PlaneDelayedNumFloating
    {
        get { return _PlaneDelayedNumFloating; }
    }

    public string PhotonChina
    {
        get { return _PhotonChina; }
    }

    public string PhotonAmerican
    {
        get { return _PhotonAmerican; }
    }

    public int PauseLimits
    {
        get { return _PauseLimits; }
    }

    public float MisRemoteSpeedUpMul
    {
        get { return _MisRemoteSpeedUpMul; }
    }

    public float PlanePosDelayMul
    {
        get { return _PlanePosDelayMul; }
    }

    public float PlanePosDelayEdge
    {
        get { return _PlanePosDelayEdge; }
    }

    public float PlanePosDelayAffectMissile
    {
        get { return _PlanePosDelayAffectMissile; }
    }

    public float PlayLagMul
    {
        get { return _PlayLagMul; }
    }

    public float RemotePlayDelayMul
    {
        get { return _RemotePlayDelayMul; }
    }

    public bool SpeedCheatOpen
    {
        get { return _SpeedCheatOpen; }
    }

    public bool MissileDamageLocal
    {
        get { return _MissileDamageLocal; }
    }

    protected override void LoadConfig()
    {
        SetData(this);
    }

    /// <summary>
    /// Static, but writes into the instance passed in, which LoadConfig supplies as this.
    /// </summary>
    private static void SetData(PhotonParamMgr tempInst)
    {
        string xmlData = ConfigDataHelper.ReadFileContent("photonParam");       
        // Malformed XML makes XDocument.Parse throw, and nothing here catches it, so the load
        // stops partway with earlier fields already set.
        XDocument xDoc = XDocument.Parse(xmlData);
        Type type = typeof(PhotonParamMgr);
        foreach (var element in xDoc.Root.Elements())
        {
            string valueStr = element.Value;
            // Example: <LagHuge type="int">450</LagHuge> gives fieldName "_LagHuge" and then int
            // 450 through the "int" case.
            string fieldName = "_" + element.Name.ToString();
            // Every element needs a type attribute; without one Attribute returns null and .Value
            // throws.
            string fieldType = element.Attribute("type").Value;
            // Instance plus both Public and NonPublic flags are needed because all the backing
            // fields are private.
            FieldInfo field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
            {
                // The type attribute must agree with the field's declared type; for example
                // "float" on an int field makes SetValue throw rather than convert.
                switch (fieldType)
                {
                    case "int":
                        // int.Parse and bool.Parse accept plain digits and "true"/"false" (any
                        // case); anything else throws.
                        field.SetValue(tempInst, int.Parse(valueStr));
                        break;
                    case "float":
                        // float.Parse uses the invariant culture, so "0.2" reads the same
                        // in every locale.
                        field.SetValue(tempInst, float.Parse(valueStr, CultureInfo.InvariantCulture));
                        break;
                    case "string":
                        field.SetValue(tempInst, valueStr);
                        break;
                    case "bool":
                        field.SetValue(tempInst, bool.Parse(valueStr));
                        break;
                    case "Vector3":
                        // Accepts "(1,2,3)" or "1,2,3": the parentheses are trimmed, then the
                        // comma split gives three floats; an empty value fails on valueStr[0], and
                        // fewer than three parts fails on data[2].
                        if (valueStr[0] == '(')
                        {
                            valueStr = valueStr.Trim(new char[] { '(', ')' });
                        }

                        string[] data = valueStr.Split(',');
                        Vector3 v = new Vector3(float.Parse(data[0], CultureInfo.InvariantCulture), float.Parse(data[1], CultureInfo.InvariantCulture), float.Parse(data[2], CultureInfo.InvariantCulture));
                        field.SetValue(tempInst, v);
                        break;

                    default:
                        // The field keeps its default and the loop carries on with the next
                        // element.
                        Debug.LogError(fieldType + " invalid type");
                        break;
                }
            }
            else
            {
                // The loop carries on with the next element.
                Debug.LogError(fieldName + " did not config");
            }
        }
    }

    public void DataTest()
    {
        Type type = typeof(PhotonParamMgr);
        // GetProperties with no flags returns only the public properties, which here mirror the
        // configured fields.
        PropertyInfo[] properties = type.GetProperties();
        foreach (var curProperty in properties)
        {
            Debug.Log(curProperty.Name + "  value:" + curProperty.GetValue(this, null));
        }
    }
}
