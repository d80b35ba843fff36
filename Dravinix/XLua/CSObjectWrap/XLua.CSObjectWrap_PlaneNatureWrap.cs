/*
 * Exposes the PlaneNature enum to Lua as a class table. That table holds its four named values and
 * a __CastFrom function, and is built with the ObjectTranslator belonging to L. __CastFrom
 * converts argument 1, given as a number or a member name, into a PlaneNature pushed onto the
 * stack, and raises a Lua error for anything else.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class PlaneNatureWrap 
    {
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			Utils.BeginObjectRegister(typeof(PlaneNature), L, translator, 0, 0, 0, 0, -1);

			Utils.EndObjectRegister(typeof(PlaneNature), L, translator, null, null, 
			    null, null, null);

		    // Holds five entries, the four constants plus __CastFrom.
		    Utils.BeginClassRegister(typeof(PlaneNature), L, null, 5, 0, 0);
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Agility", PlaneNature.Agility);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Defense", PlaneNature.Defense);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Attack", PlaneNature.Attack);
			// Registered under the exact spelling of the member, which Lua code must use as
			// written.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Blance", PlaneNature.Blance);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(typeof(PlaneNature), L, translator);
		}
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The integer is cast as is, so a number with no named member still becomes a
			    // PlaneNature.
			    translator.PushPlaneNature(L, (PlaneNature)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
            	if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Agility"))
                {
                    translator.PushPlaneNature(L, PlaneNature.Agility);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Defense"))
                {
                    translator.PushPlaneNature(L, PlaneNature.Defense);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Attack"))
                {
                    translator.PushPlaneNature(L, PlaneNature.Attack);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Blance"))
                {
                    translator.PushPlaneNature(L, PlaneNature.Blance);
                }
            	else
            	{
            	    // An unrecognised name raises a Lua error instead of returning.
            	    return LuaDLL.Lua.luaL_error(L, "invalid string for PlaneNature!");
            	}
            }
			else
			{
			    // Non-number, non-string arguments are refused, and the message reports the
			    // received LuaTypes value.
			    return LuaDLL.Lua.luaL_error(L, "invalid lua type for PlaneNature! Expect number or string, got + " + lua_type);
			}
            
			
            // Returns the one PlaneNature value pushed above.
            return 1;
        }
    }
}
