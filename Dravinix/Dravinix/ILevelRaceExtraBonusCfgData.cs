/*
 * Picks a level race extra bonus from a random value supplied by the caller.
 */
using System;

namespace Dravinix
{
    public interface ILevelRaceExtraBonusCfgData
    {
        LevelRaceExtraBonus GetRandomExtraBonus(Single randomVal);
    }
}
