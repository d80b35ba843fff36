/*
 * Three enums with every value pinned: GC options from 0 to 7, thread statuses from -1 to 5, and
 * value types from -1 to 8.
 */
namespace XLua
{
    public enum LuaGCOptions
    {
        LUA_GCSTOP = 0,
        LUA_GCRESTART = 1,
        LUA_GCCOLLECT = 2, 
        LUA_GCCOUNT = 3,
        LUA_GCCOUNTB = 4,
        LUA_GCSTEP = 5,
        LUA_GCSETPAUSE = 6,
        LUA_GCSETSTEPMUL = 7
    }

     public enum LuaThreadStatus
     {
        LUA_RESUME_ERROR = -1,
        LUA_OK = 0,
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5
     }

     /// <summary>
     /// Members are listed out of numeric order, with LUA_TBOOLEAN at 1 and LUA_TLIGHTUSERDATA at
     /// 2, so position says nothing about value.
     /// </summary>
     public enum LuaTypes
     {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TBOOLEAN = 1,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
        LUA_TLIGHTUSERDATA = 2
     }
}
