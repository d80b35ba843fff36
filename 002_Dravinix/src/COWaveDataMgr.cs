public class COWaveDataMgr : DataMgrSingleton<COWaveDataMgr>
{
}
