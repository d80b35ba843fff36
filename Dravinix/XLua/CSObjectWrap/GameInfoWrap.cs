/*
 * Exposes a GameInfo object and its two static float fields to Lua scripts running under XLua.
 * __Register must run against a Lua state before scripts use the type: it first builds the
 * instance table of methods, getters and setters, then the class table holding the constructor and
 * the static accessors. Each callback follows one path: find the ObjectTranslator for the state,
 * take the GameInfo from stack slot 1, read or write a single member, and return the number of
 * values it left on the Lua stack. Any C# exception becomes a Lua error carrying the exception
 * text, so failures surface as errors in the calling script.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using UnityEngine;
using System;
using System.Collections.Generic;
using XLua;

namespace XLua.CSObjectWrap
{
    public class GameInfoWrap
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(GameInfo);
			// The last three counts match what is registered below: 3 methods, 7 getters and 6
			// setters, with 0 metamethods. Adding or removing a registration without updating
			// these numbers leaves them out of step with the calls that follow.
			Utils.BeginObjectRegister(type, L, translator, 0, 3, 7, 6);
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", _m_Release);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsInTutorialBattlefield", _m_IsInTutorialBattlefield);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "PlayerPosition", _g_get_PlayerPosition);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "enemyUnitMangerList", _g_get_enemyUnitMangerList);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "friendUnitMangerList", _g_get_friendUnitMangerList);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "camp", _g_get_camp);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Player", _g_get_Player);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "GlobalTarget", _g_get_GlobalTarget);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "currentPlaneName", _g_get_currentPlaneName);
			
			
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "enemyUnitMangerList", _s_set_enemyUnitMangerList);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "friendUnitMangerList", _s_set_friendUnitMangerList);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "camp", _s_set_camp);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Player", _s_set_Player);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "GlobalTarget", _s_set_GlobalTarget);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "currentPlaneName", _s_set_currentPlaneName);
            
			// Closes the instance registration opened by BeginObjectRegister, so every instance
			// RegisterFunc call must come before this line and after the Begin call.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// Class-level registration works like the instance one: __CreateInstance becomes the
			// constructor, and the counts cover 2 static getters and 2 static setters.
			// EndClassRegister must follow the last static registration.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 2, 2);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "TargetChangeDistaceSqr", _g_get_TargetChangeDistaceSqr);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "AutoTargetChangeDistaceSqr", _g_get_AutoTargetChangeDistaceSqr);
			
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "TargetChangeDistaceSqr", _s_set_TargetChangeDistaceSqr);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "AutoTargetChangeDistaceSqr", _s_set_AutoTargetChangeDistaceSqr);
            
			Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Builds a GameInfo only when exactly one value is on the Lua stack; any call passing
        /// extra arguments skips the branch and reaches the invalid-arguments error at the end.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    GameInfo __cl_gen_ret = new GameInfo();
                    translator.Push(L, __cl_gen_ret);
                    // Returns 1 because one value, the new object, was pushed for Lua to receive.
                    return 1;
                }
                
            }
            catch(Exception __gen_e) {
                // luaL_error raises a Lua error with the full exception text; its result is
                // returned only so the callback exits on this path.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reached only when the argument count did not match, since the successful branch has
            // already returned.
            return LuaAPI.luaL_error(L, "invalid arguments to GameInfo constructor!");
        }
        
        
        /// <summary>
        /// Lua calls this as a method, so slot 1 holds the receiving object. A value there that is
        /// not a GameInfo fails the cast, and a null receiver fails on the call; both exceptions
        /// are caught and reported as Lua errors.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Init(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                
                
                {
                    
                    gen_to_be_invoked.Init(  );
                    
                    
                    
                    // Init returns nothing, so the callback reports 0 results.
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as Init: the object comes from slot 1, Release is called on it, and no values
        /// go back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Release(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                
                
                {
                    
                    gen_to_be_invoked.Release(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// The bool result is pushed as a native Lua boolean, and the return value 1 tells Lua that
        /// one result is waiting on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_IsInTutorialBattlefield(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                
                
                {
                    
                    bool __cl_gen_ret = gen_to_be_invoked.IsInTutorialBattlefield(  );
                    LuaAPI.lua_pushboolean(L, __cl_gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        
        /// <summary>
        /// Vector3 is a struct, so the property yields a value, which is pushed through the
        /// dedicated Vector3 routine rather than the generic Push. PlayerPosition has no setter
        /// registered, so Lua can only read it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PlayerPosition(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.PlayerPosition);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// List&lt;UnitManager&gt; is a reference type, so Lua receives a handle to the same list
        /// the GameInfo holds. Adding to it from Lua changes that list, while assigning the field
        /// goes through the matching setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_enemyUnitMangerList(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.enemyUnitMangerList);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_friendUnitMangerList(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.friendUnitMangerList);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// camp is pushed as a Camps enum value through the generic Push; its setter reads it back
        /// with translator.Get.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_camp(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.camp);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Player(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Player);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_GlobalTarget(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.GlobalTarget);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Static getters take no object from the stack and never look up the translator, because
        /// they read GameInfo.TargetChangeDistaceSqr directly.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_TargetChangeDistaceSqr(RealStatePtr L)
        {
            try {
                // lua_pushnumber takes a double, so the float field is widened on the way to Lua.
                LuaAPI.lua_pushnumber(L, GameInfo.TargetChangeDistaceSqr);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_AutoTargetChangeDistaceSqr(RealStatePtr L)
        {
            try {
                LuaAPI.lua_pushnumber(L, GameInfo.AutoTargetChangeDistaceSqr);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The string is pushed as a Lua string, so Lua receives text rather than an object handle.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_currentPlaneName(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.currentPlaneName);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Instance setters receive the object at slot 1 and the new value at slot 2; the value is
        /// converted to List&lt;UnitManager&gt; before being stored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_enemyUnitMangerList(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                // A slot-2 value that cannot be treated as List<UnitManager> makes the cast throw,
                // and the catch turns that into a Lua error without changing the field.
                gen_to_be_invoked.enemyUnitMangerList = (System.Collections.Generic.List<UnitManager>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<UnitManager>));
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_friendUnitMangerList(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.friendUnitMangerList = (System.Collections.Generic.List<UnitManager>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<UnitManager>));
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Reads slot 2 into a Camps local through the translator first and assigns only
        /// afterwards, so a failed conversion leaves camp unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_camp(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                Camps gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.camp = gen_value;
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Player is stored as a GameObject and GlobalTarget, below, as a Transform; each uses the
        /// same slot-1 object and slot-2 value pattern with a type-checked GetObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_Player(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Player = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_GlobalTarget(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.GlobalTarget = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Static setters take the new value from slot 1, unlike instance setters where slot 1 is
        /// the object and slot 2 the value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_TargetChangeDistaceSqr(RealStatePtr L)
        {
		    try {
                // The Lua number arrives as a double and is narrowed to float, so a value such as
                // 0.1 is stored as the nearest float rather than exactly.
                GameInfo.TargetChangeDistaceSqr = (float)LuaAPI.lua_tonumber(L, 1);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_AutoTargetChangeDistaceSqr(RealStatePtr L)
        {
		    try {
                // Same narrowing as TargetChangeDistaceSqr: the double read from slot 1 is cast to
                // float before being stored in the static field.
                GameInfo.AutoTargetChangeDistaceSqr = (float)LuaAPI.lua_tonumber(L, 1);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Takes the string from slot 2 with lua_tostring and stores it as currentPlaneName on the
        /// object at slot 1; no values go back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_currentPlaneName(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameInfo gen_to_be_invoked = (GameInfo)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.currentPlaneName = LuaAPI.lua_tostring(L, 2);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
		
		
    }
}
