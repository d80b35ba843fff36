/*
 * Loads per-game-mode score weights from the "scoreCalculate" JSON object. The entry under key
 * "-1" is a header that names fields in column order. Every other key is a GameMode whose
 * comma-separated values are written by reflection into the ScoreCalculateSlot field named in the
 * same header column. ScoreCalculateSlot caches its public instance fields by name once, and both
 * the loader and ToString use that cache.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

public class ScoreCalculateSlot
{
    public float AliveTime = 0;
    public float TotalDamage = 0;
    public float Assist = 0;
    public float KillPlane = 0;
    public float Die = 0;
    public float KillBuild = 0;
    public float KillCannonBattery = 0;
    public float KillMisileBattery = 0;
    public float CaptureFlag = 0;
    public float ReturnFlag = 0;
    public float CompleteCaptureFlag = 0;
    /// <summary>
    /// Maps each field name to its FieldInfo; being static, it is not itself among the cached
    /// instance fields.
    /// </summary>
    public static Dictionary<string, FieldInfo> FieldInfos;

    static ScoreCalculateSlot()
    {
        // Only public instance fields are collected, so the header must use these exact,
        // case-sensitive names.
        var fields = typeof(ScoreCalculateSlot).GetFields(BindingFlags.Public | BindingFlags.Instance);
        FieldInfos = new Dictionary<string, FieldInfo>(fields.Length);
        foreach (var field in fields)
        {
            FieldInfos.Add(field.Name, field);
        }
    }

    public override string ToString()
    {
        StringBuilder info = new StringBuilder();
        foreach (var fieldInfo in FieldInfos.Values)
        {
            // Gives text such as "AliveTime : 0,Die : 1," with a trailing comma after every field.
            info.Append(fieldInfo.Name + " : " + fieldInfo.GetValue(this));
            info.Append(",");
        }
            
        return info.ToString();
    }
}

public class ScoreCalculateCfgData : Dravinix.TextCfgData
{
    public Dictionary<Dravinix.GameMode, ScoreCalculateSlot> ScoreCalculateData = new Dictionary<Dravinix.GameMode, ScoreCalculateSlot>(new GameModeComparer());

    public override string ConfigFileName
    {
        get 
        {
            return "scoreCalculate";
        }
    }

    protected override void Load(string cfgDataContent)
    {
        var root = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
        if (root != null)
        {
            ScoreCalculateData.Clear();
               
            // The "-1" row is the header row rather than a game mode, and the loop skips it.
            string filterKey = "-1";
            List<string> tableHeader = Dravinix.DataUtil.ParseStringList(root[filterKey].ToString(),',');
                
            foreach (var kv in root)
            {
                if (kv.Key != filterKey)
                {                    
                    // Enum.Parse accepts a member name or numeric text and throws
                    // ArgumentException on anything else.
                    Dravinix.GameMode key = (Dravinix.GameMode)Enum.Parse(typeof(Dravinix.GameMode), kv.Key);

                    var scoreCalculate = new ScoreCalculateSlot();

                    List<string> tableData = Dravinix.DataUtil.ParseStringList(kv.Value.ToString(), ',');
                        
                    for (int i = 0; i < tableData.Count;i++)
                    {
                        float value;
                        // InvariantCulture reads "1.5" the same way on every device locale, and an
                        // unparseable cell becomes 0.
                        if (!float.TryParse(tableData[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
                        {
                            value = 0;
                        }
                            
                        // Columns whose header names no field are ignored. For example, header
                        // "AliveTime,Die" with row "2,-1" sets AliveTime to 2 and Die to -1.
                        if (ScoreCalculateSlot.FieldInfos.ContainsKey(tableHeader[i]))
                        {
                            ScoreCalculateSlot.FieldInfos[tableHeader[i]].SetValue(scoreCalculate, value);
                        }
                    }
                        
                    // Add throws if the same mode is added twice.
                    ScoreCalculateData.Add(key, scoreCalculate);
                }
            }
        }
    }
}
