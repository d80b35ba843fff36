/*
 * Runs an offline level race where the player has three planes as lives against a queued list of
 * NPC planes, within a time limit. MissionStart loads the race config, spawns the first player
 * plane, and schedules the first NPC wave. OnUnitDestroy drives the rest of the race. A player
 * loss spends a life and respawns the next chosen plane. An NPC loss refills the wave and wins
 * once none remain. Timeout, surrender or running out of lives all end in Defeated.
 */
using UnityEngine;

public class LevelRaceController : BaseMissionController
{
    static int MaxPlaneCount = 3;

    /// <summary>
    /// createdNPCNum indexes raceData.PlaneList for the next spawn. existNPCNum counts NPCs alive
    /// and is kept below NpcLimit.
    /// </summary>
    private int createdNPCNum = 0;
    private int existNPCNum = 0;

    private LevelRaceData raceData;
    private Dravinix.BattleStatus_LevelRace battleStatus;

    public int canUsePlaneCount;//剩余可以使用的飞机数量

    private int activePlaneIdx;  //当前激活机种索引

    private float lastGameTime;

    // Start is called before the first frame update
    private void Start()
    {
        MissionStart();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isFighting) return;

        if (FightTimeMgr.Inst.IsTimeOut())
        {
            Timeout();
        }

        float passedTime = FightTimeMgr.Inst.DisplayTime;
        if (!Mathf.Approximately(passedTime, lastGameTime))
        {
            MonoSingleton<Dravinix.BattleUIAgent>.Inst.UpdateTime_LevelRace(passedTime);
            lastGameTime = passedTime;
        }
    }

    protected override void MissionStart()
    {
        createdNPCNum = 0;
        existNPCNum = 0;

        activePlaneIdx = 0;
        canUsePlaneCount = MaxPlaneCount;

        lastGameTime = -1;

        base.MissionStart();

        battleStatus = (Dravinix.BattleStatus_LevelRace)Dravinix.BattleStatusMgr.BattleStatus;
        battleStatus.raceType = Dravinix.BattleContext.LevelRaceType;
        battleStatus.score = 0;

        raceData = Dravinix.CfgDataCollection.GetLevelRaceCfgData().GetLevelRaceData(Dravinix.BattleContext.LevelRaceType, missionID);

        CreatePlayerPlane();

        // The first wave waits for the sum of three inherited delays.
        Invoke("CreateNPC", FirstWaveWaitTime + InfoTotalTime + WaveStartDelayTime);

        FightTimeMgr.Inst.Timing(raceData.Time);

        // Records all three chosen planes in the battle status, whichever of them end up flying.
        for (int i = 0; i < MaxPlaneCount; i++)
        {
            int planeID = Dravinix.ProfileMgr.LevelRacePlaneProfile.GetChoosePlane(raceData.RaceType, i);
            battleStatus.planes.Add(planeID);
        }
    }

    void CreatePlayerPlane()
    {
        int planeID = GetCurrentActivePlane();
        GameObjectCreator.CreateLocalPlayerPlaneInOfflineMode(planeID, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Vector3.zero, canUsePlaneCount);
        // The index advances after each spawn. With 3 lives, spawns use indexes 0, 1 and 2, and
        // the third death reaches Defeated before index 3 is requested.
        activePlaneIdx++;
    }

    /// <summary>
    /// 获取当前控制的飞机
    /// </summary>
    /// <returns></returns>
    int GetCurrentActivePlane()
    {
        if (activePlaneIdx < MaxPlaneCount)
        {
            return Dravinix.ProfileMgr.LevelRacePlaneProfile.GetChoosePlane(raceData.RaceType ,activePlaneIdx);
        }

        Debug.LogError("无效飞机序号 >>>" + activePlaneIdx);
        // Falls back to the first chosen plane after logging an error.
        return Dravinix.ProfileMgr.LevelRacePlaneProfile.GetChoosePlane(raceData.RaceType, 0);
    }

    private void CreateNPC()
    {
        // Spawns planes in list order until the list is used up or NpcLimit are alive.
        while (createdNPCNum < raceData.PlaneList.Count)
        {
            if (existNPCNum >= raceData.NpcLimit) break;

            NpcUnitCreateInfo info = new NpcUnitCreateInfo();

            info.hashCode = HashCodeMgr.GetHashCode();
            info.unitType = Dravinix.UnitType.Plane;

            info.aiID = raceData.PlaneList[createdNPCNum];
            // The unit id is the last three digits of the AI id, so 12034 gives 34.
            info.unitId = info.aiID % 1000;
            info.camp = Dravinix.Camp.Red;
            // The 1st, 3rd and later odd spawns use the closest birth point; even spawns use the
            // second closest. onUnitSphere places each spawn exactly 150 from that point in a
            // random direction.
            if ((createdNPCNum + 1) % 2 != 0)
            {
                info.position = NpcBirthPointMgr.GetClosetPostion(Dravinix.BattleContext.PlayerPosition, 2000) + Random.onUnitSphere * 150;
            }
            else
            {
                info.position = NpcBirthPointMgr.GetSecondClosetPostion(Dravinix.BattleContext.PlayerPosition, 2000) + Random.onUnitSphere * 150;
            }
            info.rotation = Quaternion.LookRotation(Dravinix.BattleContext.PlayerPosition - info.position);

            GameObjectCreator.CreateOfflineNpcUnit(info);

            createdNPCNum += 1;
            existNPCNum += 1;
        }
    }

    void Timeout()
    {
        Defeated();
    }

    protected override void AddListener()
    {
        base.AddListener();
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

        if (unitManager.IsCurrentPlayer)
        {
            canUsePlaneCount--;
            battleStatus.pkc++;
            if (canUsePlaneCount <= 0)
            {
                Defeated();
            }
            else
            {
                Invoke("CreatePlayerPlane", 3f);
                MonoSingletonAC<FadeControl>.Inst.FadeoutThenFadein(2.5f);
            }
        }
        else
        {
            // Only units whose action is an AIPlaneAction count as NPC kills.
            AIPlaneAction action = unitManager.Action as AIPlaneAction;
            if (action != null)
            {
                int planeId = action.AiID;
                int bonusExp = Dravinix.CfgDataCollection.GetAIPlaneBonusCfgData().GetBonusExp(planeId);
                existNPCNum--;
                MonoSingleton<TextManager>.Inst.ShowRewardInfo("xp", bonusExp);
                battleStatus.npcPlaneList.Add(planeId);
                // The refill runs before the win check, so the race is won only when the list is
                // used up and the last alive NPC dies. For example, with 5 planes and a limit of
                // 2, the fifth kill wins.
                if (createdNPCNum < raceData.PlaneList.Count)
                {
                    CreateNPC();
                }
                if (existNPCNum <= 0)
                {
                    Win();
                }
            }
        }
    }

    private void OnSurrender()
    {
        Defeated();
    }

    private void Win()
    {
        if (!isFighting) return;

        // Records completion before the isFighting guard flips, so it happens once per fight.
        Dravinix.ProfileMgr.LevelRaceProfile.CompletedLevelRace(Dravinix.BattleContext.LevelRaceType);

        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();

        battleStatus.gameResult = Dravinix.GameResult.Win;

        battleMgr.FinishBattle_Offline();
    }

    private void Defeated()
    {
        if (!isFighting) return;

        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();

        battleStatus.gameResult = Dravinix.GameResult.Lose;
        battleMgr.FinishBattle_Offline();
    }
}
