/*
 * Runs survival mode: the player has one life against numbered waves of NPC planes read from
 * config. MissionStart spawns the player and schedules NextWave, which advances the wave counter
 * and spawns that wave's NPCs. After every destroyed unit, WaveCompleteOrMissionFinish checks
 * whether any enemy is left and, once none is, schedules the next wave. Passing the configured
 * maximum wins, while player death or surrender loses through ExitGame.
 */
using Messenger_1 = Messenger;
using System;
using XLua;
using UnityEngine;
using Dravinix;
using ObscuredTypes;

public class SurvivalController : BaseMissionController
{
    private const int WAVE_BOSS_POS_INDEX = 3;

    private const float WAVE_UNIT_CREATE_POS_RANDOM = 150f;

    /// <summary>
    /// Starts at 0, so the first NextWave makes it 1; it holds the wave being fought, while
    /// battleStatus.wave holds the last wave completed.
    /// </summary>
    private ObscuredInt currentWave;

    private BattleStatus_Survival battleStatus;

    private void Start() //LUAREWRITE
    {
        MissionStart();
    }
    
    protected override void MissionStart() //LUAREWRITE
    {
        base.MissionStart();

        battleStatus = (BattleStatusMgr.BattleStatus as BattleStatus_Survival);
        battleStatus.planes.Add(ProfileMgr.PlaneProfile.CurrentPlane);

        CreatePlayer();

        MonoSingleton<BattleUIAgent>.Inst.UpdateWave_Survival(1);
        // The first wave is scheduled by name after the combined wait, info and start delays; the
        // UI already shows wave 1 meanwhile.
        Invoke("NextWave", FirstWaveWaitTime + InfoTotalTime + WaveStartDelayTime);

        FightTimeMgr.Inst.Timing();
    }

    private void CreatePlayer() //LUAREWRITE
    {
        GameObjectCreator.CreateLocalPlayerPlaneInOfflineMode(ProfileMgr.PlaneProfile.CurrentPlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Vector3.zero);
    }

    private void NextWave() //LUAREWRITE
    {
        if(!isFighting)
        {
            return;
        }

        currentWave += 1;

        // Entering wave 3 stores 2; with MaxWave 10, the call that raises currentWave to 11 stores
        // 10 and wins.
        if (currentWave > 1)
        {
            battleStatus.wave = currentWave - 1;
        }

        int maxWave = CfgDataCollection.GetSurvivalModeCfgData().MaxWave;
        if (currentWave <= maxWave)
        {
            MonoSingleton<BattleUIAgent>.Inst.UpdateWave_Survival(currentWave);
            ShowWaveInfo(currentWave);
            DelayCreateAI();
        }
        else
        {
            battleStatus.gameResult = Dravinix.GameResult.Win;
            battleMgr.FinishBattle_Offline();
        }
    }

    private void DelayCreateAI() //LUAREWRITE
    {
        // Run through Invoke rather than called directly, so CancelInvoke in ExitGame also drops a
        // spawn that has not run yet.
        Invoke("CreateAI", 0);
    }

    private void CreateAI() //LUaREWRITE
    {
        SurvivalWaveData waveData = CfgDataCollection.GetSurvivalModeCfgData().GetWaveData(currentWave);
        int createCnt = 0;
        for (int i = 0; i < waveData.WaveItemList.Count; i++)
        {
            NPCWaveItem waveItem = waveData.WaveItemList[i];

            for (int j = 0; j < waveItem.Amount; j++)
            {
                NpcUnitCreateInfo npcInfo = new NpcUnitCreateInfo();
                npcInfo.hashCode = HashCodeMgr.GetHashCode();
                npcInfo.unitType = Dravinix.UnitType.Plane;
                npcInfo.aiID = waveItem.AiID;
                AIPlaneAttr ai = Dravinix.CfgDataCollection.GetAIPlaneAttrCfgData().GetAIPlaneAttr(npcInfo.aiID);
                npcInfo.unitId = ai.GetPlaneId();
                npcInfo.camp = Camp.Red;
                // createCnt counts across all items of the wave, so only the fourth unit created,
                // index 3, uses the second closest birth point. Every unit is then offset by
                // exactly 150 units in a random direction.
                if (createCnt != WAVE_BOSS_POS_INDEX)
                {
                    npcInfo.position = NpcBirthPointMgr.GetClosetPostion(BattleContext.PlayerPosition, waveData.Distance) + UnityEngine.Random.onUnitSphere * WAVE_UNIT_CREATE_POS_RANDOM;
                }
                else
                {
                    npcInfo.position = NpcBirthPointMgr.GetSecondClosetPostion(BattleContext.PlayerPosition, waveData.Distance) + UnityEngine.Random.onUnitSphere * WAVE_UNIT_CREATE_POS_RANDOM;
                }
                npcInfo.rotation = UnityEngine.Quaternion.LookRotation(BattleContext.PlayerPosition - npcInfo.position);
                GameObjectCreator.CreateOfflineNpcUnit(npcInfo);
                createCnt++;
            }
        }

        // A wave with no units would never get a destroy event, so completion is checked at once.
        if (createCnt == 0)
        {
            WaveCompleteOrMissionFinish();
        }
    }

    private void WaveCompleteOrMissionFinish() //luaREWRITE
    {
        // Also runs after the player's own destruction, but ExitGame has already cleared
        // isFighting by then, so no next wave is scheduled.
        if (!BattleContext.IsPlayerEnemyExist())
        {
            if(!isFighting)
            {
                return;
            }
            battleStatus.wave = currentWave;
            ShowWaveCompeleteInfo(currentWave, XpTotalTime + WaveFixedWaitTime);
            // NextWave waits for the XP display and the fixed gap shown here, plus the info and
            // start delays.
            Invoke("NextWave", XpTotalTime + WaveFixedWaitTime + InfoTotalTime + WaveStartDelayTime);
        }
    }

    protected override void AddListener() //LUAREWRITE
    {
        base.AddListener();

        Messenger_1.AddListener("Surrender", OnSurrender);
    }

    protected override void RemoveListener()//LUAREWRITE
    {
        base.RemoveListener();

        Messenger_1.RemoveListener("Surrender", OnSurrender);
    }

    protected override void OnUnitDestroy(UnitManager unitManager) //LUAREWRITE
    {
        base.OnUnitDestroy(unitManager);

        if (unitManager.IsCurrentPlayer)
        {
            battleStatus.pkc++;

            ExitGame();
        }
        else
        {
            // Only units whose action is an AIPlaneAction give XP and are recorded; every
            // destroyed unit still leads to the completion check below.
            AIPlaneAction ai = unitManager.Action as  AIPlaneAction;
            if (ai != null)
            {
                int aiID = ai.AiID;
                int xp = CfgDataCollection.GetAIPlaneBonusCfgData().GetBonusExp(aiID);
                MonoSingleton<TextManager>.Inst.ShowRewardInfo("xp", xp);

                //记录士气目标数据
                battleStatus.npcPlaneList.Add(aiID);
            }
        }

        WaveCompleteOrMissionFinish();
    }

    private void OnSurrender()//LUAREWRITE
    {
        ExitGame();
    }

    private void ExitGame() //LUAREWRITE
    {
        // The guard makes a second call, such as surrender after death, do nothing, so the battle
        // is finished only once.
        if(!isFighting)
        {
            return;
        }
        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();

        battleStatus.gameResult = Dravinix.GameResult.Lose;
        battleMgr.FinishBattle_Offline();
    }
}
