/*
 * Picks a level race difficulty from an integer seed.
 */
using System;

namespace Dravinix
{
    public interface ILevelRaceDiffCfgData
    {
        LevelRaceDiff GetDiffWithSeed(Int32 seed);
    }
}
