/*
 * Makes the EquipmentType enum usable from Lua. __Register fills a class table with its three
 * named values and a __CastFrom converter between BeginClassRegister and EndClassRegister.
 * __CastFrom converts argument 1, a number or one of those names, into an EquipmentType pushed for
 * Lua.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class EquipmentTypeWrap 
    {
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			Utils.BeginObjectRegister(typeof(EquipmentType), L, translator, 0, 0, 0, 0, -1);

			Utils.EndObjectRegister(typeof(EquipmentType), L, translator, null, null, 
			    null, null, null);

		    // 4 is the three constants plus the __CastFrom function registered below.
		    Utils.BeginClassRegister(typeof(EquipmentType), L, null, 4, 0, 0);
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "engine", EquipmentType.engine);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "airfoil", EquipmentType.airfoil);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "armor", EquipmentType.armor);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(typeof(EquipmentType), L, translator);
		}
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The number is cast without validation, so a value outside the named members
			    // still becomes an EquipmentType.
			    translator.PushEquipmentType(L, (EquipmentType)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
            	if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "engine"))
                {
                    translator.PushEquipmentType(L, EquipmentType.engine);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "airfoil"))
                {
                    translator.PushEquipmentType(L, EquipmentType.airfoil);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "armor"))
                {
                    translator.PushEquipmentType(L, EquipmentType.armor);
                }
            	else
            	{
            	    // A string other than the three names raises a Lua error instead of returning.
            	    return LuaDLL.Lua.luaL_error(L, "invalid string for EquipmentType!");
            	}
            }
			else
			{
			    // Any other Lua type, such as nil or a table, is rejected, and the message
			    // includes the LuaTypes value that was received.
			    return LuaDLL.Lua.luaL_error(L, "invalid lua type for EquipmentType! Expect number or string, got + " + lua_type);
			}
            
			
            // One result, the pushed EquipmentType, is returned to Lua.
            return 1;
        }
    }
}
