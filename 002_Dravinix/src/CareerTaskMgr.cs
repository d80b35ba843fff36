public class CareerTaskMgr : DataMgrSingleton<CareerTaskMgr>
{
}
