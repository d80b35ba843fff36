/*
 * Grow-up reward points keyed by level, available as a full list, as single lookups, and as a
 * count.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IGrowUpCfgData : ICfgData
    {
        List<GrowUpPoint> GetAllGrowUpPoints();

        GrowUpPoint GetGrowUpPoint(Int32 level);

        Int32 GetListNum();
    }
}
