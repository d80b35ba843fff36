public class BossWaveDataMgr : DataMgrSingleton<BossWaveDataMgr>
{
}
