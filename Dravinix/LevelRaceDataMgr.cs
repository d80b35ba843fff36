/*
 * Holds the level race configuration: reward rows for each race type from the levelRaceData XML,
 * an open flag for each race type, and five time offsets in seconds from the levelRaceDateLimit
 * JSON. LoadConfig fills the rows first and then the offsets. The lookup methods scan the row list
 * linearly. CalcBonus turns one row into parallel arrays of cost types and amounts, optionally
 * raising one amount by an extra bonus ratio. GetCurrentCareLevelRaceMode picks the normal or
 * double mode, first from the record managers and then by comparing server time with the week's
 * close offsets.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System;

public class LevelRaceDataMgr : DataMgrSingleton<LevelRaceDataMgr>
{
    /// <summary>
    /// Rows of all race types are kept together in file order, so lookups must match on both
    /// RaceType and Level.
    /// </summary>
    private List<LevelRaceData> dataList = new List<LevelRaceData>();
    /// <summary>
    /// Each offset comes from ReadTime, so a key missing from the JSON leaves its offset at 0.
    /// </summary>
    private int openOffsetSeconds;
    private int closeOffsetSeconds;
    private int openOffsetSecondsX2;
    private int closeOffsetSecondsX2;
    private int zoomOffsetSeconds;

    /// <summary>
    /// A race type that is absent from the file has no entry here, and IsOpen treats it as closed.
    /// </summary>
    Dictionary<LevelRaceType, bool> statusDic = new Dictionary<LevelRaceType, bool>();

    public List<LevelRaceData> DataList
    {
        get { return dataList; }
    }

    public int OpenOffsetSeconds
    {
        get
        {
            return openOffsetSeconds;
        }
    }

    public int CloseOffsetSeconds
    {
        get
        {
            return closeOffsetSeconds;
        }
    }

    public int OpenOffsetSecondsX2
    {
        get
        {
            return openOffsetSecondsX2;
        }
    }

    public int CloseOffsetSecondsX2
    {
        get
        {
            return closeOffsetSecondsX2;
        }
    }

    public int ZoomOffsetSeconds
    {
        get
        {
            return zoomOffsetSeconds;
        }
    }

    protected override void LoadConfig()
    {
        LoadLevelRaceData();
        LoadDateLimit();
    }

    private void LoadLevelRaceData()
    {
        // Both collections are cleared so that a reload replaces them. The offsets need no
        // clearing because LoadDateLimit overwrites them.
        dataList.Clear();
        statusDic.Clear();
        string txt = ConfigDataHelper.ReadFileContent("levelRaceData");
        XDocument xDoc = XDocument.Parse(txt);
        IEnumerable<XElement> raceTypeItems = from r in xDoc.Root.Elements() select r;
        foreach (var raceTypeXelem in raceTypeItems)
        {
            string typeStr = raceTypeXelem.Attribute("id").Value;
            // Enum.Parse throws if the id attribute is not a LevelRaceType name, and that aborts
            // the rest of the load.
            LevelRaceType type = (LevelRaceType)Enum.Parse(typeof(LevelRaceType), typeStr);
            // Only the exact string "1" opens the type. Any other value, including "true", closes
            // it.
            if (raceTypeXelem.Attribute("open").Value == "1")
            {
                statusDic[type] = true;
            }
            else
            {
                statusDic[type] = false;
            }
            IEnumerable<XElement> items = from r in raceTypeXelem.Elements() select r;
            foreach (var x in items)
            {
                int id = int.Parse(x.Attribute("id").Value);
                int exp = int.Parse(x.Attribute("exp").Value);
                int diamond = int.Parse(x.Attribute("diamond").Value);
                int gold = int.Parse(x.Attribute("gold").Value);
                int powerFragment = int.Parse(x.Attribute("powerFragment").Value);
                int powerShard = int.Parse(x.Attribute("powerShard").Value);
                int powerCrystal = int.Parse(x.Attribute("powerCrystal").Value);
                int repeatGold = int.Parse(x.Attribute("repeatGold").Value);
                int npcLimit = int.Parse(x.Attribute("npcLimit").Value);
                int time = int.Parse(x.Attribute("time").Value);
                // The planeList attribute is a comma-separated list of ids, so "3,7,12" gives [3,
                // 7, 12]. An empty entry, such as a trailing comma, makes int.Parse throw.
                string[] planeIdStrList = x.Attribute("planeList").Value.Split(new char[] { ',' });
                List<int> planeList = new List<int>();
                for (int i = 0; i < planeIdStrList.Length; i++)
                {
                    planeList.Add(int.Parse(planeIdStrList[i]));
                }

                LevelRaceData data = new LevelRaceData(type, id, diamond, gold, powerFragment, powerShard, powerCrystal, npcLimit, time, planeList);
                dataList.Add(data);
            }
        }
    }

    private void LoadDateLimit()
    {
        string txt = ConfigDataHelper.ReadFileContent("levelRaceDateLimit");
        Dictionary<string, object> rootDic = MiniJSON.Json.Deserialize(txt) as Dictionary<string, object>;
        openOffsetSeconds = ReadTime("open", rootDic);
        closeOffsetSeconds = ReadTime("close", rootDic);
        zoomOffsetSeconds = ReadTime("zoom", rootDic);
        openOffsetSecondsX2 = ReadTime("openX2", rootDic);
        closeOffsetSecondsX2 = ReadTime("closeX2", rootDic);
    }

    /// <summary>
    /// Converts the days, hours and minutes object under the key into seconds through
    /// TimeManager.CalcTotalSeconds. Each value is parsed from its string form, so JSON numbers are
    /// accepted. A missing key gives 0, but a present key that lacks any of the three fields
    /// throws.
    /// </summary>
    private int ReadTime(string key, Dictionary<string, object> rootDic)
    {
        int seconds = 0;
        if (rootDic.ContainsKey(key))
        {
            Dictionary<string, object> openDic = (Dictionary<string, object>)rootDic[key];
            seconds = TimeManager.CalcTotalSeconds(int.Parse(openDic["days"].ToString()),
                int.Parse(openDic["hours"].ToString()), int.Parse(openDic["minutes"].ToString()));
        }
        return seconds;
    }

    /// <summary>
    /// Returns the first row whose type and level both match, or null if no row matches.
    /// </summary>
    public LevelRaceData GetLevelRaceData(LevelRaceType raceType, int level)
    {
        LevelRaceData retData = null;
        foreach (var data in dataList)
        {
            if (data.RaceType == raceType && data.Level == level)
            {
                retData = data;
                break;
            }
        }
        return retData;
    }

    /// <summary>
    /// Returns 0 when the type has no rows.
    /// </summary>
    public int GetMaxLevel(LevelRaceType raceType)
    {
        int maxLevel = 0;
        foreach (var data in dataList)
        {
            if (data.RaceType == raceType)
            {
                if (data.Level > maxLevel)
                {
                    maxLevel = data.Level;
                }
            }
        }
        return maxLevel;
    }

    /// <summary>
    /// Maps each race type to the plane category with the same letter. Any other race type gives
    /// PlaneCategory.None.
    /// </summary>
    public PlaneCategory GetMatchCategory(LevelRaceType raceType)
    {
        PlaneCategory ret = PlaneCategory.None;
        switch (raceType)
        {
            case LevelRaceType.A:
                ret = PlaneCategory.A; break;
            case LevelRaceType.B:
                ret = PlaneCategory.B; break;
            case LevelRaceType.S:
                ret = PlaneCategory.S; break;
            case LevelRaceType.X:
                ret = PlaneCategory.X; break;
        }
        return ret;
    }

    public bool IsOpen(LevelRaceType raceType)
    {
        bool open = false;
        if (statusDic.ContainsKey(raceType))
        {
            open = statusDic[raceType];
        }
        return open;
    }

    /// <summary>
    /// Both ref arrays are replaced with five entries in a fixed order, and costVals[i] belongs to
    /// cTypes[i]. If no row exists for the type and level, data is null and reading its fields
    /// throws. For example, an extra bonus on gold with ratio 0.5 and a row gold of 200 gives 200 +
    /// (int)100 = 300. The cast truncates only the added part.
    /// </summary>
    public void CalcBonus(ref CostType[] cTypes, ref int[] costVals, LevelRaceExtraBonus extraBonus, LevelRaceType raceType, int level)
    {
        LevelRaceData data = LevelRaceDataMgr.Inst.GetLevelRaceData(raceType, level);
        cTypes = new CostType[] { CostType.diamond, CostType.gold, 
            CostType.powerFragment, CostType.powerShard, CostType.powerCrystal };
        costVals = new int[] { data.Diamond, data.Gold, 
            data.PowerFragment, data.PowerShard, data.PowerCrystal };
        if (extraBonus != null)
        {
            for (int i = 0; i < cTypes.Length; i++)
            {
                if (cTypes[i] == extraBonus.CostType)
                {
                    costVals[i] += (int)(costVals[i] * extraBonus.Ratio);
                }
            }
        }
    }

    /// <summary>
    /// A mode that the record managers report as open takes priority. Only otherwise is the mode
    /// derived from the weekly schedule.
    /// </summary>
    public GameModes GetCurrentCareLevelRaceMode()
    {
        GameModes levelRaceCareMode = LevelRaceRecordHelper.GetOpenLevelRaceMode();
        if (levelRaceCareMode != GameModes.NULL)
        {
            return levelRaceCareMode;
        }

        // Server time counts seconds from the Unix start and is shifted forward by the zoom offset
        // before it is compared with close times measured from the first day of the week.
        DateTime serverTime = TimeManager.UNIX_START.AddSeconds(MonoBehaviourSingleton<TimeManager>.inst.ServerTime + LevelRaceDataMgr.Inst.ZoomOffsetSeconds);
        DateTime finishDate = MonoBehaviourSingleton<TimeManager>.inst.WeekFirstDay.AddSeconds(CloseOffsetSeconds);
        // For example, with the normal close at 3 days and the double close at 5 days, a shifted
        // time of day 2 gives LEVEL_RACE, day 4 gives LEVEL_RACE_X2, and day 6 falls back to
        // LEVEL_RACE.
        if (serverTime <= finishDate)
        {
            levelRaceCareMode = GameModes.LEVEL_RACE;
        }
        else
        {
            DateTime x2FinishDate = MonoBehaviourSingleton<TimeManager>.inst.WeekFirstDay.AddSeconds(CloseOffsetSecondsX2);
            if (serverTime < x2FinishDate)
            {
                levelRaceCareMode = GameModes.LEVEL_RACE_X2;
            }
            else
            {
                levelRaceCareMode = GameModes.LEVEL_RACE;
            }
        }

        return levelRaceCareMode;
    }
}
