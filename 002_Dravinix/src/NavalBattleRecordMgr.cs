public class NavalBattleRecordMgr
{
}
