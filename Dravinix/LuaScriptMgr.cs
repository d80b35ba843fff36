/*
 * Loads Lua code into the shared xLua environment as a data-manager singleton. LoadConfig runs the
 * main script first and then the hotfix script for the current platform and version, if that file
 * exists. funcMgr is built once from the environment and refreshed on later loads. DoString runs
 * any script text in the same environment after logging it.
 */
using UnityEngine;
using XLua;
using MyDebug;
using GameFramework;


public class LuaScriptMgr : DataMgrSingleton<LuaScriptMgr>
{
    /// <summary>
    /// Created on the first load and refreshed on later ones, so callers holding FuncMgr keep the
    /// same object.
    /// </summary>
    private LuaFuncMgr funcMgr = null;
    public LuaFuncMgr FuncMgr
    {
        get { return funcMgr; }
    }


    protected override void LoadConfig()
    {
        LoadLuaScriptMain();
        LoadLuaHotfixScript_CurGameVersion();
    }

    /// <summary>
    /// 热更新后 调用这个来解析 ，打包的时候会导出这个文件
    /// </summary>
    private void LoadLuaScriptMain()
    {
        LuaEnv luaenv = XLuaEnvManager.Inst.Env;
        // The main chunk runs before funcMgr is built or refreshed, so it is given the environment
        // after this script has executed.
        luaenv.DoString(Loader.LuaLoader("luaScript_main").bytes,"chunk",null);
        if ( funcMgr == null)
        {
            funcMgr = new LuaFuncMgr(luaenv);
        }else
        {
            funcMgr.Refresh(luaenv);
        }
       
    }

    /// <summary>
    /// 加载当前版本的热更新
    /// </summary>
    private void LoadLuaHotfixScript_CurGameVersion()
    {
        // Platform and version come from GameConfigManager's current config.
        PlatformConfig platformConfig = GetPlatformConfig();
        string curPlatform = platformConfig.platform.ToString();
        string curVersion = platformConfig.version.Replace('.', '_');
        // Dots become underscores in the name, e.g. platform X with version 1.2.3 gives
        // luaScript_hotfix_X_1_2_3.
        string curFileName = string.Format("luaScript_hotfix_{0}_{1}", curPlatform, curVersion);
        // When no file exists for this version, nothing is loaded and no error is raised.
        if (ConfigDataHelper.IsFileExist(curFileName))
        {
            LuaEnv luaenv = XLuaEnvManager.Inst.Env;
            luaenv.DoString(ConfigDataHelper.ReadBytes(curFileName), "chunk", null);
        }
    }


    /// <summary>
    /// Logs the full script text as a warning, then runs it under the chunk name "chunk".
    /// </summary>
    public void DoString(string luaScript)
    {
        MyDebug.Debug.LogWarning("do lua script => " + luaScript);
        LuaEnv luaenv = XLuaEnvManager.Inst.Env;
        luaenv.DoString(luaScript, "chunk", null);
    }

    /// <summary>
    /// 获取当前游戏配置 版本控制 平台
    /// </summary>
    /// <returns></returns>
    private PlatformConfig GetPlatformConfig()
    {
        bool isInEditor = false;
        PlatformConfig config = null;
        if ( isInEditor)
        {
            GameConfig gameConfig = Resources.Load("ScriptableObjects/GameConfig/GameConfig", typeof(GameConfig)) as GameConfig;
            config = gameConfig.CurrentConfig;
        }else
        {
            config = MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig;
        }
        return config;
    }
}
