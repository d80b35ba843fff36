public class AIPlaneAttrMgr : DataMgrSingleton<AIPlaneAttrMgr>
{
}
