/*
 * Returns the experience and gold bonus configured for an AI id.
 */
using System;

namespace Dravinix
{
    public interface IAIPlaneBonusCfgData
    {
        Int32 GetBonusExp(Int32 aiId);
        Int32 GetBonusGold(Int32 aiId);
    }
}
