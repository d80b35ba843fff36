public class NavalBattleDataMgr : DataMgrSingleton<NavalBattleDataMgr>
{
}
