/*
 * Returns the ScuffleData for an int mission id.
 */
namespace Dravinix
{
    public interface IScuffleModeCfgData
    {
        ScuffleData GetScuffleData(int missionID);
    }
}
