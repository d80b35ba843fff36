/*
 * Exposes the nested enum TimeFormatter.TimeUnitType to Lua. Its two named values and a __CastFrom
 * converter go into the class table built with the translator for L. __CastFrom turns a number or
 * the name t1 or t2 into that enum and pushes it; other names or Lua types raise a Lua error.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class TimeFormatterTimeUnitTypeWrap 
    {
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			Utils.BeginObjectRegister(typeof(TimeFormatter.TimeUnitType), L, translator, 0, 0, 0, 0, -1);

			Utils.EndObjectRegister(typeof(TimeFormatter.TimeUnitType), L, translator, null, null, 
			    null, null, null);

		    // 3 is the two constants plus __CastFrom.
		    Utils.BeginClassRegister(typeof(TimeFormatter.TimeUnitType), L, null, 3, 0, 0);
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "t1", TimeFormatter.TimeUnitType.t1);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "t2", TimeFormatter.TimeUnitType.t2);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(typeof(TimeFormatter.TimeUnitType), L, translator);
		}
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The integer is cast unchecked, so a number naming neither t1 nor t2 still yields
			    // a TimeUnitType value.
			    translator.PushTimeFormatterTimeUnitType(L, (TimeFormatter.TimeUnitType)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
            	if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "t1"))
                {
                    translator.PushTimeFormatterTimeUnitType(L, TimeFormatter.TimeUnitType.t1);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "t2"))
                {
                    translator.PushTimeFormatterTimeUnitType(L, TimeFormatter.TimeUnitType.t2);
                }
            	else
            	{
            	    // Strings other than t1 or t2 raise a Lua error.
            	    return LuaDLL.Lua.luaL_error(L, "invalid string for TimeFormatter.TimeUnitType!");
            	}
            }
			else
			{
			    // Rejects nil, booleans, tables and userdata, and reports the received LuaTypes
			    // value.
			    return LuaDLL.Lua.luaL_error(L, "invalid lua type for TimeFormatter.TimeUnitType! Expect number or string, got + " + lua_type);
			}
            
			
            // Returns the one TimeUnitType value pushed above.
            return 1;
        }
    }
}
