public class OnlineRobotPara
{
}
