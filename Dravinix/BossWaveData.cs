using System.Collections.Generic;

/// <summary>
/// A boss mission: its NPC waves in order and the boss's AI id.
/// </summary>
public class BossWaveData
{
    private readonly List<NPCWaveItem> waves;

    public BossWaveData(List<NPCWaveItem> waves, int bossAiID)
    {
        this.waves = waves;
        BossAiID = bossAiID;
    }

    public int BossAiID { get; private set; }

    public int MaxWave
    {
        get { return waves.Count; }
    }

    /// <summary>
    /// Waves count from 1.
    /// </summary>
    public NPCWaveItem GetNPCWaveItem(int wave)
    {
        return waves[wave - 1];
    }
}
