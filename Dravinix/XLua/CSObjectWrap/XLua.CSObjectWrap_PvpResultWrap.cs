/*
 * Provides Lua with the PvpResult enum. __Register puts its four named values and a __CastFrom
 * converter into the class table. __CastFrom turns a Lua integer or one of those four names into a
 * PvpResult on the stack, raising a Lua error for unknown names or other Lua types.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class PvpResultWrap 
    {
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			Utils.BeginObjectRegister(typeof(PvpResult), L, translator, 0, 0, 0, 0, -1);

			Utils.EndObjectRegister(typeof(PvpResult), L, translator, null, null, 
			    null, null, null);

		    // 5 entries: None, Win, Planish, Lose and __CastFrom.
		    Utils.BeginClassRegister(typeof(PvpResult), L, null, 5, 0, 0);
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "None", PvpResult.None);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Win", PvpResult.Win);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Planish", PvpResult.Planish);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Lose", PvpResult.Lose);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(typeof(PvpResult), L, translator);
		}
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The cast is unchecked, so an integer outside the named members still becomes a
			    // PvpResult.
			    translator.PushPvpResult(L, (PvpResult)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
            	// Strings are compared against each name in the listed order until one matches.
            	if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "None"))
                {
                    translator.PushPvpResult(L, PvpResult.None);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Win"))
                {
                    translator.PushPvpResult(L, PvpResult.Win);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Planish"))
                {
                    translator.PushPvpResult(L, PvpResult.Planish);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Lose"))
                {
                    translator.PushPvpResult(L, PvpResult.Lose);
                }
            	else
            	{
            	    // Raises a Lua error when the string names none of the four members.
            	    return LuaDLL.Lua.luaL_error(L, "invalid string for PvpResult!");
            	}
            }
			else
			{
			    // Any argument other than a number or string, including a PvpResult already held
			    // as userdata, ends here.
			    return LuaDLL.Lua.luaL_error(L, "invalid lua type for PvpResult! Expect number or string, got + " + lua_type);
			}
            
			
            // One value, the PvpResult, is returned to the Lua caller.
            return 1;
        }
    }
}
