/*
 * Looks up the AIActionPara configured for an AI id.
 */
using System;

namespace Dravinix
{
    public interface IAIActionParaCfgData
    {
        AIActionPara GetAIActionPara(Int32 aiId);
    }
}
