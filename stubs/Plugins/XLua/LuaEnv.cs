// Stand-in for xLua's LuaEnv and LuaTable: each hands on to an NLua state (Lua 5.4 through KeraLua), which runs the scripts and passes C# objects to Lua as NLua does.
using System;
using System.Collections.Generic;
using System.Text;
using KeraLua;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        // Reads a script file for require; gives null when there is none.
        public delegate byte[] CustomLoader(ref string filepath);

        public readonly object luaEnvLock = new object();

        // The Lua state.
        public readonly IntPtr rawL;

        public readonly ObjectTranslator translator;

        public LuaTable Global { get; private set; }

        private readonly NLua.Lua _lua = new NLua.Lua();

        private readonly List<CustomLoader> _loaders = new List<CustomLoader>();

        // Held here so that the native state's callback stays alive.
        private readonly KeraLua.LuaFunction _searcher;

        public LuaEnv()
        {
            _lua.State.Encoding = Encoding.UTF8;
            rawL = _lua.State.Handle;
            translator = new ObjectTranslator(this);
            Global = new LuaTable(_lua, null);
            ObjectTranslatorPool.Instance.Add(rawL, translator);
            // require asks the custom loaders right after package.preload.
            _searcher = SearchLoaders;
            KeraLua.Lua L = _lua.State;
            L.GetGlobal("table");
            L.GetField(-1, "insert");
            L.GetGlobal("package");
            L.GetField(-1, "searchers");
            L.Remove(-2);
            L.PushInteger(2);
            L.PushCFunction(_searcher);
            L.Call(3, 0);
            L.Pop(1);
        }

        public void AddLoader(CustomLoader loader)
        {
            _loaders.Add(loader);
        }

        // The game passes no env: the chunk runs in the globals.
        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return _lua.DoString(chunk, chunkName);
        }

        public object[] DoString(byte[] chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return _lua.DoString(chunk, chunkName);
        }

        // A step of Lua's collector, which lets go of the C# objects that only Lua held.
        public void Tick()
        {
            _lua.State.GarbageCollector(LuaGC.Step, 0);
        }

        public void Dispose()
        {
            ObjectTranslatorPool.Instance.Remove(rawL);
            _lua.Dispose();
        }

        // The searcher of require: the chunk of the first custom loader that has the module, else why none has it.
        private int SearchLoaders(IntPtr state)
        {
            KeraLua.Lua L = KeraLua.Lua.FromIntPtr(state);
            string name = L.ToString(1);
            foreach (CustomLoader loader in _loaders)
            {
                string path = name;
                byte[] bytes = loader(ref path);
                if (bytes == null)
                {
                    continue;
                }
                if (L.LoadBuffer(bytes, "@" + path) != LuaStatus.OK)
                {
                    return 1;
                }
                L.PushString(path);
                return 2;
            }
            L.PushString("\n\tno custom loader has '" + name + "'");
            return 1;
        }
    }

    // A Lua table, reached by its path from the globals (the globals themselves have none).
    public class LuaTable
    {
        private readonly NLua.Lua _lua;
        private readonly string _path;

        internal LuaTable(NLua.Lua lua, string path)
        {
            _lua = lua;
            _path = path;
        }

        // A function comes as the delegate type asked for, a table as a LuaTable, nil as the default.
        public T Get<T>(string key)
        {
            string path = _path == null ? key : _path + "." + key;
            object value = _lua[path];
            if (value is NLua.LuaFunction && typeof(Delegate).IsAssignableFrom(typeof(T)))
            {
                return (T)(object)_lua.GetFunction(typeof(T), path);
            }
            if (value is NLua.LuaTable)
            {
                return (T)(object)new LuaTable(_lua, path);
            }
            return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
