using UnityEngine;
using Object = UnityEngine.Object;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;
using XLua;
using Dravinix;

public class LuaFuncMgr
{
    private Delegate_GetPlayerEnterAnimIdx luaFunc_GetPlayerEnterAnimIdx;
    private Delegate_GetPvpTerrain luaFunc_GetPvpTerrain;
    private Delegate_GetMissileColliderSize luaFunc_GetMissileColliderSize;
    private Delegate_CalcMedal luaFunc_CalcMedal;
    private Delegate_GetPhotonIdentity luaFunc_GetPhotonIdentity;
    private Delegate_LuaTest luaFun_LuaTest;

    #region Funcs
    public LuaFuncMgr (LuaEnv env)
    {
        Refresh (env);
    }

    public int GetPlayerEnterAnimIdx (GameMode gameMode, int playerPlaneIdx, int maxClipCnt)
    {
        return luaFunc_GetPlayerEnterAnimIdx (gameMode, playerPlaneIdx, maxClipCnt);
    }

    public TerrainName GetPvpTerrain () {
        return luaFunc_GetPvpTerrain ();
    }

    public float GetMissileColliderSize(GameMode mode, float missilePrecision) {
        return luaFunc_GetMissileColliderSize(mode, missilePrecision);
    }

    public int CalcMedal(int gameResult, float myTeamMedal, float opponentMedal) {
        return luaFunc_CalcMedal (gameResult, myTeamMedal, opponentMedal);
    }

    public string GetPhotonIdentity() {
        return luaFunc_GetPhotonIdentity ();
    }
    #endregion Funcs

    #region Tools

    public void Refresh (LuaEnv env) {
        luaFunc_GetMissileColliderSize = env.Global.Get<Delegate_GetMissileColliderSize> ("GetMissileColliderSize");
        luaFunc_GetPlayerEnterAnimIdx = env.Global.Get<Delegate_GetPlayerEnterAnimIdx> ("GetPlayerEnterAnimIdx");
        luaFunc_GetPvpTerrain = env.Global.Get<Delegate_GetPvpTerrain> ("GetPvpTerrain");
        luaFunc_CalcMedal = env.Global.Get<Delegate_CalcMedal> ("CalcMedal");
        luaFunc_GetPhotonIdentity = env.Global.Get<Delegate_GetPhotonIdentity> ("GetPhotonIdentity");
    }

    #endregion Tools

    #region Delegates

    [CSharpCallLua]
    public delegate int Delegate_GetPlayerEnterAnimIdx (GameMode gameMode, int playerPlaneIdx, int maxClipCnt);

    [CSharpCallLua]
    public delegate TerrainName Delegate_GetPvpTerrain ();

    [CSharpCallLua]
    public delegate float Delegate_GetMissileColliderSize(GameMode gameMode, float missilePrecision);

    [CSharpCallLua]
    public delegate int Delegate_CalcMedal(int gameResult, float myTeamMedal, float opponentMedal);

    [CSharpCallLua]
    public delegate string Delegate_GetPhotonIdentity();

    [CSharpCallLua]
    public delegate void Delegate_LuaTest();
    #endregion Delegates
}
