/*
 * Exposes LocalUserProfileManager objects to Lua scripts through XLua. __Register fills the type's
 * Lua tables with static callbacks: one per instance method, one per property getter and one per
 * property setter, plus a constructor for the class table. Each callback finds the
 * ObjectTranslator for the Lua state and takes the target object from stack slot 1. It then reads
 * any further arguments from slots 2 and 3, calls the matching C# member and pushes its result
 * back. The int a callback returns is the number of values it leaves for Lua, and any C# exception
 * is turned into a Lua error carrying the exception text. __Register has to run for a Lua state
 * before scripts can reach any of these members there.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using System;
using System.Collections.Generic;
using XLua;

namespace XLua.CSObjectWrap
{
    public class LocalUserProfileManagerWrap 
    {
        /// <summary>
        /// Instances hold no state and all work is done by the static callbacks, so this
        /// constructor does nothing.
        /// </summary>
        public LocalUserProfileManagerWrap()
        {
        }

		/// <summary>
		/// Runs in two pairs, object side first and class side second. Each Begin call prepares the
		/// tables that the RegisterFunc calls after it write into, and its matching End call
		/// finishes them, so a registration placed outside its Begin/End pair would not land in the
		/// intended table.
		/// </summary>
		public static void __Register(IntPtr L)
        {
			// The translator is bound to this Lua state L and does the conversions between Lua
			// values and C# objects for it.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LocalUserProfileManager);
			// The last three numbers equal how many METHOD_IDX, GETTER_IDX and SETTER_IDX
			// registrations follow (27, 12 and 11), so adding or removing a member means changing
			// them to match. The leading 0 means no metamethods are registered.
			Utils.BeginObjectRegister(type, L, translator, 0, 27, 12, 11);
			
			
			// Each string is the name Lua uses and is the same as the C# member name. Lua calls
			// these with colon syntax, for example mgr:ImportLocalUserData(), so that the object
			// lands in slot 1.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ImportLocalUserData", _m_ImportLocalUserData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetNewUnclockPlaneCnt", _m_GetNewUnclockPlaneCnt);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsNewUnlockPlane", _m_IsNewUnlockPlane);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPlane", _m_ShowPlane);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddNewUnlockPlane", _m_AddNewUnlockPlane);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetNewPlaneForPvp", _m_SetNewPlaneForPvp);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetNewPlaneForPvp", _m_GetNewPlaneForPvp);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetCurrentCannon", _m_SetCurrentCannon);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetCurrentMissile", _m_SetCurrentMissile);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetCurrentPlane", _m_SetCurrentPlane);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetPlane1", _m_SetPlane1);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetPlane2", _m_SetPlane2);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetPlane3", _m_SetPlane3);
			// GetInt and GetString are the members with two C# overloads each. Their callbacks
			// pick an overload at call time from the argument count and Lua types, not here.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetInt", _m_GetInt);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetString", _m_GetString);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetStringNotSet", _m_GetStringNotSet);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetString", _m_SetString);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetFloat", _m_GetFloat);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetFloat", _m_SetFloat);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBool", _m_GetBool);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBoolNotSet", _m_GetBoolNotSet);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetBool", _m_SetBool);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetInt", _m_SetInt);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "HasKey", _m_HasKey);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DeleteKey", _m_DeleteKey);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Save", _m_Save);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", _m_Release);
			// Getters run on property reads such as local t = mgr.Token. AnyNewMode is registered
			// only here, which is why there are twelve getters but eleven setters.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "CareereModeNew", _g_get_CareereModeNew);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NavalBattleModeNew", _g_get_NavalBattleModeNew);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Pvp2ModeNew", _g_get_Pvp2ModeNew);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LevelRaceModeNew", _g_get_LevelRaceModeNew);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ChatRoomNew", _g_get_ChatRoomNew);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PvpRoomNew", _g_get_PvpRoomNew);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AnyNewMode", _g_get_AnyNewMode);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsRevertY", _g_get_IsRevertY);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsControlPad", _g_get_IsControlPad);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Token", _g_get_Token);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FBConnected", _g_get_FBConnected);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsOpenDFM", _g_get_IsOpenDFM);
            // Setters run on assignments such as mgr.IsRevertY = true. AnyNewMode has no entry in
            // this list, so Lua has no registered way to assign it.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CareereModeNew", _s_set_CareereModeNew);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NavalBattleModeNew", _s_set_NavalBattleModeNew);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Pvp2ModeNew", _s_set_Pvp2ModeNew);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LevelRaceModeNew", _s_set_LevelRaceModeNew);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ChatRoomNew", _s_set_ChatRoomNew);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PvpRoomNew", _s_set_PvpRoomNew);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsRevertY", _s_set_IsRevertY);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsControlPad", _s_set_IsControlPad);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Token", _s_set_Token);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FBConnected", _s_set_FBConnected);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsOpenDFM", _s_set_IsOpenDFM);
			// The five nulls supply no custom indexer, no base type and no array index handlers
			// for this type.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Class-side registration: __CreateInstance becomes the function that runs when Lua
		    // calls the class table itself. No static getters or setters are registered.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			// Must come after BeginClassRegister, because it finishes the class table that call
			// prepared.
			Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// The attribute marks the method as a target for calls from native Lua code under
        /// ahead-of-time compilation such as IL2CPP. Every callback in this class carries it for
        /// the same reason.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Slot 1 holds the class table the call was made on, so a count of 1 means Lua
                // passed no constructor arguments. A call with an argument, such as passing 5,
                // skips this branch and ends in the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    LocalUserProfileManager gen_ret = new LocalUserProfileManager();
                    // Push hands the new object to Lua as a userdata reference, and returning 1
                    // tells Lua there is one result.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                // luaL_error raises a Lua error and does not return normally; the return statement
                // only satisfies C#. Concatenating gen_e calls its ToString, so the message
                // carries the exception type, text and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count test above fails.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalUserProfileManager constructor!");
            
        }
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ImportLocalUserData(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    // The cast expects slot 1 to hold a LocalUserProfileManager, so callers must use
			    // colon syntax. With dot syntax the first real argument would sit in slot 1
			    // instead.
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
                
                    // No slot beyond the receiver is read, so any extra Lua arguments are ignored.
                    // Returning 0 gives the Lua caller no results.
                    gen_to_be_invoked.ImportLocalUserData(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetNewUnclockPlaneCnt(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
                
                    int gen_ret = gen_to_be_invoked.GetNewUnclockPlaneCnt(  );
                    // The int result goes back as a Lua integer, and returning 1 makes it the
                    // single result.
                    LuaAPI.xlua_pushinteger(L, gen_ret);
            
                    
                    
                    return 1;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsNewUnlockPlane(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // lua_tostring gives null for nil or a missing argument. A number is turned
                    // into its string form by Lua, so passing 7 reaches IsNewUnlockPlane as "7".
                    string _planeName = LuaAPI.lua_tostring(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.IsNewUnlockPlane( _planeName );
                        // The bool result becomes a Lua boolean, so Lua code can test it directly
                        // with if.
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPlane(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // There is no type check here, so a table or boolean in slot 2 reaches
                    // ShowPlane as null, the same as nil.
                    string _planeName = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.ShowPlane( _planeName );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddNewUnlockPlane(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                // The count includes the receiver, so 2 means exactly one Lua argument.
                int gen_param_count = LuaAPI.lua_gettop(L);
                
                // The string test comes first and accepts nil. mgr:AddNewUnlockPlane(nil)
                // therefore calls the string overload with null, never the list overload.
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _planeName = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.AddNewUnlockPlane( _planeName );
                    
                    
                    return 0;
                }
                // Otherwise slot 2 must hold a value the translator accepts as List<string>. A
                // number such as 3 passes neither test and falls through to the error at the end.
                if(gen_param_count == 2&& translator.Assignable<System.Collections.Generic.List<string>>(L, 2)) 
                {
                    // GetObject produces the List<string> from slot 2 and passes it on to the list
                    // overload.
                    System.Collections.Generic.List<string> _planeNames = (System.Collections.Generic.List<string>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<string>));
                    
                    gen_to_be_invoked.AddNewUnlockPlane( _planeNames );
                    
                    
                    return 0;
                }
                
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached on a wrong count or type. mgr:AddNewUnlockPlane("a", "b") has a count of 3
            // and matches neither branch.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalUserProfileManager.AddNewUnlockPlane!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetNewPlaneForPvp(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // lua_toboolean follows Lua truth: only nil and false give false. 0 and ""
                    // therefore give true, and a missing argument gives false.
                    bool _isNew = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.SetNewPlaneForPvp( _isNew );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetNewPlaneForPvp(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
                
                    bool gen_ret = gen_to_be_invoked.GetNewPlaneForPvp(  );
                    // Returns the C# bool as a Lua boolean in one result.
                    LuaAPI.lua_pushboolean(L, gen_ret);
            
                    
                    
                    return 1;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetCurrentCannon(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // With no count or type checks, a missing argument reaches SetCurrentCannon as
                    // null rather than raising an error.
                    string currCannon = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.SetCurrentCannon( currCannon );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetCurrentMissile(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // Same conversion as the cannon setter: nil, a missing value, a table or a
                    // boolean all become null, and a number becomes its string form.
                    string currMissile = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.SetCurrentMissile( currMissile );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetCurrentPlane(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // As with the cannon and missile callbacks, only slot 2 is read and nothing is
                    // pushed back.
                    string currPlane = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.SetCurrentPlane( currPlane );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetPlane1(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // SetPlane1, SetPlane2 and SetPlane3 differ only in which C# method receives
                    // the string.
                    string aPlane = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.SetPlane1( aPlane );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetPlane2(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // The same string rules apply here: nil or a non-string, non-number value
                    // becomes null.
                    string aPlane = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.SetPlane2( aPlane );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetPlane3(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // Any arguments after slot 2 are ignored, and the callback returns no results.
                    string aPlane = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.SetPlane3( aPlane );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetInt(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                // The count includes the receiver: 3 means a name and a default, 2 means a name
                // only.
                int gen_param_count = LuaAPI.lua_gettop(L);
                
                // The default must be a Lua number. mgr:GetInt("k", "5") fails this test, and with
                // a count of 3 it fails the next one too, so it ends at the error below.
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    // xlua_tointeger reads the Lua number as a C# int to pass as the default.
                    int _defValue = LuaAPI.xlua_tointeger(L, 3);
                    
                        int gen_ret = gen_to_be_invoked.GetInt( _name, _defValue );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Name-only form. Any default comes from the one-argument C# overload itself.
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    
                        int gen_ret = gen_to_be_invoked.GetInt( _name );
                        // The int result is pushed as a Lua integer for both overloads.
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached on a wrong count, such as mgr:GetInt() with a count of 1, or on a type
            // mismatch.
            return LuaAPI.luaL_error(L, "invalid arguments to LocalUserProfileManager.GetInt!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetString(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
                
                // Both slots must be a string or nil. mgr:GetString("k", 5) has a number in slot
                // 3, so neither branch matches and the call ends at the error below.
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    // A nil default reaches GetString as null.
                    string _defValue = LuaAPI.lua_tostring(L, 3);
                    
                        string gen_ret = gen_to_be_invoked.GetString( _name, _defValue );
                        // lua_pushstring pushes nil when the string is null, so Lua sees nil
                        // rather than an empty string.
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    
                        string gen_ret = gen_to_be_invoked.GetString( _name );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to LocalUserProfileManager.GetString!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetStringNotSet(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // Unlike GetString there is no count or type test. mgr:GetStringNotSet("k")
                    // passes null as the default, and extra arguments are ignored.
                    string _name = LuaAPI.lua_tostring(L, 2);
                    string _defValue = LuaAPI.lua_tostring(L, 3);
                    
                        string gen_ret = gen_to_be_invoked.GetStringNotSet( _name, _defValue );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetString(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // A nil or missing value reaches SetString as null, and a number arrives as
                    // its string form.
                    string _name = LuaAPI.lua_tostring(L, 2);
                    string _value = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.SetString( _name, _value );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetFloat(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    // lua_tonumber returns a double that is narrowed to float. 0.1 becomes about
                    // 0.100000001490116, a numeric string such as "1.5" gives 1.5, and other
                    // non-numbers or a missing default give 0.
                    float _defValue = (float)LuaAPI.lua_tonumber(L, 3);
                    
                        float gen_ret = gen_to_be_invoked.GetFloat( _name, _defValue );
                        // The float is widened back to double for Lua, so 0.1f reads in Lua as
                        // 0.10000000149011612.
                        LuaAPI.lua_pushnumber(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetFloat(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    // The same narrowing applies on write: 1e39 is beyond float range and becomes
                    // positive infinity.
                    float _value = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    gen_to_be_invoked.SetFloat( _name, _value );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetBool(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    // The default follows Lua truth, so mgr:GetBool("k") passes false as the
                    // default.
                    bool _defValue = LuaAPI.lua_toboolean(L, 3);
                    
                        bool gen_ret = gen_to_be_invoked.GetBool( _name, _defValue );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetBoolNotSet(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    // GetBoolNotSet reads its arguments exactly as GetBool does. Only the C#
                    // method called differs.
                    bool _defValue = LuaAPI.lua_toboolean(L, 3);
                    
                        bool gen_ret = gen_to_be_invoked.GetBoolNotSet( _name, _defValue );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetBool(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    // mgr:SetBool("k", 0) stores true because 0 is truthy in Lua.
                    bool _value = LuaAPI.lua_toboolean(L, 3);
                    
                    gen_to_be_invoked.SetBool( _name, _value );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetInt(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    // xlua_tointeger gives 0 for a non-number such as nil, so mgr:SetInt("k")
                    // passes 0.
                    int _value = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.SetInt( _name, _value );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HasKey(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // A nil name reaches HasKey as null, and the bool result is pushed as a Lua
                    // boolean.
                    string _name = LuaAPI.lua_tostring(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.HasKey( _name );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DeleteKey(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // DeleteKey receives only the name and its callback returns no results.
                    string _name = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.DeleteKey( _name );
                    
                    
                    
                    return 0;
                }
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Save(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
                
                    // Save takes no arguments beyond the receiver and gives Lua no results.
                    gen_to_be_invoked.Save(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Release(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
            
                
                    // Release takes no arguments beyond the receiver and gives Lua no results.
                    gen_to_be_invoked.Release(  );
                    
                    
                    
                    return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CareereModeNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // On a property read, slot 1 holds the object and the bool value is pushed as a
                // Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.CareereModeNew);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The push happens inside the try block, and the count of 1 is returned after it only
            // when no exception occurred.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_NavalBattleModeNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Reads the NavalBattleModeNew property and pushes it as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.NavalBattleModeNew);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Pvp2ModeNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Reads the Pvp2ModeNew property and pushes it as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.Pvp2ModeNew);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_LevelRaceModeNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Reads the LevelRaceModeNew property and pushes it as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.LevelRaceModeNew);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ChatRoomNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Reads the ChatRoomNew property and pushes it as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.ChatRoomNew);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_PvpRoomNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Reads the PvpRoomNew property and pushes it as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.PvpRoomNew);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AnyNewMode(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // AnyNewMode is read here like the other flags, but it is the only property
                // registered without a setter.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.AnyNewMode);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsRevertY(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Reads the IsRevertY property and pushes it as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsRevertY);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsControlPad(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Reads the IsControlPad property and pushes it as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsControlPad);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Token(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Token is the only string property. A null Token reaches Lua as nil.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Token);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_FBConnected(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Reads the FBConnected property and pushes it as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.FBConnected);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsOpenDFM(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Reads the IsOpenDFM property and pushes it as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsOpenDFM);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CareereModeNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // On assignment, slot 2 holds the new value. It is converted by Lua truth, so
                // mgr.CareereModeNew = nil stores false.
                gen_to_be_invoked.CareereModeNew = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A setter leaves nothing on the stack for Lua.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_NavalBattleModeNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // The assigned value is read from slot 2 with the same truth rule.
                gen_to_be_invoked.NavalBattleModeNew = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Pvp2ModeNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // A value such as the string "no" is truthy in Lua and stores true.
                gen_to_be_invoked.Pvp2ModeNew = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_LevelRaceModeNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // An assignment of false or nil is the only way to store false.
                gen_to_be_invoked.LevelRaceModeNew = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ChatRoomNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Any table or number assigned from Lua stores true.
                gen_to_be_invoked.ChatRoomNew = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_PvpRoomNew(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Like the other flag setters, this performs no type check on slot 2.
                gen_to_be_invoked.PvpRoomNew = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsRevertY(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // mgr.IsRevertY = 0 stores true, because 0 is truthy in Lua.
                gen_to_be_invoked.IsRevertY = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsControlPad(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Booleans from Lua pass through unchanged, and other values follow Lua truth.
                gen_to_be_invoked.IsControlPad = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Token(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // Assigning nil stores null, and assigning the number 123 stores "123".
                gen_to_be_invoked.Token = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_FBConnected(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // The value is read from slot 2 by Lua truth, like the other flag setters.
                gen_to_be_invoked.FBConnected = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsOpenDFM(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    LocalUserProfileManager gen_to_be_invoked = (LocalUserProfileManager)translator.FastGetCSObj(L, 1);
                // The last setter registered, following the same pattern: the value is read from
                // slot 2 by Lua truth and nothing is returned.
                gen_to_be_invoked.IsOpenDFM = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
