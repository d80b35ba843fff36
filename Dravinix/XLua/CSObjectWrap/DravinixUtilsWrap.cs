/*
 * Binds the static methods of Dravinix.Utils into a Lua state through the xLua runtime. __Register
 * builds the class table for a state and attaches each _m_..._xlua_st_ callback under its Lua
 * name. When Lua calls one of them, the callback reads its arguments from the Lua stack by
 * position and calls the matching C# method. It then pushes any result and returns how many values
 * it pushed. Values other than plain numbers, strings and booleans go through the ObjectTranslator
 * tied to that state. SwitchAccount and IsCrystal pick an overload from the count and types of the
 * arguments, and raise an invalid-arguments error when none fits.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using System;
using XLua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Exposes the static helpers of Dravinix.Utils to Lua; every entry point turns a C# exception into
    /// a Lua error, so Lua sees a raised error instead of a crashed host.
    /// </summary>
    public class DravinixUtilsWrap
    {
        /// <summary>
        /// Must run on a Lua state before Lua code can reach Dravinix.Utils. The translator is
        /// looked up from L, so registration and the later calls on that state share one object
        /// mapping.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Dravinix.Utils);
			// Only the static class table gets members; the object table is registered empty
			// because Lua never holds a Dravinix.Utils instance.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null,
			    null, null);

		    // Each RegisterFunc below binds one Lua name to one callback. Adding a helper needs
		    // both a new callback and a line here, placed between BeginClassRegister and
		    // EndClassRegister.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 15, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "LoadToHangar", _m_LoadToHangar_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "LoadToLevel1", _m_LoadToLevel1_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SwitchLanguage", _m_SwitchLanguage_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SwitchAccount", _m_SwitchAccount_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "IsObjInCameraView", _m_IsObjInCameraView_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetAsciiString", _m_GetAsciiString_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "PercentStrToFloat", _m_PercentStrToFloat_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SecondToMinSecFormate", _m_SecondToMinSecFormate_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "IsCrystal", _m_IsCrystal_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "CaclTechProgress", _m_CaclTechProgress_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GenerateRandomTerrain", _m_GenerateRandomTerrain_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetRandomString", _m_GetRandomString_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "ConvertToType", _m_ConvertToType_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetSelectRegion", _m_GetSelectRegion_xlua_st_);
			
            // Closes the class table opened by BeginClassRegister, so every RegisterFunc call must
            // come before this line.
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            // Calling Dravinix.Utils() from Lua always raises this error, since the helpers are static
            // and no instance is ever created.
            return LuaAPI.luaL_error(L, "Dravinix.Utils does not have a constructor!");
        }
        
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoadToHangar_xlua_st_(RealStatePtr L)
        {
            // Reads nothing from the stack, so any arguments passed from Lua are ignored.
            try {
                
                
                    Dravinix.Utils.LoadToHangar(  );
                    
                    
                    
                    // Returning 0 tells Lua the call yields no values.
                    return 0;
            } catch(System.Exception e) {
				// The message appends the exception's ToString text, which carries its type,
				// message and stack trace.
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoadToLevel1_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // Takes no arguments and yields nothing, like LoadToHangar.
                    Dravinix.Utils.LoadToLevel1(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SwitchLanguage_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // Any Lua arguments are ignored here as well.
                    Dravinix.Utils.SwitchLanguage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SwitchAccount_xlua_st_(RealStatePtr L)
        {
            try {
            
                
				
				// Dispatch depends only on the argument count. One nil-or-string argument goes to
				// SwitchAccount(string), and zero arguments go to the parameterless overload.
				int __gen_param_count = LuaAPI.lua_gettop(L);
					
				if(__gen_param_count == 1)
				{
					
					// Nil is accepted next to strings, so SwitchAccount(nil) takes the string
					// overload rather than the parameterless one.
					if(LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING) {
						string openId = LuaAPI.lua_tostring(L, 1);
						
						Dravinix.Utils.SwitchAccount( openId );
                        
                        return 0;
					}
				}
				if(__gen_param_count == 0)
				{
					
				    
						Dravinix.Utils.SwitchAccount(  );
                        
                        return 0;
                }
				
			} catch (System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
			// Reached when the count is neither 0 nor 1, or when a single argument is neither nil
			// nor a string. For example, SwitchAccount(5) ends here.
			return LuaAPI.luaL_error(L, "invalid arguments to Dravinix.Utils.SwitchAccount!");
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_IsObjInCameraView_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    
                    // Argument 1 must convert to a Transform and argument 2 to a Camera. A value
                    // that GetObject turns into another type makes the cast throw, which the catch
                    // reports to Lua.
                    UnityEngine.Transform _trans = (UnityEngine.Transform)translator.GetObject(L, 1, typeof(UnityEngine.Transform));
                    UnityEngine.Camera _camera = (UnityEngine.Camera)translator.GetObject(L, 2, typeof(UnityEngine.Camera));
                    
                    bool __gen_ret = Dravinix.Utils.IsObjInCameraView( _trans, _camera );
                    // The bool goes back as a Lua boolean, and the return of 1 tells Lua one value
                    // was pushed.
                    LuaAPI.lua_pushboolean(L, __gen_ret);
                        
                    
                    
                    return 1;
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetAsciiString_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                
                    // The first argument is read as a string, and any further arguments are
                    // ignored.
                    string input = LuaAPI.lua_tostring(L, 1);
                    
                    string __gen_ret = Dravinix.Utils.GetAsciiString( input );
                    LuaAPI.lua_pushstring(L, __gen_ret);
                        
                
                
                
                return 1;
            } catch (System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_PercentStrToFloat_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                
                    string str = LuaAPI.lua_tostring(L, 1);
                    
                    float __gen_ret = Dravinix.Utils.PercentStrToFloat( str );
                    // lua_pushnumber widens the float to a double. A result of 0.1f therefore
                    // reaches Lua as about 0.100000001, not exactly 0.1.
                    LuaAPI.lua_pushnumber(L, __gen_ret);
                        
                
                
                
                return 1;
            } catch (System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SecondToMinSecFormate_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                
                    // The Lua number is narrowed from double to float before the call. For
                    // example, 90 arrives as 90.0f, while values needing more than float precision
                    // lose digits.
                    float second = (float)LuaAPI.lua_tonumber(L, 1);
                    
                    string __gen_ret = Dravinix.Utils.SecondToMinSecFormate( second );
                    LuaAPI.lua_pushstring(L, __gen_ret);
                        
                
                
                
                return 1;
            } catch (System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_IsCrystal_xlua_st_(RealStatePtr L)
        {
            try {
            
                
				
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				int __gen_param_count = LuaAPI.lua_gettop(L);
					
				// The CostType overload is tried first. Any argument that Assignable accepts as
				// CostType is therefore handled here and never reaches the string branch below.
				if(__gen_param_count == 1&& translator.Assignable<Dravinix.CostType>(L, 1)) 
				{
					// Get fills costType through the out parameter using the translator's
					// conversion for this enum.
					Dravinix.CostType costType;translator.Get(L, 1, out costType);
					
					bool __gen_ret = Dravinix.Utils.IsCrystal( costType );
                    LuaAPI.lua_pushboolean(L, __gen_ret);
                    return 1;
				}
				// Reached only when the single argument is not assignable to CostType. Nil or a
				// string then selects IsCrystal(string).
				if(__gen_param_count == 1)
				{
					
					if(LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING) {
						string costTypeStr = LuaAPI.lua_tostring(L, 1);
						
						bool __gen_ret = Dravinix.Utils.IsCrystal( costTypeStr );
                        LuaAPI.lua_pushboolean(L, __gen_ret);
                        return 1;
					}
				}
				
			} catch (System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
			// Reached for zero or several arguments, or for one argument that is neither
			// assignable to CostType nor nil nor a string.
			return LuaAPI.luaL_error(L, "invalid arguments to Dravinix.Utils.IsCrystal!");
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CaclTechProgress_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                
                    // The first argument is read as a 32-bit int and passed unchanged to
                    // CaclTechProgress.
                    int studyTick = LuaAPI.xlua_tointeger(L, 1);
                    
                    float __gen_ret = Dravinix.Utils.CaclTechProgress( studyTick );
                    // The float progress is widened to a double on the Lua side, as in
                    // PercentStrToFloat.
                    LuaAPI.lua_pushnumber(L, __gen_ret);
                        
                
                
                
                return 1;
            } catch (System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GenerateRandomTerrain_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    
                    // The GameMode enum is read through the translator rather than as a plain Lua
                    // integer.
                    Dravinix.GameMode gameMode;translator.Get(L, 1, out gameMode);
                    
                    Dravinix.TerrainName __gen_ret = Dravinix.Utils.GenerateRandomTerrain( gameMode );
                    // The TerrainName result goes through the translator's dedicated push method
                    // for this enum, not through the generic Push.
                    translator.PushDravinixTerrainName(L, __gen_ret);
                        
                    
                    
                    return 1;
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetRandomString_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                
                    // The requested length is read as a 32-bit int and passed straight to
                    // GetRandomString.
                    int length = LuaAPI.xlua_tointeger(L, 1);
                    
                    string __gen_ret = Dravinix.Utils.GetRandomString( length );
                    LuaAPI.lua_pushstring(L, __gen_ret);
                        
                
                
                
                return 1;
            } catch (System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ConvertToType_xlua_st_(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    
                        // Argument 1 is requested as object, so any Lua value passes through in
                        // its converted C# form. Argument 2 must resolve to a System.Type, or the
                        // cast throws.
                        object value = translator.GetObject(L, 1, typeof(object));
                    System.Type type = (System.Type)translator.GetObject(L, 2, typeof(System.Type));
                    
                    object __gen_ret = Dravinix.Utils.ConvertToType( value, type );
                    // PushAny picks the Lua representation from the runtime type of the result,
                    // because ConvertToType declares only object as its return.
                    translator.PushAny(L, __gen_ret);
                        
                    
                    
                    return 1;
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetSelectRegion_xlua_st_(RealStatePtr L)
        {
            try {
                // The translator is fetched before the call even though nothing is read from the
                // stack, because the ServerRegion result is pushed through it.
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    
                    
                    GameFramework.ServerRegion __gen_ret = Dravinix.Utils.GetSelectRegion(  );
                    translator.Push(L, __gen_ret);
                        
                    
                    
                    return 1;
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
    }
}
