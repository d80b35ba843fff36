using System.Collections.Generic;

/// <summary>
/// One level of a naval mission: its scene, the planes and wingmen allowed, and its subtasks.
/// </summary>
public class NavalBattleLevelBean
{
    public int level;
    public string sceneCode;
    public PlaneCategory planeCategory;
    public int maxWingmanAmt;
    public int minWingmanAmt;
    public List<NavalBattleSubtaskBean> subtaskList;

    public int SubtaskCnt
    {
        get { return subtaskList.Count; }
    }

    /// <summary>
    /// Subtasks count from 1.
    /// </summary>
    public NavalBattleSubtaskBean GetSubtaskBean(int index)
    {
        return subtaskList[index - 1];
    }
}
