/*
 * Enums for lazy member kinds and generation flags. GenFlag.GCOptimize is obsolete with only a
 * warning, and OptimizeFlag is a [Flags] bit set.
 */
using System;

namespace XLua
{
    public enum LazyMemberTypes
    {
        Method = 0,
        FieldGet = 1,
        FieldSet = 2,
        PropertyGet = 3,
        PropertySet = 4,
        Event = 5
    }

    public enum GenFlag
    {
        No = 0,
        [Obsolete("use GCOptimizeAttribute instead")]
        GCOptimize = 1
    }

    [Flags]
    public enum OptimizeFlag
    {
        Default = 0,
        PackAsTable = 1,
    }
}
