/*
 * Holds the settings chosen before a battle, such as game mode, terrain, mission index and race
 * type, in one MonoSingleton that survives scene loads, and derives mode checks from the stored
 * mode.
 */
using UnityEngine;

public class BeforeGameInfo : MonoSingleton<BeforeGameInfo>
{
    [SerializeField]
    public GameModes gameMode;
    public GameModes GameMode
    {
        get
        {
            return gameMode;
        }
        set
        {
            gameMode = value;
        }
    }

    [SerializeField]
    public TerrainNames terrainName;
    public TerrainNames TerrainName
    {
        get { return terrainName; }
        // While isDebug is set, assignments are ignored and the current terrain is kept.
        set
        {
            if (!isDebug)
            {
                terrainName = value;
            }
        }
    }
    /// <summary>
    /// Starts at 1. BattlefieldPlaneMgr uses it as the mission, level or race id, depending on the
    /// mode.
    /// </summary>
    public int missionIndex = 1;
    public LevelRaceType levelRaceType;
    //测试
    public string TestPlaneName;
    public bool isDebug;
    public UnitProperty unitProperty;
    private void Awake()
    {
        // Keeps this object alive across scene loads, so the settings stay readable after a scene
        // change.
        DontDestroyOnLoad(this);
    }
    public override void Release()
    {
    }
    public bool PvpMode
    {
        get { return gameMode == GameModes.PHOTON_VER_1V1 || gameMode == GameModes.PHOTON_VER_2V2; }
    }

    /// <summary>
    /// Uses the same test as PvpMode, so only the two Photon modes report true.
    /// </summary>
    public bool IgnorePauseMode
    {
        get { return gameMode == GameModes.PHOTON_VER_1V1 || gameMode == GameModes.PHOTON_VER_2V2; }
    }

    /// <summary>
    /// 是否是：独立战斗（与大地图对象无关）的战斗
    /// 用于玩家退出战斗时判断跳转到大地图还是随机跳转返回大厅的地图
    /// </summary>
    public bool IsIndependentCombat
    {
        // True only for SCUFFLE; every other mode returns false.
        get
        {
            bool isLabs = false;
            if (gameMode == GameModes.SCUFFLE)
            {
                isLabs = true;
            }
            return isLabs;
        }
    }
}
