namespace Dravinix
{
    public class AppCfgData : ICfgData, IAppCfgData
    {
    }
}
