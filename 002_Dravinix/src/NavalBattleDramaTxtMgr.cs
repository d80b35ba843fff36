public class NavalBattleDramaTxtMgr : DataMgrSingleton<NavalBattleDramaTxtMgr>
{
}
