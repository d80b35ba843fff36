/*
 * Delegate shapes that take a native pointer L and an int idx, returning an object or a bool.
 */
using System;
using AOT;

namespace XLua
{
    public delegate object ObjectCast(IntPtr L, int idx, object target);
    public delegate bool ObjectCheck(IntPtr L, int idx);
}
