/*
 * Runs an offline score race in which the player flies one chosen plane against a stream of
 * red-camp AI planes, some of which carry a random score. MissionStart creates the player, starts
 * the clock and schedules the first CreateNPC. Each enemy kill adds that enemy's bound score,
 * looked up by its hash code in aiBindScore, and then schedules a replacement. The race is won
 * when the score reaches targetScore and lost on timeout, player death or surrender. Every ending
 * passes through Finish, and because of the isFighting guard only the first result counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public class LevelRaceX2Controller : BaseMissionController
{
    private int existNPCNum;
    private LevelRaceX2LevelData raceData;

    private BattleStatus_LevelRace battleStatus;

    Dictionary<int, int> aiBindScore = new Dictionary<int, int>();

    /// <summary>
    /// Time of the most recent spawn that received a score. GenerateAiBindScore measures its spawn
    /// gaps from this value.
    /// </summary>
    private float lastOccurScoreTime;
    /// <summary>
    /// Starts at -1 so the first frame always counts as a change and refreshes the clock display.
    /// </summary>
    private float lastGameTime;

    void Start()
    {
        MissionStart();
    }

    void Update()
    {
        if (!isFighting)
        {
            return;
        }

        if (FightTimeMgr.Inst.IsTimeOut())
        {
            Timeout();
        }

        var displayTime = FightTimeMgr.Inst.DisplayTime;
        // The timer UI and its warnings are only processed on frames where the displayed time has
        // changed.
        if (!Mathf.Approximately(displayTime, lastGameTime))
        {
            BattleUIAgent.Inst.UpdateTime_LevelRace2(displayTime);

            // Each warning fires once, on the frame the time crosses its threshold. For example,
            // lastGameTime 31.02 and displayTime 30.98 trigger the 30-second message, and the next
            // frame does not.
            if (displayTime < 31)
            {
                if (lastGameTime >= 31)
                {
                    BattleUIAgent.WarningTime(LanguageManager.GetValue("PVP30SecLeft"), 2f);
                }

                if (displayTime < 13)
                {
                    if (lastGameTime >= 13)
                    {
                        BattleUIAgent.WarningTime(LanguageManager.GetValue("PVPEndIn"), 1.5f);
                    }

                    if (displayTime < 11)
                    {
                        // Below 11 seconds the countdown fires once per whole second. Going from
                        // 10.02 to 9.98 floors to 10 and 9, so it fires; 9.98 to 9.95 stays at 9,
                        // so it does not. A whole second of 0 is skipped.
                        var nowDisplayTime = Mathf.FloorToInt(displayTime);
                        var lastDispalyTime = Mathf.FloorToInt(lastGameTime);
                        if (lastDispalyTime != nowDisplayTime && nowDisplayTime > 0)
                        {
                            BattleUIAgent.CountdownTime(displayTime);
                        }
                    }
                }
            }

            lastGameTime = displayTime;
        }
    }

    protected override void MissionStart()
    {
        base.MissionStart();

        battleStatus = BattleStatusMgr.BattleStatus as BattleStatus_LevelRace;
        battleStatus.raceType = BattleContext.LevelRaceType;
        battleStatus.score = 0;

        // The race seed is the weekly profile seed plus one.
        battleStatus.seed = ProfileMgr.WeekInfoProfile.RandomSeed + 1;

        existNPCNum = 0;
        lastOccurScoreTime = Time.time;

        lastGameTime = -1;

        var x2Data = CfgDataCollection.GetLevelRaceX2CfgData().GetLevelRaceX2Data(BattleContext.LevelRaceType);
        raceData = x2Data.GetLevelData(missionID);

        CreatePlayerPlane();

        // Unity's Invoke looks methods up by name, so renaming CreateNPC or WarnNewEnemyAppears
        // silently stops these calls. The first wave waits for the sum of three inherited delays.
        Invoke("CreateNPC", FirstWaveWaitTime + InfoTotalTime + WaveStartDelayTime);

        FightTimeMgr.Inst.Timing(raceData.time);
        BattleUIAgent.Inst.UpdateScore_LevelRace2(battleStatus.score, raceData.targetScore);

        battleStatus.planes.Add(ProfileMgr.LevelRacePlaneProfile.GetChoosePlane(BattleContext.LevelRaceType, 0));
    }

    private void CreatePlayerPlane()
    {
        var planeID = GetCurrentActivePlane();
        GameObjectCreator.CreateLocalPlayerPlaneInOfflineMode(planeID, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Vector3.zero);
    }

    private int GetCurrentActivePlane()
    {
        return ProfileMgr.LevelRacePlaneProfile.GetChoosePlane(BattleContext.LevelRaceType, 0);
    }

    private void CreateNPC()
    {
        // Tops the field up to aiAmt live enemies. After a kill the count drops by one, so each
        // later call spawns one replacement.
        while (existNPCNum < raceData.aiAmt)
        {
            var unitInfo = new NpcUnitCreateInfo();
            unitInfo.hashCode = HashCodeMgr.GetHashCode();
            unitInfo.unitType = Dravinix.UnitType.Plane;
            unitInfo.aiID = raceData.aiID;
            var aiAttr = CfgDataCollection.GetAIPlaneAttrCfgData().GetAIPlaneAttr(unitInfo.aiID);
            unitInfo.unitId = aiAttr.GetPlaneId();
            unitInfo.camp = Camp.Red;
            // The 1st, 3rd and other odd spawns appear near the closest birth point, and the even
            // ones near the second closest. Each spawn is offset exactly 150 units in a random
            // direction, and the rotation below turns it to face the player.
            if ((existNPCNum + 1) % 2 != 0)
            {
                unitInfo.position = NpcBirthPointMgr.GetClosetPostion(BattleContext.PlayerPosition, 2000f) + UnityEngine.Random.onUnitSphere * 150;
            }
            else
            {
                unitInfo.position = NpcBirthPointMgr.GetSecondClosetPostion(BattleContext.PlayerPosition, 2000f) + UnityEngine.Random.onUnitSphere * 150;
            }
            unitInfo.rotation = Quaternion.LookRotation(BattleContext.PlayerPosition - unitInfo.position);

            int bindScore = GenerateAiBindScore();
            unitInfo.bindScore = bindScore;                                                    //把积分绑定到Npc身上

            var hierarchyKeeper = (AIPlaneHierarchyKeeper)GameObjectCreator.CreateOfflineNpcUnit(unitInfo);
            BindAiScore(unitInfo.hashCode, bindScore);

            existNPCNum++;

            //如果AI配置了分数，对AI增加额外生命值
            var ratio = CfgDataCollection.GetMiscCfgData().Get("AIScoreHPRatio", 0.0f);
            // Scored enemies get extra health. With a score of 5 and a ratio of 0.4 the scale is
            // 2. A score of 0, or a ratio missing from the config and defaulting to 0, gives the
            // floor of 1.
            var hpscale = Mathf.Max(bindScore * ratio, 1);
            ((AIPlaneAction)hierarchyKeeper.UnitManager.Action).SetHpScale(hpscale);
        }
        // Reached only when aiAmt is zero or less, because otherwise the loop leaves at least one
        // enemy. The mission then completes at once.
        if (existNPCNum <= 0)
        {
            MissionComplete();
        }
    }

    private void Timeout()
    {
        MissionFailed();
    }

    /// <summary>
    /// 生成Ai绑定分数，根据概率配置来生成一个分数
    /// </summary>
    /// <returns></returns>
    private int GenerateAiBindScore()
    {
        // Under minSI seconds since the last scored spawn the result is always 0. At maxSI or more
        // a score is guaranteed, and in between scoreProb decides. The timer resets only when a
        // score is produced.
        var score = 0;
        var delta = Time.time - lastOccurScoreTime;
        //未到最小的时间差
        bool generateScore = false;
        if (delta < raceData.minSI)
        {
            generateScore = false;
        }
        //已经超过最大的时间差
        else if (delta >= raceData.maxSI)
        {
            generateScore = true;
        }
        else
        {
            //是否生成分数，按配置的概率
            generateScore = UnityEngine.Random.Range(0.0f, 1.0f) < raceData.scoreProb;
        }

        if (generateScore)
        {
            lastOccurScoreTime = Time.time;
            // The integer Random.Range excludes its upper bound, so the +1 makes aiMaxScore itself
            // reachable. For example, aiMaxScore 3 yields 1, 2 or 3.
            score = UnityEngine.Random.Range(1, raceData.aiMaxScore + 1);
        }

        return score;
    }

    /// <summary>
    /// 获取AI绑定的分数
    /// </summary>
    /// <param name="hashCode"></param>
    /// <returns></returns>
    private int GetAiScore(int hashCode)
    {
        // Enemies without an entry count as 0.
        int score = 0;
        if (aiBindScore.TryGetValue(hashCode, out score))
        {
            return score;
        }
        return 0;
    }

    /// <summary>
    /// 绑定AI分数
    /// </summary>
    /// <param name="hashCode"></param>
    /// <param name="bindScore"></param>
    private void BindAiScore(int hashCode, int bindScore)
    {
        // Assignment overwrites any existing entry for a repeated hash code.
        aiBindScore[hashCode] = bindScore;
    }

    private void WarnNewEnemyAppears()
    {
        var languageStr = LanguageManager.GetValue("NewEnemyAppears");
        TextManager.Inst.ShowGameInfo(languageStr, string.Empty);
    }

    protected override void AddListener()
    {
        base.AddListener();
        // Surrender messages end the race as a loss. RemoveListener must unregister the same
        // handler.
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
        { //对玩家
            // pkc is incremented before the failure is recorded.
            battleStatus.pkc++;
            MissionFailed();
        }
        else
        { //npc
            existNPCNum--;
            var hashcode = unitManager.HashCode;
            int score = GetAiScore(hashcode);
            // Only scored kills add to the total. Unscored kills instead show the plane's bonus
            // experience below.
            if (score > 0)
            {
                battleStatus.score += score;
                TextManager.Inst.ShowRewardInfo("score", score);
            }

            var aiAction = unitManager.Action as AIPlaneAction;
            if (aiAction != null)
            {
                battleStatus.npcPlaneList.Add(aiAction.AiID);
                var bonus = CfgDataCollection.GetAIPlaneBonusCfgData().GetBonusExp(aiAction.AiID);
                if (score <= 0)
                {
                    TextManager.Inst.ShowRewardInfo("xp", bonus);
                }
            }

            BattleUIAgent.Inst.UpdateScore_LevelRace2(battleStatus.score, raceData.targetScore);
            // Reaching the target wins immediately. Otherwise a replacement enemy and its warning
            // follow 3 seconds later.
            if (battleStatus.score >= raceData.targetScore)
            {
                MissionComplete();
            }
            else
            {
                Invoke("CreateNPC", 3f);          //再生成一个
                Invoke("WarnNewEnemyAppears", 3f);
            }
        }
    }

    private void OnSurrender()
    {
        MissionFailed();
    }

    private void MissionComplete()
    {
        if (!isFighting)
        {
            return;
        }

        // The completion is stored in the profile before the win is recorded.
        ProfileMgr.LevelRaceX2Profile.CompletedLevelRace(BattleContext.LevelRaceType);

        battleStatus.gameResult = Dravinix.GameResult.Win;

        Finish();
    }

    private void MissionFailed()
    {
        if (!isFighting)
        {
            return;
        }

        battleStatus.gameResult = Dravinix.GameResult.Lose;
        Finish();
    }

    private void Finish()
    {
        // Clearing isFighting first makes any later MissionComplete or MissionFailed return early
        // and stops Update. CancelInvoke drops pending spawns and warnings.
        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();
        battleMgr.FinishBattle_Offline();
    }
}
