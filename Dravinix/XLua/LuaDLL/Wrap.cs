/*
 * Delegate shape for functions that take a native pointer L and return an int.
 */
using System;

namespace XLua.LuaDLL
{
	public delegate int lua_CSFunction(System.IntPtr L); 
}
