/*
 * Binds the GameModes enum for Lua scripts. __Register places each of the twelve named modes and a
 * __CastFrom function into the class table for GameModes, bracketed by the begin and end
 * class-registration calls. __CastFrom accepts either an integer, which is cast directly, or a
 * string, which is compared against each mode name in turn. It then pushes the resulting GameModes
 * value through the translator for L. Arguments of any other Lua type, and unknown names, raise a
 * Lua error. Adding a mode means adding its registration line and its string branch, and raising
 * the field count.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class GameModesWrap 
    {
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			Utils.BeginObjectRegister(typeof(GameModes), L, translator, 0, 0, 0, 0, -1);

			Utils.EndObjectRegister(typeof(GameModes), L, translator, null, null, 
			    null, null, null);

		    // 13 is the twelve constants plus __CastFrom.
		    Utils.BeginClassRegister(typeof(GameModes), L, null, 13, 0, 0);
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SURVIVAL", GameModes.SURVIVAL);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "BOSS", GameModes.BOSS);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "DUEL", GameModes.DUEL);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "CANNON_ONLY", GameModes.CANNON_ONLY);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SCUFFLE", GameModes.SCUFFLE);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "PHOTON_VER_1V1", GameModes.PHOTON_VER_1V1);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "PHOTON_VER_2V2", GameModes.PHOTON_VER_2V2);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "LEVEL_RACE", GameModes.LEVEL_RACE);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "LEVEL_RACE_X2", GameModes.LEVEL_RACE_X2);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "LABS_NAVAL_BATTLE", GameModes.LABS_NAVAL_BATTLE);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "TUTORIAL", GameModes.TUTORIAL);
			// NULL is an ordinary member name exposed under that name; it has nothing to do with
			// Lua nil.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "NULL", GameModes.NULL);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(typeof(GameModes), L, translator);
		}
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            
            // A Lua number is cast as an integer; for example, passing 0 yields whatever member
            // has value 0.
            if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The cast has no range check, so an integer with no named member still produces a
			    // GameModes value.
			    translator.PushGameModes(L, (GameModes)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
            	// The names are compared one after another in declaration order, so a match near
            	// the end, such as TUTORIAL, costs more comparisons than SURVIVAL.
            	if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "SURVIVAL"))
                {
                    translator.PushGameModes(L, GameModes.SURVIVAL);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "BOSS"))
                {
                    translator.PushGameModes(L, GameModes.BOSS);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "DUEL"))
                {
                    translator.PushGameModes(L, GameModes.DUEL);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "CANNON_ONLY"))
                {
                    translator.PushGameModes(L, GameModes.CANNON_ONLY);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "SCUFFLE"))
                {
                    translator.PushGameModes(L, GameModes.SCUFFLE);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "PHOTON_VER_1V1"))
                {
                    translator.PushGameModes(L, GameModes.PHOTON_VER_1V1);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "PHOTON_VER_2V2"))
                {
                    translator.PushGameModes(L, GameModes.PHOTON_VER_2V2);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "LEVEL_RACE"))
                {
                    translator.PushGameModes(L, GameModes.LEVEL_RACE);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "LEVEL_RACE_X2"))
                {
                    translator.PushGameModes(L, GameModes.LEVEL_RACE_X2);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "LABS_NAVAL_BATTLE"))
                {
                    translator.PushGameModes(L, GameModes.LABS_NAVAL_BATTLE);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "TUTORIAL"))
                {
                    translator.PushGameModes(L, GameModes.TUTORIAL);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "NULL"))
                {
                    // Only the string "NULL" reaches this branch; a nil argument fails the type
                    // test and ends in the error below.
                    translator.PushGameModes(L, GameModes.NULL);
                }
            	else
            	{
            	    // A string matching none of the twelve names raises a Lua error.
            	    return LuaDLL.Lua.luaL_error(L, "invalid string for GameModes!");
            	}
            }
			else
			{
			    // Reached for nil, booleans, tables and userdata; the received LuaTypes value is
			    // appended to the message.
			    return LuaDLL.Lua.luaL_error(L, "invalid lua type for GameModes! Expect number or string, got + " + lua_type);
			}
            
			
            // A single GameModes value was pushed, so one result is returned.
            return 1;
        }
    }
}
