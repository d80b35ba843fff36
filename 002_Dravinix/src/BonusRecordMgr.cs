public class BonusRecordMgr
{
}
