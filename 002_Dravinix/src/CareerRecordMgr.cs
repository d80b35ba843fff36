public class CareerRecordMgr
{
}
