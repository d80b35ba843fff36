using System.Collections.Generic;

/// <summary>
/// Rewards of a naval subtask: exp per destroyed battery and the task rewards.
/// </summary>
public class NavalBattleRewardBean
{
    public int cannonBatteryExp;
    public int missileBatteryExp;
    public List<NavalBattleTaskReward> taskRewardList = new List<NavalBattleTaskReward>();

    /// <summary>
    /// The reward listed first; null when the task has none.
    /// </summary>
    public NavalBattleTaskReward GetMajorReward()
    {
        return taskRewardList.Count > 0 ? taskRewardList[0] : null;
    }
}
