/*
 * Lets Lua reach the TerrainNames enum through a class table holding its six members, each under
 * its name as written, plus a __CastFrom function. __CastFrom takes argument 1 as either an
 * integer to cast or one of those six names to match. It then pushes the resulting TerrainNames
 * value, and raises a Lua error for anything else.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class TerrainNamesWrap 
    {
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			Utils.BeginObjectRegister(typeof(TerrainNames), L, translator, 0, 0, 0, 0, -1);

			Utils.EndObjectRegister(typeof(TerrainNames), L, translator, null, null, 
			    null, null, null);

		    // Seven entries are reserved, the six constants plus __CastFrom.
		    Utils.BeginClassRegister(typeof(TerrainNames), L, null, 7, 0, 0);
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HD", TerrainNames.HD);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HM", TerrainNames.HM);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HL", TerrainNames.HL);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "XS", TerrainNames.XS);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HG", TerrainNames.HG);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HY", TerrainNames.HY);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(typeof(TerrainNames), L, translator);
		}
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // No range check is applied, so an integer without a named member still becomes a
			    // TerrainNames value.
			    translator.PushTerrainNames(L, (TerrainNames)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
            	// Names are matched against argument 1 one after another in the order they are
            	// registered.
            	if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "HD"))
                {
                    translator.PushTerrainNames(L, TerrainNames.HD);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "HM"))
                {
                    translator.PushTerrainNames(L, TerrainNames.HM);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "HL"))
                {
                    translator.PushTerrainNames(L, TerrainNames.HL);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "XS"))
                {
                    translator.PushTerrainNames(L, TerrainNames.XS);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "HG"))
                {
                    translator.PushTerrainNames(L, TerrainNames.HG);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "HY"))
                {
                    translator.PushTerrainNames(L, TerrainNames.HY);
                }
            	else
            	{
            	    // Any other string raises a Lua error instead of returning a value.
            	    return LuaDLL.Lua.luaL_error(L, "invalid string for TerrainNames!");
            	}
            }
			else
			{
			    // Arguments that are neither numbers nor strings are refused, and the received
			    // LuaTypes value is added to the message.
			    return LuaDLL.Lua.luaL_error(L, "invalid lua type for TerrainNames! Expect number or string, got + " + lua_type);
			}
            
			
            // One TerrainNames value was pushed, so one result is returned.
            return 1;
        }
    }
}
