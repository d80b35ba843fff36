public class EquipmentRecordMgr
{
}
