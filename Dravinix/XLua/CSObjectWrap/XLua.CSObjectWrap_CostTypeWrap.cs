/*
 * Exposes the CostType enum to Lua. __Register builds a Lua class table holding one entry for each
 * named value plus a __CastFrom converter. __CastFrom turns a Lua number or member-name string
 * into a CostType and pushes it back onto the Lua stack. Registration first opens and closes an
 * instance metatable with no members, then fills the class table between BeginClassRegister and
 * EndClassRegister, so new entries must go inside that pair. Both methods look up the
 * ObjectTranslator tied to the Lua state L they receive.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class CostTypeWrap 
    {
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			Utils.BeginObjectRegister(typeof(CostType), L, translator, 0, 0, 0, 0, -1);

			Utils.EndObjectRegister(typeof(CostType), L, translator, null, null, 
			    null, null, null);

		    // The count of 8 covers the seven constants below plus __CastFrom; adding an entry to
		    // the class table means raising it to match.
		    Utils.BeginClassRegister(typeof(CostType), L, null, 8, 0, 0);
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "none", CostType.none);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "gold", CostType.gold);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "diamond", CostType.diamond);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "powerFragment", CostType.powerFragment);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "powerShard", CostType.powerShard);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "powerCrystal", CostType.powerCrystal);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "darkCrystal", CostType.darkCrystal);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(typeof(CostType), L, translator);
		}
		
		
        /// <summary>
        /// Marked as a Lua C-function callback so native Lua can call it; stack slot 1 holds the
        /// value to convert.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The integer is cast straight to CostType without being checked against the named
			    // members, so a number with no named member still yields a CostType value.
			    translator.PushCostType(L, (CostType)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
            	// Each name is tested in the order listed until one matches.
            	if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "none"))
                {
                    translator.PushCostType(L, CostType.none);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "gold"))
                {
                    translator.PushCostType(L, CostType.gold);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "diamond"))
                {
                    translator.PushCostType(L, CostType.diamond);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "powerFragment"))
                {
                    translator.PushCostType(L, CostType.powerFragment);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "powerShard"))
                {
                    translator.PushCostType(L, CostType.powerShard);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "powerCrystal"))
                {
                    translator.PushCostType(L, CostType.powerCrystal);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "darkCrystal"))
                {
                    translator.PushCostType(L, CostType.darkCrystal);
                }
            	else
            	{
            	    // A string matching none of the seven names raises a Lua error carrying this
            	    // message instead of pushing a value.
            	    return LuaDLL.Lua.luaL_error(L, "invalid string for CostType!");
            	}
            }
			else
			{
			    // Nil, booleans, tables and userdata all land here, including a CostType that Lua
			    // already holds as userdata.
			    return LuaDLL.Lua.luaL_error(L, "invalid lua type for CostType! Expect number or string, got + " + lua_type);
			}
            
			
            // Exactly one value, the converted CostType, was pushed, so one result is reported to
            // Lua.
            return 1;
        }
    }
}
