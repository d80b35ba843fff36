public class AIMoveStateParamMgr : DataMgrSingleton<AIMoveStateParamMgr>
{
}
