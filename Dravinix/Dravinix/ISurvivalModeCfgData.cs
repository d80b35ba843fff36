/*
 * Wave data by int wave id, alongside an int MaxWave.
 */
namespace Dravinix
{
    public interface ISurvivalModeCfgData
    {
        int MaxWave { get; }
        SurvivalWaveData GetWaveData(int waveID);
    }
}
