using System.Collections.Generic;
using Dravinix;

/// <summary>
/// One career mission: its stage, mode and id, the stars needed to open it, and its subtasks.
/// </summary>
public class CareerTask
{
    public CareerTask(int stageID, GameMode missionMode, int missionID, int needStar, int difficulty, List<CareerSubtask> taskList)
    {
        StageID = stageID;
        MissionMode = missionMode;
        MissionID = missionID;
        NeedStar = needStar;
        Difficulty = difficulty;
        TaskList = taskList;
    }

    public int StageID { get; private set; }
    public GameMode MissionMode { get; private set; }
    public int MissionID { get; private set; }
    public int NeedStar { get; private set; }
    public int Difficulty { get; private set; }
    public List<CareerSubtask> TaskList { get; private set; }

    /// <summary>
    /// Position in the whole career, from 1; the config sets it after sorting.
    /// </summary>
    public int TaskIdx { get; set; }
}
