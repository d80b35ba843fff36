// Stand-in for xLua's LuaEnv and LuaTable: no Lua machine runs here, so no script is loaded or run and Lua globals read as default.
using System;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        // Reads a script file for require; gives null when there is none.
        public delegate byte[] CustomLoader(ref string filepath);

        public readonly object luaEnvLock = new object();

        // The Lua state; there is none, so it is zero.
        public readonly IntPtr rawL = IntPtr.Zero;

        public readonly ObjectTranslator translator;

        public LuaTable Global { get; private set; }

        public LuaEnv()
        {
            translator = new ObjectTranslator(this);
            Global = new LuaTable();
            ObjectTranslatorPool.Instance.Add(rawL, translator);
        }

        // No script is ever run, so the loader is never asked for one.
        public void AddLoader(CustomLoader loader) { }

        // The chunk is not run; it gives no results.
        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return new object[0];
        }

        public object[] DoString(byte[] chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return new object[0];
        }

        // Nothing is collected between frames.
        public void Tick() { }

        public void Dispose()
        {
            ObjectTranslatorPool.Instance.Remove(rawL);
        }
    }

    // A Lua table; with no script run it holds nothing.
    public class LuaTable
    {
        public T Get<T>(string key)
        {
            return default(T);
        }
    }
}
