using Dravinix;

/// <summary>
/// Cannon-only mode waves by mission, from the cannon-only mode config.
/// </summary>
public class COWaveDataMgr : DataMgrSingleton<COWaveDataMgr>
{
    /// <summary>
    /// The data lives in CfgDataCollection, which loads it.
    /// </summary>
    protected override void LoadConfig()
    {
    }

    public COWaveData GetCOWaveData(int missionID)
    {
        return CfgDataCollection.GetCoModeCfgData().GetCOWaveData(missionID);
    }
}
