/*
 * Makes the DamageSource enum usable from Lua through xLua: __Register sets up an instance
 * metatable with no members, then a class table holding six named values and a __CastFrom
 * function. __CastFrom turns a Lua number or a member name into a pushed DamageSource, and raises
 * a Lua error for any other input.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;


namespace XLua.CSObjectWrap
{
    public class DravinixDamageSourceWrap
    {
        public DravinixDamageSourceWrap()
        {
        }

        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The zero counts register no instance methods, getters or setters, so DamageSource
            // objects carry only the default metatable.
            Utils.BeginObjectRegister(typeof(Dravinix.DamageSource), L, translator, 0, 0, 0, 0, -1);
            
            Utils.EndObjectRegister(typeof(Dravinix.DamageSource), L, translator, null, null,
                null, null, null);

            // Seven class fields are reserved: the six enum values plus __CastFrom.
            Utils.BeginClassRegister(typeof(Dravinix.DamageSource), L, null, 7, 0, 0);
            // Each named value becomes a field of the class table, read from Lua by the same name.
            Utils.RegisterObject(L, translator, -4, "Unknown", Dravinix.DamageSource.Unknown);
            Utils.RegisterObject(L, translator, -4, "Cannon", Dravinix.DamageSource.Cannon);
            Utils.RegisterObject(L, translator, -4, "Missile", Dravinix.DamageSource.Missile);
            Utils.RegisterObject(L, translator, -4, "Bomb", Dravinix.DamageSource.Bomb);
            Utils.RegisterObject(L, translator, -4, "Plane", Dravinix.DamageSource.Plane);
            Utils.RegisterObject(L, translator, -4, "Terrain", Dravinix.DamageSource.Terrain);
            Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(Dravinix.DamageSource), L, translator);
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CastFrom(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            if(lua_type == LuaTypes.LUA_TNUMBER)
            {
                // The number is narrowed to byte before the enum cast, so only its low eight bits
                // count: 257 becomes 1. Values outside the named members are pushed as they are.
                translator.PushDravinixDamageSource(L, (Dravinix.DamageSource)(byte)LuaAPI.xlua_tointeger(L, 1));
            }
            else if (lua_type == LuaTypes.LUA_TSTRING)
            {
                // The string is compared with each member name in turn, and the first match is
                // pushed.
                if (LuaAPI.xlua_is_eq_str(L, 1, "Unknown"))
                {
                    translator.PushDravinixDamageSource(L, Dravinix.DamageSource.Unknown);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Cannon"))
                {
                    translator.PushDravinixDamageSource(L, Dravinix.DamageSource.Cannon);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Missile"))
                {
                    translator.PushDravinixDamageSource(L, Dravinix.DamageSource.Missile);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Bomb"))
                {
                    translator.PushDravinixDamageSource(L, Dravinix.DamageSource.Bomb);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Plane"))
                {
                    translator.PushDravinixDamageSource(L, Dravinix.DamageSource.Plane);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Terrain"))
                {
                    translator.PushDravinixDamageSource(L, Dravinix.DamageSource.Terrain);
                }
                else
                {
                    // luaL_error raises a Lua error instead of returning normally, so no value is
                    // pushed.
                    return LuaAPI.luaL_error(L, "invalid string for Dravinix.DamageSource!");
                }
            }
			else
			{
			    return LuaAPI.luaL_error(L, "invalid lua type for Dravinix.DamageSource! Expect number or string, got + " + lua_type);
            }
            // One result, the converted enum, is left on the Lua stack.
            return 1;
        }
    }

}
