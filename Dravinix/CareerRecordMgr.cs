/*
 * Keeps, per game mode, a map from mission id to earned stars, filled by LoadRecord and updated by
 * RecordStarNum. GameModes values are first mapped to GameMode through CareerTaskMgr.ToGameMode,
 * so both GetStarNum overloads read the same entries. Stage results compare the career config's
 * task list against these stars. One shared instance is created lazily on first Inst access, and
 * after Reset the next access starts with no stars.
 */
using System.Collections.Generic;
using Dravinix;
using MiniJSON;

/// <summary>
/// The player's career stars: per mode, the stars of each mission, from the profile's career
/// records ("missionId": stars).
/// </summary>
public class CareerRecordMgr
{
    private static CareerRecordMgr _inst;

    public static CareerRecordMgr Inst
    {
        get { return _inst ?? (_inst = new CareerRecordMgr()); }
    }

    public static void Reset()
    {
        _inst = null;
    }

    private readonly Dictionary<GameMode, Dictionary<int, int>> stars = new Dictionary<GameMode, Dictionary<int, int>>();

    /// <summary>
    /// The career stage that the career page last showed; 0 until one is chosen.
    /// </summary>
    public int LastMissionId { get; set; }

    public void LoadRecord(GameModes gameMode, string record)
    {
        var missions = new Dictionary<int, int>();
        // A null record is parsed as an empty string. When the result is not a JSON object, the
        // mode still gets an empty map, replacing whatever it had before.
        var json = Json.Deserialize(record ?? string.Empty) as Dictionary<string, object>;
        if (json != null)
        {
            foreach (var pair in json)
                missions[int.Parse(pair.Key)] = System.Convert.ToInt32(pair.Value);
        }
        stars[CareerTaskMgr.ToGameMode(gameMode)] = missions;
    }

    public int GetStarNum(GameMode gameMode, int missionID)
    {
        Dictionary<int, int> missions;
        int num;
        // A missing mode or mission reads as 0 stars.
        return stars.TryGetValue(gameMode, out missions) && missions.TryGetValue(missionID, out num) ? num : 0;
    }

    public int GetStarNum(GameModes gameMode, int missionID)
    {
        return GetStarNum(CareerTaskMgr.ToGameMode(gameMode), missionID);
    }

    public void RecordStarNum(GameModes gameMode, int missionID, int starNum)
    {
        Dictionary<int, int> missions;
        var mode = CareerTaskMgr.ToGameMode(gameMode);
        if (!stars.TryGetValue(mode, out missions))
            stars[mode] = missions = new Dictionary<int, int>();
        missions[missionID] = starNum;
    }

    public int GetTotalStar()
    {
        int total = 0;
        foreach (var missions in stars.Values)
        {
            foreach (int num in missions.Values)
                total += num;
        }
        return total;
    }

    /// <summary>
    /// Boss missions with at least one star.
    /// </summary>
    public int GetCompleteBossCnt()
    {
        int count = 0;
        Dictionary<int, int> missions;
        if (stars.TryGetValue(GameMode.BOSS, out missions))
        {
            foreach (int num in missions.Values)
            {
                if (num > 0)
                    count++;
            }
        }
        return count;
    }

    /// <summary>
    /// The highest stage that the stars earned so far open.
    /// </summary>
    public int GetCurrentStage()
    {
        var cfg = CfgDataCollection.GetCareerCfgData();
        int total = GetTotalStar();
        int stage = 0;
        foreach (var task in cfg.TaskList)
        {
            // Taking the largest qualifying id makes task order irrelevant. With stage needs 0, 10
            // and 25 and a total of 12, the result is stage 2. If no stage's need is met, it stays
            // 0.
            if (task.StageID > stage && cfg.GetStageNeedStar(task.StageID) <= total)
                stage = task.StageID;
        }
        return stage;
    }

    /// <summary>
    /// Stages in which every mission has all its stars.
    /// </summary>
    public int GetPerfectCareerStage()
    {
        var perfect = new Dictionary<int, bool>();
        foreach (var task in CfgDataCollection.GetCareerCfgData().TaskList)
        {
            bool full = GetStarNum(task.MissionMode, task.MissionID) >= task.TaskList.Count;
            bool stagePerfect;
            // The first task of a stage sets the flag from its own fullness alone. Later tasks can
            // only keep it true or turn it false, so full, short, full gives true, false, false.
            perfect[task.StageID] = full && (!perfect.TryGetValue(task.StageID, out stagePerfect) || stagePerfect);
        }
        int count = 0;
        foreach (bool stagePerfect in perfect.Values)
        {
            if (stagePerfect)
                count++;
        }
        return count;
    }
}
