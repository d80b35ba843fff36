/*
 * Looks up the AIBehaviourParam configured for an AI id.
 */
using System;

namespace Dravinix
{
    public interface IAiBehaviourParamCfgData
    {
        AIBehaviourParam GetAIBehaviourParam(Int32 aiId);
    }
}
