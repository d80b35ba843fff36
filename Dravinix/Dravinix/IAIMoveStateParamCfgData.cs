/*
 * Config source for AI movement state parameters. A parameter is chosen by grade, distance, area
 * and height, and the choice can be limited to a list of state types or made to exclude one.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IAIMoveStateParamCfgData : ICfgData
    {
        AIMoveStateParam GetParam(Int32 grade,
            Single sqrtDis, Int32 area, Single height);

        AIMoveStateParam GetParamWithin(List<AIMoveStateType> fromList,
            Int32 grade, Single sqrtDis, Int32 area, Single height);

        AIMoveStateParam GetParamWithout(List<AIMoveStateType> ignoreList,
            Int32 grade, Single sqrtDis, Int32 area, Single height);

        /// <summary>
        /// Direct lookup by state type that skips the grade, distance, area and height selection.
        /// </summary>
        AIMoveStateParam GetParam(AIMoveStateType stateType);

        Single GetAiKeepDirProb(Int32 aiLevel);
        Single GetAiSustainScale(Int32 aiLevel);
    }
}
