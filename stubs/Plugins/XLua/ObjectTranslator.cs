// Stand-in for xLua's ObjectTranslator, ObjectTranslatorPool, DelegateBridgeBase and Utils: the glue between Lua and C#.
// xLua's generated bindings are not used (NLua binds C# by itself), so nothing is ever on their stack: reads give nothing and pushes and registrations are dropped.
using System;
using System.Collections.Generic;

namespace XLua
{
    public class ObjectTranslator
    {
        public readonly LuaEnv luaEnv;

        public ObjectTranslator(LuaEnv luaenv)
        {
            luaEnv = luaenv;
        }

        public object GetObject(IntPtr L, int index, Type type) { return null; }

        public object FastGetCSObj(IntPtr L, int index) { return null; }

        public T GetDelegate<T>(IntPtr L, int index) where T : class { return null; }

        public bool Assignable<T>(IntPtr L, int index) { return false; }

        public void Get<T>(IntPtr L, int index, out T value) { value = default(T); }

        public void Push(IntPtr L, object o) { }

        public void PushAny(IntPtr L, object o) { }
    }

    // Finds the translator of a Lua state.
    public class ObjectTranslatorPool
    {
        public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();

        private readonly Dictionary<IntPtr, ObjectTranslator> _translators = new Dictionary<IntPtr, ObjectTranslator>();

        public void Add(IntPtr L, ObjectTranslator translator) { _translators[L] = translator; }

        public void Remove(IntPtr L) { _translators.Remove(L); }

        public ObjectTranslator Find(IntPtr L)
        {
            ObjectTranslator translator;
            _translators.TryGetValue(L, out translator);
            return translator;
        }
    }

    // Base of the generated DelegateBridge: a Lua function called from C#.
    public class DelegateBridgeBase
    {
        protected LuaEnv luaEnv;
        protected int luaReference;
        protected int errorFuncRef;

        // Calls the prepared Lua function; there is none to call.
        public void PCall(IntPtr L, int nArgs, int nResults, int errFunc) { }
    }

    // Registers the generated wrappers of C# types in a Lua state; NLua binds C# by itself, so nothing is registered.
    public static class Utils
    {
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;
        public const int CLS_IDX = -4;

        // The function arguments are the generated lua_CSFunction callbacks.
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1) { }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, Delegate csIndexer, Delegate csNewIndexer, Type base_type, Delegate arrayIndexer, Delegate arrayNewIndexer) { }

        public static void BeginClassRegister(Type type, IntPtr L, Delegate creator, int class_field_count, int static_getter_count, int static_setter_count) { }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator) { }

        public static void RegisterFunc(IntPtr L, int idx, string name, Delegate func) { }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj) { }
    }
}
