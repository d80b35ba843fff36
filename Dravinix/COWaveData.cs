using System.Collections.Generic;

/// <summary>
/// A cannon-only mission: each wave's NPC entries, and the exp and gold it rewards.
/// </summary>
public class COWaveData
{
    private readonly List<List<NPCWaveItem>> waves;

    public COWaveData(List<List<NPCWaveItem>> waves, int exp, int gold)
    {
        this.waves = waves;
        Exp = exp;
        Gold = gold;
    }

    public int Exp { get; private set; }
    public int Gold { get; private set; }

    public int MaxWave
    {
        get { return waves.Count; }
    }

    /// <summary>
    /// Waves count from 1.
    /// </summary>
    public List<NPCWaveItem> GetNpcList(int wave)
    {
        return waves[wave - 1];
    }
}
