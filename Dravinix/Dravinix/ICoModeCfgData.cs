/*
 * Returns the CO wave data for a mission id.
 */
namespace Dravinix
{
    public interface ICoModeCfgData
    {
        COWaveData GetCOWaveData(int missionID);
    }
}
