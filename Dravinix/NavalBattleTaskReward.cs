/// <summary>
/// What a naval subtask rewards.
/// </summary>
public class NavalBattleTaskReward
{
    public NavalBattleTaskRewardType rewardType;
    public int rewardAmount;
}
