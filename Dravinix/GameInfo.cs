/*
 * Holds per-battle shared state: the player's camp, the player object, the target, friend and
 * enemy unit lists, and the current plane name. Init picks the camp from Photon data in online
 * modes. Release resets only the plane name.
 */
using UnityEngine;
using Dravinix;
using System.Collections.Generic;

/// <summary>
/// 战场数据 
/// 临时放的一些数据，大家可以随时添加属性，后续根据需要封装
/// </summary>
public class GameInfo :  MonoBehaviourSingleton<GameInfo>
{
    /// <summary>
    /// Stored already squared: 500 × 500 × 100 gives 25,000,000.
    /// </summary>
    public static float TargetChangeDistaceSqr = 500f * 500f * 100.0f;
	public static float AutoTargetChangeDistaceSqr = 400f * 400f * 100.0f;

    public   Camps camp;
	public GameObject Player;

    /// <summary>
    /// 任务目标，在开始动态加载 ，根据场景中 TaskTargetPro
    /// </summary>
    public Transform GlobalTarget;

    /// <summary>
    /// 敌对英雄
    /// </summary>
    public List<UnitManager> enemyUnitMangerList = new List<UnitManager>();

    /// <summary>
    /// 同阵营英雄
    /// </summary>
    public List<UnitManager> friendUnitMangerList = new List<UnitManager>();

	/// <summary>
    /// 当前战场位置
    /// </summary>
    public string currentPlaneName = string.Empty;

    public Vector3 PlayerPosition
    {
        get
        {
            // Returns the origin when there is no player, so callers cannot tell that case apart
            // from a player standing at zero.
            if (Player != null)
            {
                return Player.transform.position;
            }
            return Vector3.zero;
        }
    }

    public override void Init()
    {
        // Only the Photon 1v1 and 2v2 modes ask PhotonDataMgr for the camp; all other modes use
        // Blue.
        if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_1V1
            || MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_2V2)
        {
            camp = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetMyPlayerCamp();
        }
        else
        {
            camp = Camps.Blue;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    public override void Release()
    {
        // The unit lists, Player and GlobalTarget keep their values across Release.
        currentPlaneName = string.Empty;
    }

    public bool IsInTutorialBattlefield()
    {
        // Requires both an existing BattleManager and the tutorial game mode.
        if (BattleManager.Exist() && MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.TUTORIAL)
        {
            return true;
        }

        return false;
    }
}
