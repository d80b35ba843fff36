using System.Collections.Generic;

/// <summary>
/// The older achievements of the local RPC model: each UnlockAchievement call counts one step of
/// its type, and every achievement of the type whose condition the count reaches is unlocked and
/// waits for its reward. AchievementBadge is the number still waiting.
/// </summary>
public class AchievementManager : Singleton<AchievementManager>
{
    public int AchievementBadge;

    private readonly Dictionary<AchievementUnlockType, int> _counts = new Dictionary<AchievementUnlockType, int>();
    private readonly HashSet<string> _unlocked = new HashSet<string>();
    private readonly HashSet<string> _received = new HashSet<string>();

    public void UnlockAchievement(AchievementUnlockType type)
    {
        int count;
        _counts.TryGetValue(type, out count);
        _counts[type] = ++count;

        List<Achievement> list;
        if (!DataMgrSingleton<AchievementDataMgr>.Inst.AchievementData.TryGetValue(type, out list))
            return;
        foreach (var achievement in list)
        {
            if (count >= achievement.condition && _unlocked.Add(achievement.id))
                AchievementBadge++;
        }
    }

    /// <summary>
    /// True once per unlocked achievement; the caller pays the reward.
    /// </summary>
    public bool ReceiveAchievmentReward(string achievementId)
    {
        return _unlocked.Contains(achievementId) && _received.Add(achievementId);
    }

    public void ReduceAchievementBadge()
    {
        if (AchievementBadge > 0)
            AchievementBadge--;
    }
}
