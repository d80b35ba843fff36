/*
 * Runs an offline cannon-only mission: waves of red-camp AI planes spawn near the player, and
 * every cannon shot and hit is counted to give a hit rate. MissionStart schedules the first
 * NextWave, and each wave's AI appear 0.5 s after it. After each AI destroy,
 * WaveCompleteOrMissionFinish checks whether the wave is cleared, then schedules the next wave or
 * wins the mission. The hit rate is recomputed on each fire or hit message and written to both the
 * UI and the battle status. A player death or a surrender ends the mission as a loss, and
 * isFighting ensures only one ending finishes the battle.
 */
using System;
using UnityEngine;
using Dravinix;
using ObscuredTypes;


public class CannonOnlyController : BaseMissionController
{
    COWaveData waveData;
    ObscuredInt currentWave;

    /// <summary>
    /// Shots fired and shots that hit, counted from messages; their ratio is the hit rate.
    /// </summary>
    ObscuredInt fireCannonNum;
    ObscuredInt hitTargetCannonNum;

    BattleStatus_Career battleStatus;


    #region system method

    void Start()
    {
        MissionStart();
    }

    #endregion

    #region override

    protected override void MissionStart()
    {
        base.MissionStart();

        // 初始化战斗数据
        battleStatus = BattleStatusMgr.BattleStatus as BattleStatus_Career;
        battleStatus.planes.Add(ProfileMgr.PlaneProfile.CurrentPlane);
        // Starts at zero so the result carries a rate even if no shot is fired.
        battleStatus.cannonHitRate = 0.0f;

        waveData = CfgDataCollection.GetCoModeCfgData().GetCOWaveData(missionID);

        BattleUIAgent.Inst.UpdateHitRate_CannonOnly(0);
        BattleUIAgent.Inst.UpdateWave_CannonOnly(1, waveData.MaxWave);

        GameObjectCreator.CreateLocalPlayerPlaneInOfflineMode(ProfileMgr.PlaneProfile.CurrentPlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Vector3.zero, 1);


        // The first wave begins after the opening wait, the wave-info time and the start delay.
        Invoke("NextWave", FirstWaveWaitTime + InfoTotalTime + WaveStartDelayTime);

        FightTimeMgr.Inst.Timing();
    }

    void NextWave()
    {
        currentWave++;
        // Every wave, the last included, shows its info and spawns its AI 0.5 s later; a count
        // beyond MaxWave does nothing.
        if (currentWave <= waveData.MaxWave) {
            ShowWaveInfo(currentWave);

            DelayCreateAI();

            // 更新波数
            BattleUIAgent.Inst.UpdateWave_CannonOnly(currentWave, waveData.MaxWave);
        }
    }

    void DelayCreateAI()
    {
        Invoke("CreateAI", 0.5f);
    }

    void CreateAI()
    {
        var npcWave = waveData.GetNpcList(currentWave);

        // Counts planes across all entries of the wave, so the fourth plane overall, not the
        // fourth per entry, uses the second-closest birth point.
        int npcCount = 0;
        for (int i = 0; i < npcWave.Count; i++) {

            var npcWaveItem = npcWave[i];
            for (int j = 0; j < npcWaveItem.Amount; j++) {

                var info = new NpcUnitCreateInfo();

                info.hashCode = HashCodeMgr.GetHashCode();
                info.unitType = Dravinix.UnitType.Plane;
                info.aiID     = npcWaveItem.AiID;

                var attrItem  = CfgDataCollection.GetAIPlaneAttrCfgData().GetAIPlaneAttr(info.aiID);
                info.unitId   = attrItem.GetPlaneId();
                info.camp     = Camp.Red;

                if (npcCount != 3) {
                    // Offsets are horizontal only, from 0 to 300 units in the positive x and z
                    // directions.
                    info.position = NpcBirthPointMgr.GetClosetPostion(BattleContext.Player.transform.position, 2000.0f) + new Vector3(UnityEngine.Random.value * 300.0f, 0.0f, UnityEngine.Random.value * 300.0f);
                } else {
                    info.position = NpcBirthPointMgr.GetSecondClosetPostion(BattleContext.Player.transform.position, 2000.0f) + new Vector3(UnityEngine.Random.value * 300.0f, 0.0f, UnityEngine.Random.value * 300.0f);
                }
                info.rotation = Quaternion.LookRotation(BattleContext.Player.transform.position - info.position);

                GameObjectCreator.CreateOfflineNpcUnit(info);

                npcCount++;
            }
        }

        // A wave with no planes produces no destroy event, so it is completed here directly.
        if (npcCount == 0) {
            WaveCompleteOrMissionFinish();
        }
    }

    /// <summary>
    /// Divides hits by shots fired, caps the result at 1, and gives 0 when nothing was fired; for
    /// example, 3 hits from 12 shots gives 0.25. It also stores the rate in the battle status.
    /// </summary>
    float GetCannonHitRate()
    {
        float cannonHitRate = 0.0f;
        if (fireCannonNum != 0) {
            cannonHitRate = ((float)hitTargetCannonNum.GetDecrypted()) / fireCannonNum.GetDecrypted();
            if (cannonHitRate > 1.0f) {
                cannonHitRate = 1.0f;
            }
        }
        battleStatus.cannonHitRate = cannonHitRate;
        return cannonHitRate;
    }

    void WaveCompleteOrMissionFinish()
    {
        // Acts only while fighting and once no enemy of the player is left. Before the last wave
        // it schedules the next one after the wave-complete info; otherwise the mission is won.
        if (isFighting && BattleContext.IsPlayerEnemyExist() == false) {
            if (currentWave < waveData.MaxWave) {
                ShowWaveCompeleteInfo(currentWave, XpTotalTime + WaveFixedWaitTime);
                Invoke("NextWave", XpTotalTime + WaveFixedWaitTime + InfoTotalTime + WaveStartDelayTime);
            } else {
                MissionComplete();
            }
        }
    }

    protected override void AddListener()
    {
        base.AddListener();
        // Each registration here must be matched in RemoveListener.
        Messenger<int>.AddListener("PlayerFireCannon", OnPlayerFireCannon);
        Messenger.AddListener("PlayerCannonHitTarget", OnPlayerCannonHitTarget);
        Messenger.AddListener("Surrender", OnSurrender);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger<int>.RemoveListener("PlayerFireCannon", OnPlayerFireCannon);
        Messenger.RemoveListener("PlayerCannonHitTarget", OnPlayerCannonHitTarget);
        Messenger.RemoveListener("Surrender", OnSurrender);
    }

    protected override void OnUnitDestroy(UnitManager unitManager)
    {
        base.OnUnitDestroy(unitManager);

        if (unitManager.IsCurrentPlayer) {

            MissionFailed();

        } else {

            var unitAction = unitManager.Action as AIPlaneAction;
            if (unitAction != null) {
                var id = unitAction.AiID;
                int xp = CfgDataCollection.GetAIPlaneBonusCfgData().GetBonusExp(id);
                TextManager.Inst.ShowRewardInfo("xp", xp);

                battleStatus.npcPlaneList.Add(id);
            }
        }

        // This also runs for the player's own destroy, but MissionFailed has already cleared
        // isFighting, so nothing happens.
        WaveCompleteOrMissionFinish();
    }

    void OnSurrender()
    {
        MissionFailed();
    }

    void MissionFailed()
    {
        // Both endings check and clear isFighting first, so whichever comes first is the only one
        // that finishes the battle.
        if (isFighting == false) {
            return;
        }
        isFighting = false;

        CancelInvoke();
        StopAllCoroutines();

        battleStatus.gameResult = Dravinix.GameResult.Lose;
        battleMgr.FinishBattle_Offline();
    }

    void MissionComplete()
    {
        if (isFighting == false) {
            return;
        }
        isFighting = false;

        CancelInvoke();
        StopAllCoroutines();

        battleStatus.gameResult = Dravinix.GameResult.Win;
        battleMgr.FinishBattle_Offline();
    }

    #endregion

    #region event handler

    void OnPlayerFireCannon(int cannonId)
    {
        // Each fired shot is counted, and the UI and battle status get the recomputed rate.
        fireCannonNum += 1;
        BattleUIAgent.Inst.UpdateHitRate_CannonOnly(GetCannonHitRate());
    }

    void OnPlayerCannonHitTarget()
    {
        hitTargetCannonNum += 1;
        BattleUIAgent.Inst.UpdateHitRate_CannonOnly(GetCannonHitRate());
    }

    #endregion
}
