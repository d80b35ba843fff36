/*
 * Owns a single lazily created xLua environment and loads Lua source by trying Loader.LuaLoader
 * first, then Resources under the bare name, then Resources under "xlua/". LoadMainSctipt requires
 * the main script and then creates or refreshes LuaFuncMgr, catching errors from each step on its
 * own. Update ticks the environment at most once per second. YieldAndCallback runs a callback
 * after a coroutine or yield instruction finishes.
 */
using System.Collections;
using UnityEngine;
using XLua;

public class XLuaEnvManager : MonoSingleton<XLuaEnvManager>
{
    /// <summary>
    /// Static, so every access path shares one environment; Unload clears it, and the next Env
    /// access builds a new one with the loader attached.
    /// </summary>
    private static LuaEnv _luaEnv = null;

    public LuaFuncMgr FuncMgr { get; private set; }

    /// <summary>
    /// The shared environment, as Env gives it.
    /// </summary>
    public static LuaEnv LuaEnvInst
    {
        get { return Inst.Env; }
    }

    public LuaEnv Env
    {
        get
        {
            if (_luaEnv == null)
            {
                _luaEnv = new LuaEnv();
                _luaEnv.AddLoader(CustomLuaLoader);
            }
            return _luaEnv;
        }
    }

    private static byte[] CustomLuaLoader(ref string fileName)
    {
        byte[] bytes = null;

        try
        {
            // Any exception here is swallowed so the Resources fallbacks still run.
            var v = Loader.LuaLoader(fileName);
            if (v != null)
            {
                bytes = v.bytes;
            }
        }
        catch (System.Exception)
        {
            //ignore
        }

        if (bytes == null)
        {
            TextAsset text = Resources.Load<TextAsset>(fileName);
            if (text != null)
            {
                bytes = text.bytes;
            }
        }

        if (bytes == null)
        {
            TextAsset text = Resources.Load<TextAsset>("xlua/" + fileName);
            if (text != null)
            {
                bytes = text.bytes;
            }
        }

        if (bytes == null)
        {
            Debug.LogErrorFormat("{0}文件不存在!", fileName);
        }

        return bytes;
    }

    public void LoadMainSctipt()
    {
        // 加载热更主脚本
        try
        {
            // If this require fails, the error is logged and the LuaFuncMgr step below still runs.
            Env.DoString("require 'luaScript_main'", "chunk", null);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Lua 脚本载入报错! 请检查 luaScript_main ");
            Debug.LogException(e);
        }

        try
        {
            if (FuncMgr == null)
            {
                FuncMgr = new LuaFuncMgr(Env);
            }
            else
            {
                FuncMgr.Refresh(Env);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("Lua 环境初始化失败!请检查 lua 脚本!");
            Debug.LogException(e);
        }
    }

    public void Unload()
    {
        _luaEnv = null;
    }

    protected override void Construct()
    { }

    public override void Release()
    { }

    private float _lastUpdateTime = 0;
    private void Update()
    {
        // Real time is used, e.g. with the last tick at 10.0 seconds, the next one happens on the
        // first frame after 11.0.
        if (Time.realtimeSinceStartup - _lastUpdateTime > 1)
        {
            _lastUpdateTime = Time.realtimeSinceStartup;
            if (_luaEnv != null)
            {
                _luaEnv.Tick();
            }
        }
    }


    public void YieldAndCallback(object to_yield, System.Action callback)
    {
        StartCoroutine(CoBody(to_yield, callback));
    }

    IEnumerator CoBody(object to_yield, System.Action callback)
    {
        // An IEnumerator runs as a nested coroutine; anything else, such as a wait instruction, is
        // yielded directly before the callback runs.
        if (to_yield is IEnumerator)
        {
            yield return StartCoroutine((IEnumerator)to_yield);
        }
        else
        {
            yield return to_yield;
        }

        callback();
    }
}
