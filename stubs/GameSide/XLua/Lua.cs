// Stand-in for xLua's XLua.LuaDLL.Lua (the native Lua C API) as its generated bindings call it: NLua binds C# by itself and these are not used, so calls act on nothing and reads give the empty/nil answer.
using System;

namespace XLua.LuaDLL
{
    public static class Lua
    {
        // Raises a Lua error in the caller's state; these bindings run in none, so there is nothing to raise in.
        public static int luaL_error(IntPtr L, string message) { return 0; }

        public static int lua_gettop(IntPtr L) { return 0; }

        public static void lua_settop(IntPtr L, int newTop) { }

        public static LuaTypes lua_type(IntPtr L, int index) { return LuaTypes.LUA_TNONE; }

        public static bool lua_isnil(IntPtr L, int index) { return lua_type(L, index) == LuaTypes.LUA_TNIL; }

        public static bool lua_toboolean(IntPtr L, int index) { return false; }

        public static double lua_tonumber(IntPtr L, int index) { return 0; }

        public static int xlua_tointeger(IntPtr L, int index) { return 0; }

        public static string lua_tostring(IntPtr L, int index) { return null; }

        public static bool xlua_is_eq_str(IntPtr L, int index, string str) { return lua_tostring(L, index) == str; }

        public static void lua_pushboolean(IntPtr L, bool value) { }

        public static void lua_pushnumber(IntPtr L, double number) { }

        public static void xlua_pushinteger(IntPtr L, int value) { }

        public static void lua_pushstring(IntPtr L, string str) { }

        // Puts the error handler and the referenced function on the stack; gives the error handler's index.
        public static int pcall_prepare(IntPtr L, int errorFuncRef, int funcRef) { return lua_gettop(L) + 1; }
    }
}
