/*
 * Returns the boss wave data for a mission id.
 */
using System;

namespace Dravinix
{
    public interface IBossModeCfgData
    {
        BossWaveData GetBossWaveData(Int32 missionID);
    }
}
