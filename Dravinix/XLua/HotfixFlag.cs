/*
 * Bit flags meant to be combined with |. Stateless is 0, so HasFlag(Stateless) is always true, and
 * any use of Stateful is a compile error.
 */
using System;

namespace XLua
{
    [Flags]
    public enum HotfixFlag
    {
        Stateless = 0,
        [Obsolete("use xlua.util.state instead!", true)]
        Stateful = 1,
        ValueTypeBoxing = 2,
        IgnoreProperty = 4,
        IgnoreNotPublic = 8,
        Inline = 16,
        IntKey = 32,
        AdaptByDelegate = 64,
        IgnoreCompilerGenerated = 128,
        NoBaseProxy = 256
    }
}
