/*
 * Gives Lua access to the DamageSource enum. __Register adds its three named values and a
 * __CastFrom function to a Lua class table, using the ObjectTranslator found for the state L.
 * __CastFrom reads stack slot 1 and pushes the matching DamageSource, or raises a Lua error when
 * the argument is neither a number nor a known name.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class DamageSourceWrap 
    {
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			Utils.BeginObjectRegister(typeof(DamageSource), L, translator, 0, 0, 0, 0, -1);

			Utils.EndObjectRegister(typeof(DamageSource), L, translator, null, null, 
			    null, null, null);

		    // Sized for the three constants plus __CastFrom, which makes 4 entries.
		    Utils.BeginClassRegister(typeof(DamageSource), L, null, 4, 0, 0);
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Unknown", DamageSource.Unknown);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Cannon", DamageSource.Cannon);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Missile", DamageSource.Missile);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(typeof(DamageSource), L, translator);
		}
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // No range check is made, so any integer becomes a DamageSource, even one without
			    // a named member.
			    translator.PushDamageSource(L, (DamageSource)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
            	if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Unknown"))
                {
                    translator.PushDamageSource(L, DamageSource.Unknown);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Cannon"))
                {
                    translator.PushDamageSource(L, DamageSource.Cannon);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Missile"))
                {
                    translator.PushDamageSource(L, DamageSource.Missile);
                }
            	else
            	{
            	    // An unknown name raises a Lua error here; nothing is pushed onto the stack.
            	    return LuaDLL.Lua.luaL_error(L, "invalid string for DamageSource!");
            	}
            }
			else
			{
			    return LuaDLL.Lua.luaL_error(L, "invalid lua type for DamageSource! Expect number or string, got + " + lua_type);
			}
            
			
            // Reports the single pushed DamageSource as the function's one return value.
            return 1;
        }
    }
}
