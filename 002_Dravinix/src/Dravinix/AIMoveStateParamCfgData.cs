namespace Dravinix
{
    public class AIMoveStateParamCfgData : ICfgData
    {
    }
}
