public class OnlineRobotParaMgr : DataMgrSingleton<OnlineRobotParaMgr>
{
}
