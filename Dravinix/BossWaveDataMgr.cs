using Dravinix;

/// <summary>
/// Boss mode waves by mission, from the boss mode config.
/// </summary>
public class BossWaveDataMgr : DataMgrSingleton<BossWaveDataMgr>
{
    /// <summary>
    /// The data lives in CfgDataCollection, which loads it.
    /// </summary>
    protected override void LoadConfig()
    {
    }

    public BossWaveData GetBossWaveData(int missionID)
    {
        return CfgDataCollection.GetBossModeCfgData().GetBossWaveData(missionID);
    }
}
