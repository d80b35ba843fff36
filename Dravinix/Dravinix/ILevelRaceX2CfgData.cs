/*
 * Level race X2 data and maximum level for each race type.
 */
using System;

namespace Dravinix
{
    public interface ILevelRaceX2CfgData
    {
        LevelRaceX2Data GetLevelRaceX2Data(LevelRaceType raceType);
        Int32 GetMaxLevel(LevelRaceType raceType);

        /// <summary>
        /// Writes results into the caller's cost type and value arrays by ref, so it can replace
        /// the arrays themselves and not only their contents.
        /// </summary>
        void CalcBonus(ref CostType[] cTypes, ref Int32[] costVals,
            LevelRaceExtraBonus extraBonus, LevelRaceType raceType, Int32 level);
    }
}
