/*
 * Level race config for each race type: level data, maximum level, matched plane category, and
 * whether the race is open.
 */
using System;

namespace Dravinix
{
    public interface ILevelRaceCfgData
    {
        LevelRaceData GetLevelRaceData(LevelRaceType raceType, Int32 level);

        Int32 GetMaxLevel(LevelRaceType raceType);

        PlaneCategory GetMatchCategory(LevelRaceType raceType);

        Boolean IsOpen(LevelRaceType raceType);
    }
}
