/*
 * Registers the SupportedLanguage enum with Lua. Its twelve named values and a __CastFrom function
 * are placed in the class table, between the begin and end class-registration calls. __CastFrom
 * converts Lua argument 1 in one of two ways. An integer is cast directly to SupportedLanguage,
 * while a string is checked against each language name in declaration order. The chosen value is
 * pushed through the ObjectTranslator found for L. Adding a language requires a new registration
 * line, a new string branch, and a higher field count.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class SupportedLanguageWrap 
    {
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			Utils.BeginObjectRegister(typeof(SupportedLanguage), L, translator, 0, 0, 0, 0, -1);

			Utils.EndObjectRegister(typeof(SupportedLanguage), L, translator, null, null, 
			    null, null, null);

		    // 13 is the twelve language constants plus __CastFrom.
		    Utils.BeginClassRegister(typeof(SupportedLanguage), L, null, 13, 0, 0);
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Simplified_Chinese", SupportedLanguage.Simplified_Chinese);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Traditional_Chinese", SupportedLanguage.Traditional_Chinese);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "English", SupportedLanguage.English);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Japanese", SupportedLanguage.Japanese);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Korean", SupportedLanguage.Korean);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Russian", SupportedLanguage.Russian);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "French", SupportedLanguage.French);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "German", SupportedLanguage.German);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Spanish", SupportedLanguage.Spanish);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Portuguese", SupportedLanguage.Portuguese);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Italian", SupportedLanguage.Italian);
			// Chinese is a member of its own, separate from Simplified_Chinese and
			// Traditional_Chinese, and it has its own entry and branch.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Chinese", SupportedLanguage.Chinese);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(typeof(SupportedLanguage), L, translator);
		}
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            
            // A number is cast to SupportedLanguage with no check that it names a member.
            if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // For example, an integer with no named member still becomes a SupportedLanguage
			    // value instead of raising an error.
			    translator.PushSupportedLanguage(L, (SupportedLanguage)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
            	// Each string test compares argument 1 with one member name; the chain stops at
            	// the first that matches.
            	if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Simplified_Chinese"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.Simplified_Chinese);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Traditional_Chinese"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.Traditional_Chinese);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "English"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.English);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Japanese"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.Japanese);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Korean"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.Korean);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Russian"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.Russian);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "French"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.French);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "German"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.German);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Spanish"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.Spanish);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Portuguese"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.Portuguese);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Italian"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.Italian);
                }
            	else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Chinese"))
                {
                    translator.PushSupportedLanguage(L, SupportedLanguage.Chinese);
                }
            	else
            	{
            	    // A string naming none of the twelve languages raises a Lua error.
            	    return LuaDLL.Lua.luaL_error(L, "invalid string for SupportedLanguage!");
            	}
            }
			else
			{
			    // Nil, booleans, tables and userdata are rejected, and the received LuaTypes value
			    // is appended to the message.
			    return LuaDLL.Lua.luaL_error(L, "invalid lua type for SupportedLanguage! Expect number or string, got + " + lua_type);
			}
            
			
            // The single pushed SupportedLanguage is the one value returned to Lua.
            return 1;
        }
    }
}
