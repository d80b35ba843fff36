namespace Dravinix
{
    public class MedalOfHonorCfgData : ICfgData, IMedalOfHonorCfgData
    {
    }
}
