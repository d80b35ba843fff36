public class NavalBattlePlaneRecordMgr
{
}
