/*
 * Looks up the AiGradeParam for an AI level.
 */
using System;

namespace Dravinix
{
    public interface IAiGradeParamCfgData
    {
        AiGradeParam GetAiGradeParam(Int32 aiLevel);
    }
}
