/*
 * Runs an offline one-on-one duel against a single configured NPC plane within a time limit.
 * MissionStart reads the duel config, spawns the player at once and the NPC after 3 seconds, and
 * starts the timer. OnApplyResult is wired to the "ApplyResult" message; it counts deaths and
 * kills in scoreData and schedules respawns. Update drives the time display and the warnings.
 * Timeout or the "Surrender" message ends the fight once, through isFighting, and sets the result
 * on the shared career battle status.
 */
using UnityEngine;

public class DuelController : BaseMissionController
{
    private DuelData duelData;
    public DuelScoreData scoreData;
    private Dravinix.BattleStatus_Career battleStatus;
	
	// Start is called before the first frame update
	private void Start()
    {
        scoreData = new DuelScoreData();
        MissionStart();

    }

    /// <summary>
    /// Displayed time seen on the previous frame; warnings fire only when the time crosses a
    /// threshold between two frames.
    /// </summary>
    private float lastGameTime;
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
            MonoSingleton<Dravinix.BattleUIAgent>.Inst.UpdateTime_Duel(passedTime);
            // A warning fires once, on the frame the time drops from at least 31 to below it (for
            // example 31.2 then 30.9). The start value of -1 stops a warning if the mission begins
            // below a threshold.
            if (passedTime < 31)
            {
                if (lastGameTime >= 31)
                {
                    Dravinix.BattleUIAgent.WarningTime(LanguageManager.GetValue("PVP30SecLeft"), 2f);
                }
                if (passedTime < 13)
                {
                    if (lastGameTime >= 13)
                    {
                        Dravinix.BattleUIAgent.WarningTime(LanguageManager.GetValue("PVPEndIn"), 1.5f);
                    }
                    if (passedTime < 11)
                    {
                        // Below 11, a countdown tick fires when the whole-second part changes
                        // (10.02 then 9.98 gives 10 then 9). It is skipped when the new second is
                        // 0.
                        int currrentTime = Mathf.FloorToInt(passedTime);
                        int lastTime = Mathf.FloorToInt(lastGameTime);
                        if (lastTime != currrentTime)
                        {
                            if (currrentTime > 0)
                            {
                                Dravinix.BattleUIAgent.CountdownTime(passedTime);
                            }
                        }
                    }
                }
            }

            lastGameTime = passedTime;
        }
    }

    protected override void MissionStart()
    {
        base.MissionStart();

        // The cast requires the battle status to be the career type. The current profile plane is
        // recorded as the plane used.
        battleStatus = (Dravinix.BattleStatus_Career)Dravinix.BattleStatusMgr.BattleStatus;
        battleStatus.planes.Add(Dravinix.ProfileMgr.PlaneProfile.CurrentPlane);

        scoreData.killedTimes = 0;

        lastGameTime = -1;

        CreatePlayerPlane();

        missionID = Dravinix.BattleContext.MissionIndex;
        duelData = Dravinix.CfgDataCollection.GetDuelModeCfgData().GetDuelData(missionID);
        scoreData.enemyPlane = duelData.NpcPlane;
        // The NPC appears 3 seconds after the start. The timer starts right away.
        Invoke("CreateNPC", 3f);
        FightTimeMgr.Inst.Timing(duelData.GameTime);

        MonoSingleton<Dravinix.BattleUIAgent>.Inst.UpdateScore_Duel(0, 0);
        MonoSingleton<Dravinix.BattleUIAgent>.Inst.UpdateKillCount_Duel(0);
    }

    private void CreateNPC()
    {
        NpcUnitCreateInfo info = new NpcUnitCreateInfo();
        info.hashCode = HashCodeMgr.GetHashCode();
        info.unitType = Dravinix.UnitType.Plane;
        info.unitId = duelData.NpcPlane;
        info.aiID = duelData.AiID;
        info.camp = Dravinix.Camp.Red;
        // Spawns near the birth point returned for the player's position with 3500. Random.value
        // lies in [0,1], so it adds 0 to 300 on X and Z only, and the NPC is turned to face the
        // player.
        info.position = NpcBirthPointMgr.GetClosetPostion(Dravinix.BattleContext.PlayerPosition, 3500) + new Vector3(Random.value * 300, 0, Random.value * 300);
        info.rotation = Quaternion.LookRotation(Dravinix.BattleContext.PlayerPosition - info.position);
        info.alias = Dravinix.LocalizeUtils.GetEnemyPlaneName(info.unitId);
        GameObjectCreator.CreateOfflineNpcUnit(info);
    }

    void CreatePlayerPlane()
    {
        GameObjectCreator.CreateLocalPlayerPlaneInOfflineMode(Dravinix.ProfileMgr.PlaneProfile.CurrentPlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Vector3.zero, 1);       
    }

    void Timeout()
    {
        if (!isFighting) return;
        isFighting = false;
        // Cancels pending respawns and score refreshes so nothing spawns after the result is set.
        CancelInvoke();
        StopAllCoroutines();

        // Fewer player deaths than enemy deaths is a win. A tie counts as a loss, the same as more
        // deaths.
        if (scoreData.killedTimes < scoreData.enemyKilledTimes)
        {
            battleStatus.gameResult = Dravinix.GameResult.Win;
            battleMgr.FinishBattle_Offline();
        }
        else if (scoreData.killedTimes > scoreData.enemyKilledTimes)
        {
            battleStatus.gameResult = Dravinix.GameResult.Lose;
            battleMgr.FinishBattle_Offline();
        }
        else
        {
            battleStatus.gameResult = Dravinix.GameResult.Lose;
            battleMgr.FinishBattle_Offline();
        }

        // Disabling the component stops Update from running again.
        this.enabled = false;
    }

    void Surrender()
    {
        if (!isFighting) return;
        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();

        battleStatus.gameResult = Dravinix.GameResult.Lose;
        battleMgr.FinishBattle_Offline();
        this.enabled = false;
    }

    private void RefreshScore()
    {
        MonoSingleton<Dravinix.BattleUIAgent>.Inst.UpdateScore_Duel(scoreData.enemyKilledTimes, scoreData.killedTimes);
    }

    protected override void AddListener()
    {
        Messenger<int, int>.AddListener("ApplyResult", OnApplyResult);
        Messenger.AddListener("Surrender", Surrender);
    }

    protected override void RemoveListener()
    {
        Messenger<int, int>.RemoveListener("ApplyResult", OnApplyResult);
        Messenger.RemoveListener("Surrender", Surrender);
    }

    private void OnApplyResult(int attackerHashCode, int sufferHashCode)
    {
        if (!isFighting) return;

        // Any victim that is not the current player is counted as an enemy death, and both sides
        // respawn after 3 seconds.
        if (Dravinix.BattleContext.IsCurrentPlayer(sufferHashCode))
        {
            scoreData.killedTimes++;
            Invoke("CreatePlayerPlane", 3f);
            MonoSingletonAC<FadeControl>.Inst.FadeoutThenFadein(2.5f);
        }
        else
        {
            scoreData.enemyKilledTimes++;
            Invoke("CreateNPC", 3f);
        }

        // Only kills by the current player give bonus experience for the duel's AI id. Any other
        // attacker adds to enemyKills.
        if (Dravinix.BattleContext.IsCurrentPlayer(attackerHashCode))
        {
            scoreData.kills++;
            int aiId = duelData.AiID;
            int bonusExp = Dravinix.CfgDataCollection.GetAIPlaneBonusCfgData().GetBonusExp(aiId);
            MonoSingleton<TextManager>.Inst.ShowRewardInfo("xp", bonusExp);
            battleStatus.npcPlaneList.Add(aiId);
            MonoSingleton<Dravinix.BattleUIAgent>.Inst.UpdateKillCount_Duel(scoreData.kills);
        }
        else
        {
            scoreData.enemyKills++;
        }

        // The UI refresh runs 0.1 seconds later through Invoke, so CancelInvoke at the end of the
        // fight drops it.
        Invoke("RefreshScore", 0.1f);
    }
}
