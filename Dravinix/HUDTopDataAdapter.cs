/*
 * Builds the top-of-screen battle HUD strip for the current game mode and forwards mode-specific
 * updates to it. Init picks a prefab name from the mode and starts a coroutine. The coroutine
 * waits until the battlefield has finished loading, then instantiates that prefab under this
 * object and keeps its InGameTopData component. Each update method casts that stored component to
 * the type its mode expects and does nothing when the cast fails. Calls made before creation
 * finishes, for an unmapped mode or for another mode's component are therefore silently dropped.
 */
using System.Collections;
using Photon;
using UnityEngine;
using Dravinix;
using VelviVo;

public class HUDTopDataAdapter : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Component of the instantiated prefab. It stays null until CreateTopDataArea finishes, and
    /// every mode-specific update casts from it.
    /// </summary>
    private InGameTopData topData;
    /// <summary>
    /// The same object as topData, kept only when it is a TimeInGameTopData, so DoUpdateTime can
    /// work whatever the mode.
    /// </summary>
    private TimeInGameTopData _timeInGameTopData;

    public void Init(Dravinix.GameMode gameMode)
    {
        // Modes not listed below leave this empty, and Init then creates nothing.
        string prefabName = string.Empty;

        switch (gameMode)
        {
            case Dravinix.GameMode.BOSS:
                prefabName = "InGameTopData_Boss";
                break;

            case Dravinix.GameMode.CANNON_ONLY:
                prefabName = "InGameTopData_CannonOnly";
                break;

            case Dravinix.GameMode.SURVIVAL:
                prefabName = "InGameTopData_Survive";
                break;

            case Dravinix.GameMode.LABS_NAVAL_BATTLE:
                prefabName = "InGameTopData_Naval";
                break;

            // 决斗模式
            case Dravinix.GameMode.DUEL:
                prefabName = "InGameTopData_Duel";
                break;

            case Dravinix.GameMode.SCUFFLE:
                prefabName = "InGameTopData_Scuffle";
                break;

            // All five Photon versus and practice modes share one prefab.
            case Dravinix.GameMode.PHOTON_VER_1V1:
            case Dravinix.GameMode.PHOTON_VER_2V2:
            case Dravinix.GameMode.PHOTON_VER_4V4:
            case Dravinix.GameMode.PHOTON_PRACTICE_1V1:
            case Dravinix.GameMode.PHOTON_PRACTICE_2V2:
                prefabName = "InGameTopData_Ver";
                break;

            case Dravinix.GameMode.PHOTON_ACT_BDB:
                prefabName = "InGameTopData_BDB";
                break;

            // 关卡竞速
            case Dravinix.GameMode.LEVEL_RACE_X2:
                prefabName = "InGameTopData_LevelRace2";
                break;
            case Dravinix.GameMode.LEVEL_RACE:
                prefabName = "InGameTopData_LevelRace";
                break;

            case Dravinix.GameMode.PHOTON_ACT_CFB:
                prefabName = "InGameTopData_CFB";
                break;

            case Dravinix.GameMode.PHOTON_ACT_TSC:
                prefabName = "InGameTopData_TSC";
                break;

            // PHOTON_ACT_SC and PHOTON_ACT_MELEE share one prefab.
            case Dravinix.GameMode.PHOTON_ACT_SC:
            case Dravinix.GameMode.PHOTON_ACT_MELEE:
                prefabName = "InGameTopData_SC";
                break;
            case Dravinix.GameMode.PHOTON_FREE_FLIGHT:
                prefabName = "InGameTopData_FreeFight";
                break;
            default:
                break;
        }

        if (!string.IsNullOrEmpty(prefabName))
            StartCoroutine(CreateTopDataArea(prefabName, gameMode));
    }

    IEnumerator CreateTopDataArea(string prefabName, Dravinix.GameMode gameMode)
    {
        // Polled once per frame. During the wait every update method stays a no-op because topData
        // is still null.
        while (!GameRoomMgr.Inst.FinishLoadBattlefield)
        {
            yield return null;
        }
        // Parented to this transform. The local position, rotation and scale are then reset so the
        // strip sits at the parent's origin with unit scale, whatever the prefab saved.
        GameObject topArea = GameObject.Instantiate(Loader.UIPrefabLoader(prefabName), transform) as GameObject;
        if (topArea != null)
        {
            topArea.transform.localPosition = Vector3.zero;
            topArea.transform.localRotation = Quaternion.identity;
            topArea.transform.localScale = Vector3.one;

            topData = topArea.GetComponent<InGameTopData>();

            if (topData != null)
            {
                topData.Init(gameMode);
                // The as-cast yields null when the component is not a TimeInGameTopData, which
                // leaves DoUpdateTime a no-op.
                _timeInGameTopData = topData as TimeInGameTopData;
            }
        }
    }

    /// <summary>
    /// Mode-independent time update. It works only when the created component derives from
    /// TimeInGameTopData.
    /// </summary>
    public void DoUpdateTime(float time)
    {
        if (_timeInGameTopData != null)
        {
            _timeInGameTopData.UpdateTime(time);
        }
    }

    public void UpdateWave_CannonOnly(int curWave, int maxWave)
    {
        // Every update below follows this pattern: a failed cast, from the wrong mode or an area
        // not yet created, makes the call a no-op instead of throwing.
        InGameTopData_CannonOnly data = topData as InGameTopData_CannonOnly;
        if (data != null)
            data.UpdateWave(curWave, maxWave);
    }

    public void UpdateHitRate_CannonOnly(float rate)
    {
        InGameTopData_CannonOnly data = topData as InGameTopData_CannonOnly;
        if (data != null)
            data.UpdateHitRate(rate);
    }

    public void UpdateWave_Boss(int curWave, int maxWave)
    {
        InGameTopData_Boss data = topData as InGameTopData_Boss;
        if (data != null)
            data.UpdateWave(curWave, maxWave);
    }

    public void UpdateSubtask_Boss(CareerSubtaskType taskType, object value)
    {
        InGameTopData_Boss data = topData as InGameTopData_Boss;
        if (data != null)
            data.UpdateSubtask(taskType, value);
    }

    public void UpdateTime_Duel(float gameTime)
    {
        InGameTopData_Duel data = topData as InGameTopData_Duel;
        if (data != null)
        {
            data.UpdateTime(gameTime);
        }
    }

    public void UpdateScore_Duel(int myScore, int oppoScore)
    {
        InGameTopData_Duel data = topData as InGameTopData_Duel;
        if (data != null)
        {
            data.UpdateScore(myScore, oppoScore);
        }
    }

    public void UpdateKillCount_Duel(int killCnt)
    {
        InGameTopData_Duel data = topData as InGameTopData_Duel;
        if (data != null)
        {
            data.UpdateKillCount(killCnt);
        }
    }

    public void UpdateKillCount_Scuffle(int killCnt)
    {
        InGameTopData_Scuffle data = topData as InGameTopData_Scuffle;
        if (data != null)
        {
            data.UpdateKillCount(killCnt);
        }
    }

    public void UpdateTime_Scuffle(float gameTime)
    {
        InGameTopData_Scuffle data = topData as InGameTopData_Scuffle;
        if (data != null)
        {
            data.UpdateTime(gameTime);
        }
    }

    public void UpdateRank_Scuffle(int myRank, int totalCnt)
    {
        InGameTopData_Scuffle data = topData as InGameTopData_Scuffle;
        if (data != null)
        {
            data.UpdateRank(myRank, totalCnt);
        }
    }

    public void UpdateWave_Survival(int wave)
    {
        InGameTopData_Survive data = topData as InGameTopData_Survive;
        if (data != null)
            data.UpdateWave(wave);
    }

    public void UpdateWave_NavalBattle(int wave, int maxWave)
    {
        InGameTopData_Naval data = topData as InGameTopData_Naval;
        // The naval wave goes through the component's UpdateWave2, which also takes a maximum,
        // unlike the single value of UpdateWave_Survival.
        if (data != null)
            data.UpdateWave2(wave, maxWave);
    }

    public void UpdateFightTime_NavalBattle(float fightTime, Color color)
    {
        InGameTopData_Naval data = topData as InGameTopData_Naval;
        // The caller chooses the colour; this adapter only forwards it.
        if (data != null)
            data.UpdateTime(fightTime,color);
    }

    public void UpdateDisplay_NavalBattle(bool hasCountdown)
    {
        InGameTopData_Naval data = topData as InGameTopData_Naval;
        if (data != null)
        {
            // This sets a property rather than calling a method; InGameTopData_Naval decides what
            // the flag changes on screen.
            data.HasCountdown = hasCountdown;
        }
    }

    public void UpdateTime_LevelRace(float time)
    {
        InGameTopData_LevelRace data = topData as InGameTopData_LevelRace;
        if (data != null)
            data.UpdateTime(time);
    }

    public void UpdateScore_LevelRace2(int myScore, int targetScore)
    {
        InGameTopData_LevelRace2 data = topData as InGameTopData_LevelRace2;
        if (data != null)
            data.UpdateScore(myScore, targetScore);
    }

    public void UpdateTime_LevelRace2(float time)
    {
        InGameTopData_LevelRace2 data = topData as InGameTopData_LevelRace2;
        if (data != null)
            data.UpdateTime(time);
    }
}
