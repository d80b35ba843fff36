/*
 * Runs an offline boss mission: waves of red-camp AI planes spawn near the player, and the last
 * wave adds a single boss plane. MissionStart schedules the first NextWave. Each NextWave raises
 * currentWave and spawns that wave's planes. OnUnitDestroy schedules the next wave once no enemy
 * of the player remains, or records a win after the final wave. The player's death or a surrender
 * ends the mission as a loss through ExitGame. Both endings check and clear isFighting, so only
 * the first one finishes the battle. Each frame, Update pushes the HP or elapsed-time subtask
 * value to the UI.
 */
using System;
using UnityEngine;
using Dravinix;
using ObscuredTypes;


public class BossController : BaseMissionController
{
    BossWaveData waveData;
    ObscuredInt currentWave;

    BattleStatus_Career battleStatus;

    CareerSubtaskType subtaskType;
    PlayerPlaneAction planeAction;
    /// <summary>
    /// Last values sent to the UI by UpdateSubtaskStatus, so that it only pushes a value when it
    /// has changed.
    /// </summary>
    float lastHpProgress;
    float lastGameTime;

    #region system method

    void Start()
    {
        MissionStart();
    }

    void Update()
    {
        UpdateSubtaskStatus();
    }

    #endregion

    #region override

    protected override void MissionStart()
    {
        base.MissionStart();


        // 初始化战斗数据
        battleStatus = BattleStatusMgr.BattleStatus as BattleStatus_Career;
        battleStatus.planes.Add(ProfileMgr.PlaneProfile.CurrentPlane);
        battleStatus.hpRemainRate = 1.0f;
        // Both start at -1 so that the first real reading in UpdateSubtaskStatus normally counts
        // as a change and is shown.
        lastHpProgress = -1.0f;
        lastGameTime = -1.0f;


        missionID         = BattleContext.MissionIndex;
        waveData          = CfgDataCollection.GetBossModeCfgData().GetBossWaveData(missionID);

        subtaskType = CfgDataCollection.GetCareerCfgData().GetMajorSubtaskType(GameMode.BOSS, missionID);


        // 显示总波数
        BattleUIAgent.Inst.UpdateWave_Boss(1, waveData.MaxWave);

        // The action component is kept for the HP reads in UpdateSubtaskStatus and
        // UpdateArmorRemain.
        var playerPlane =  GameObjectCreator.CreateLocalPlayerPlaneInOfflineMode(ProfileMgr.PlaneProfile.CurrentPlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Vector3.zero, 1);
        planeAction     = playerPlane.GetComponent<PlayerPlaneAction>();

        // 最后一波，淡出
        if (currentWave + 1 == waveData.MaxWave) {
            BGMController.Inst.FadeOut();
        }


        // The first wave starts only after the opening wait, the wave-info display time and the
        // start delay have all passed.
        Invoke("NextWave", FirstWaveWaitTime + InfoTotalTime + WaveStartDelayTime);

        FightTimeMgr.Inst.Timing();
    }

    /// <summary>
    /// Advances one wave. With MaxWave 3, waves 1 and 2 take the first branch and spawn their AI
    /// 0.5 s later. Wave 3 takes the second branch, which spawns at once and adds the boss. A count
    /// beyond MaxWave does nothing.
    /// </summary>
    void NextWave()
    {
        // Scheduled calls can still arrive after the mission has ended, so they are dropped here.
        if (isFighting == false) {
            return;
        }

        currentWave++;
        if (currentWave < waveData.MaxWave) {

            BattleUIAgent.Inst.UpdateWave_Boss(currentWave, waveData.MaxWave);

            ShowWaveInfo(currentWave);

            DelayCreateAI();

        } else if (currentWave == waveData.MaxWave) {

            BattleUIAgent.Inst.UpdateWave_Boss(currentWave, waveData.MaxWave);

            ShowWaveInfo(currentWave, 6.0f);

            CreateAI();
        }
    }

    void DelayCreateAI()
    {
        Invoke("CreateAI", 0.5f);
    }

    /// <summary>
    /// Spawns the current wave's Amount copies of a single AI type, plus the boss when this is the
    /// last wave.
    /// </summary>
    void CreateAI()
    {
        var curWaveItem = waveData.GetNPCWaveItem(currentWave);

        // 普通AI
        for (int i = 0; i < curWaveItem.Amount; i++) {

            var info = new NpcUnitCreateInfo();

            info.hashCode = HashCodeMgr.GetHashCode();
            info.unitType = Dravinix.UnitType.Plane;
            info.aiID     = curWaveItem.AiID;

            var attrItem  = CfgDataCollection.GetAIPlaneAttrCfgData().GetAIPlaneAttr(info.aiID);
            info.unitId   = attrItem.GetPlaneId();
            info.camp     = Camp.Red;

            // The fourth plane (index 3) starts at the second-closest birth point within 2000
            // units. The rest share the closest one, each scattered by a random offset of up to
            // 100 units in any direction.
            if (i != 3) {
                info.position = NpcBirthPointMgr.GetClosetPostion(BattleContext.PlayerPosition, 2000.0f) + UnityEngine.Random.onUnitSphere * 100.0f;
            } else {
                info.position = NpcBirthPointMgr.GetSecondClosetPostion(BattleContext.PlayerPosition, 2000.0f) + UnityEngine.Random.onUnitSphere * 100.0f;
            }
            info.rotation = Quaternion.LookRotation(BattleContext.PlayerPosition - info.position);

            GameObjectCreator.CreateOfflineNpcUnit(info);
        }


        // boss
        if (currentWave == waveData.MaxWave) {

            int bossAiId = waveData.BossAiID;

            var bossInfo = new NpcUnitCreateInfo();

            bossInfo.hashCode = HashCodeMgr.GetHashCode();
            bossInfo.unitType = Dravinix.UnitType.Plane;
            bossInfo.aiID     = bossAiId;

            var attrItem      = CfgDataCollection.GetAIPlaneAttrCfgData().GetAIPlaneAttr(bossInfo.aiID);
            bossInfo.unitId   = attrItem.GetPlaneId();
            bossInfo.unitFlag = 1;
            bossInfo.camp     = Camp.Red;

            // The boss gets no random offset. Its facing uses the player's position at the boss's
            // own height, so it starts level.
            bossInfo.position = NpcBirthPointMgr.GetClosetPostion(BattleContext.PlayerPosition, 2000.0f);

            Vector3 targetPosWithCurrentKeight = BattleContext.PlayerPosition;
            targetPosWithCurrentKeight.y = bossInfo.position.y;
            bossInfo.rotation = Quaternion.LookRotation(targetPosWithCurrentKeight - bossInfo.position);

            // Level is twice the last two digits of the AI ID; for example, an ID of 1207 gives 7
            // * 2 = 14.
            int bossLevel = (bossInfo.aiID % 100) * 2;
            bossInfo.alias = Dravinix.LocalizeUtils.GetBossMilitaryRank(bossLevel) + " " + LanguageManager.GetValue("Lv") + bossLevel;

            var unitObj = GameObjectCreator.CreateOfflineNpcUnit(bossInfo);
            var unitAction = unitObj.GetComponent<AIPlaneAction>();

            TextManager.Inst.ShowBossText(unitAction.UnitManager.NickName);

            BGMController.Inst.PlayMusic("InGameMusic_bossCome");
        }
    }

    void UpdateArmorRemain()
    {
        // Stored as the remaining-HP result of the battle; called just before either ending.
        battleStatus.hpRemainRate = planeAction.GetHpProgress();
    }

    void UpdateSubtaskStatus()
    {
        if (isFighting == false) {
            return;
        }

        // HpLimit missions show the player's HP progress and TimeLimit missions show elapsed game
        // time; other subtask types push nothing.
        if (subtaskType == CareerSubtaskType.HpLimit) {

            if (planeAction != null) {

                float curHpProgress = planeAction.GetHpProgress();

                if (Mathf.Approximately(curHpProgress, lastHpProgress) == false) {
                    BattleUIAgent.Inst.UpdateSubtask_Boss(subtaskType, curHpProgress);
                }
                // Updated on every frame, not only on change, so the comparison is always against
                // the previous frame.
                lastHpProgress = curHpProgress;
            }

        } else if (subtaskType == CareerSubtaskType.TimeLimit) {

            float curGameTime = FightTimeMgr.Inst.GameTime;

            if (Mathf.Approximately(curGameTime, lastGameTime) == false) {
                BattleUIAgent.Inst.UpdateSubtask_Boss(subtaskType, curGameTime);
            }
            lastGameTime = curGameTime;
        }
    }

    protected override void AddListener()
    {
        base.AddListener();
        // Must stay paired with the removal in RemoveListener so the handler is not left
        // registered.
        Messenger.AddListener("Surrender", OnSurrender);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger.RemoveListener("Surrender", OnSurrender);
    }

    protected override void OnUnitDestroy(UnitManager unitManager)
    {
        base.OnUnitDestroy(unitManager);

        if (unitManager.IsCurrentPlayer) {

            // Losing here sets isFighting to false, so a NextWave scheduled further down returns
            // at once.
            ExitGame();

        } else {

            // Only AI planes give an XP popup and are recorded in npcPlaneList for the battle
            // result.
            var unitAction = unitManager.Action as AIPlaneAction;
            if (unitAction != null) {
                var aiId = unitAction.AiID;
                int xp = CfgDataCollection.GetAIPlaneBonusCfgData().GetBonusExp(aiId);
                TextManager.Inst.ShowRewardInfo("xp", xp);

                battleStatus.npcPlaneList.Add(aiId);
            }
        }

        // When this destroy leaves no enemy of the player: before the last wave, show the
        // wave-complete info and start the next wave after that info plus the wave-info time and
        // start delay; after the last wave, end with a win.
        if (BattleContext.IsPlayerEnemyExist() == false) {
            if (currentWave < waveData.MaxWave) {
                ShowWaveCompeleteInfo(currentWave, XpTotalTime + WaveFixedWaitTime);
                Invoke("NextWave", XpTotalTime + WaveFixedWaitTime + InfoTotalTime + WaveStartDelayTime);
            } else {

                // Prevents finishing twice, such as when the player has already lost.
                if (isFighting == false) {
                    return;
                }
                isFighting = false;
                // Pending waves and coroutines are stopped so nothing spawns after the result is
                // set.
                CancelInvoke();
                StopAllCoroutines();

                UpdateArmorRemain();

                battleStatus.gameResult = Dravinix.GameResult.Win;
                battleMgr.FinishBattle_Offline();
            }
        }
    }

    void OnSurrender()
    {
        ExitGame();
    }

    void ExitGame()
    {
        if (isFighting == false) {
            return;
        }

        CancelInvoke();
        StopAllCoroutines();
        isFighting = false;

        UpdateArmorRemain();

        battleStatus.gameResult = Dravinix.GameResult.Lose;
        battleMgr.FinishBattle_Offline();
    }

    #endregion
}
