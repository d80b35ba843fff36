/*
 * Runs a timed free-for-all between the local player and NPC planes, ranked by kills minus deaths.
 * MissionStart spawns the player at once and the NPCs three seconds later, then starts the match
 * clock, which Update polls for warnings, countdown and timeout. Destroyed planes are respawned
 * under the same hash code, so the record entry bound to that code keeps counting their kills and
 * deaths. Each change to record re-sorts it through CalcRankAndKills, which pushes rank and kill
 * count to the UI. The match ends on timeout, a win only at rank 1 with a kill, or on surrender,
 * always a loss.
 */
using Messenger_1 = Messenger;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;
using XLua;

public class ScuffleController : BaseMissionController
{

    private ScuffleData scuffleData;

    private BattleStatus_Career battleStatus;

    /// <summary>
    /// One entry per plane, keyed by BindHashCode; CalcRankAndKills keeps it sorted best first, so
    /// index plus one is a rank.
    /// </summary>
    public List<ScufflePlaneRecord> record=new List<ScufflePlaneRecord>();

    /// <summary>
    /// Static so SortRecordList and ScufflePlaneRecord.Id can pick out the player's entry without a
    /// controller instance; set in CreatePlayerPlane.
    /// </summary>
    public static int PLAYER_HASHCODE { get; private set; }

    private int playerRank;

    private int playerKillEnemy;

    /// <summary>
    /// Clock reading at the last change; MissionStart sets it to -1, so the first reading always
    /// counts as a change, and a match starting below a warning threshold never shows that warning.
    /// </summary>
    private float lastGameTime;

    /// <summary>
    /// Configured NPC count plus the player; the rank display uses it as the total even before the
    /// NPCs have joined record.
    /// </summary>
    public int totalMemberCnt;

    private void Start() //LUAREWRITE
    {
        MissionStart();
    }

    private void Update() //LUAREWRITE
    {
        if(!isFighting)
        {
            return;
        }

        if (FightTimeMgr.Inst.IsTimeOut())
        {
            Timeout();
        }

        float displayTime = FightTimeMgr.Inst.DisplayTime;

        // UI work runs only when the reading changes, and each warning fires once, when the
        // reading crosses its threshold: 31.02 then 30.98 shows the 30-second warning, while 30.98
        // then 30.94 shows nothing.
        if (!Mathf.Approximately(displayTime, lastGameTime))
        {

            MonoSingleton<BattleUIAgent>.Inst.UpdateTime_Scuffle(displayTime);

            if (displayTime < 31)
            {
                if (lastGameTime >= 31)
                {
                    BattleUIAgent.WarningTime(LanguageManager.GetValue("PVP30SecLeft"), 2);
                }

                if (displayTime < 13)
                {
                    if(lastGameTime>=13)
                    {
                        BattleUIAgent.WarningTime(LanguageManager.GetValue("PVPEndIn"), 1.5f);
                    }

                    if (displayTime < 11)
                    {
                        // The countdown fires when the whole-second part drops, e.g. 9.02 then
                        // 8.97 gives floors 9 and 8; the check for above zero skips the drop into
                        // 0.
                        int currFloorInt = Mathf.FloorToInt(displayTime);
                        int lastFloorInt = Mathf.FloorToInt(lastGameTime);
                        if (currFloorInt != lastFloorInt && currFloorInt > 0)
                        {
                            BattleUIAgent.CountdownTime(displayTime);
                        }
                    }
                }
            }

            lastGameTime = displayTime;
        }
    }

    private void Timeout() //LUAREWRITE
    {
        if(!isFighting)
        {
            return;
        }

        // Cleared first, so Update in later frames and OnSurrender hit their guards and the battle
        // is finished only once.
        this.isFighting = false;

        CalcRankAndKills();

        battleStatus.rank = playerRank;

        // A win needs first place and at least one kill, so a match where the player scores
        // nothing is lost even at rank 1.
        if (playerRank == 1 && playerKillEnemy > 0)
        {
            battleStatus.gameResult = Dravinix.GameResult.Win;
            battleMgr.FinishBattle_Offline();
        }
        else
        {
            battleStatus.gameResult = Dravinix.GameResult.Lose;
            battleMgr.FinishBattle_Offline();
        }
        
        // Drops pending DelayCreateNpc respawns and Invoke calls such as CreatePlayerPlane, so
        // nothing spawns after the battle has finished.
        this.StopAllCoroutines();
        this.CancelInvoke();
    }

    protected override void MissionStart() //LUAREWRITE
    {
        base.MissionStart();

        // The status must be a BattleStatus_Career; otherwise the as-cast gives null and the next
        // line throws.
        battleStatus = (BattleStatusMgr.BattleStatus as BattleStatus_Career);
        battleStatus.planes.Add(ProfileMgr.PlaneProfile.CurrentPlane);

        scuffleData = CfgDataCollection.GetScuffleModeCfgData()
                                              .GetScuffleData(missionID);

        lastGameTime = -1;

        record.Clear();

        totalMemberCnt = scuffleData.NpcPlaneList.Count + 1;
        // Starts last, but CreatePlayerPlane below recomputes the rank from a record holding only
        // the player, so the UI first shows 1 of 6 with five NPCs; once the five 0/0 NPCs bind,
        // the swap pass in SortRecordList drops the player to 6 of 6.
        playerRank = totalMemberCnt;
        playerKillEnemy = 0;

        CreatePlayerPlane();
        // Invoked by name, so the string must match the method; the player plane made above
        // already exists for CreateNpc to face.
        Invoke("CreateFirstWaveNPC", 3.0f);

        // Starts the match clock at the configured GameTime; Update reads it for display and
        // timeout.
        FightTimeMgr.Inst.Timing(scuffleData.GameTime);

        MonoSingleton<BattleUIAgent>.Inst.UpdateRank_Scuffle(playerRank, totalMemberCnt);
        MonoSingleton<BattleUIAgent>.Inst.UpdateKillCount_Scuffle(playerKillEnemy);
    }

    private void CreateFirstWaveNPC() //LUAREWRITE
    {
        // Each NPC gets a fresh hash code here; respawns reuse it, so one record follows one NPC
        // for the whole match.
        int npcCount = scuffleData.NpcPlaneList.Count;
        for (int i = 0; i < npcCount; ++i)
        {
            int planeID = scuffleData.NpcPlaneList[i];
            int hashCode = HashCodeMgr.GetHashCode();
            CreateNpc(hashCode, planeID);
        }
    }

    private void CreateNpc(int hashCode, int planeID) //LUAREWRITE
    {
        NpcUnitCreateInfo npcInfo = new NpcUnitCreateInfo();
        npcInfo.hashCode = hashCode;
        npcInfo.unitType = Dravinix.UnitType.Plane;
        npcInfo.unitId = planeID;
        npcInfo.aiID = scuffleData.AiID;
        npcInfo.camp = Camp.Red;

        // onUnitSphere has length 1, so this picks a point 3000 units from the origin, then y is
        // forced to 2000: the spawn lies within 3000 units horizontally of the origin, at height
        // 2000.
        npcInfo.position = UnityEngine.Random.onUnitSphere * 3000;
        npcInfo.position.y = 2000;
        npcInfo.rotation = Quaternion.LookRotation(BattleContext.PlayerPosition - npcInfo.position);
        npcInfo.alias = Dravinix.LocalizeUtils.GetEnemyPlaneName(npcInfo.unitId);
        GameObjectCreator.CreateOfflineNpcUnit(npcInfo);

        // A respawned NPC finds its existing record here and keeps its alias, plane id and score.
        RecordBindInfo(npcInfo.hashCode, npcInfo.alias, planeID);
    }

    private void CreatePlayerPlane() //LUAREWRITE
    {
        Vector3 playerPos = UnityEngine.Random.onUnitSphere * 3000;
        playerPos.y = 2000;
        // Also run by name through Invoke after each player death, respawning the plane at a new
        // random point.
        GameObjectCreator.CreateLocalPlayerPlaneInOfflineMode(ProfileMgr.PlaneProfile.CurrentPlane, playerPos, Vector3.zero, 1);
        // The player's hash code comes from its user id, so after a respawn RecordBindInfo finds its
        // record again and keeps its kills and deaths.
        PLAYER_HASHCODE = BattleContext.FindCurrentPlayerUnit().HashCode;

        // The first spawn binds the profile alias and plane; later calls find that record and
        // leave both as first bound.
        RecordBindInfo(PLAYER_HASHCODE, Singleton<UserProfile>.Inst.UserAlias, ProfileMgr.PlaneProfile.CurrentPlane);
    }

    protected override void AddListener() //LUAREWRITE
    {
        base.AddListener();

        // Surrender messages route to OnSurrender; RemoveListener must pass the same method to
        // detach it.
        Messenger_1.AddListener("Surrender", OnSurrender);
    }

    protected override void RemoveListener()//LUAREWRITE
    {
        base.RemoveListener();

        Messenger_1.RemoveListener("Surrender", OnSurrender);
    }

    IEnumerator DelayCreateNpc(int hashCode)//LUAREWRITE
    {
        // StopAllCoroutines at the end of the battle cancels any respawn still waiting here.
        yield return new WaitForSeconds(BattleConst.PlaneReliveTime);

        // The value is the plane id from the NPC's record, or 0 when no record matches.
        int aiID = GetPlaneID(hashCode);

        CreateNpc(hashCode, aiID);
    }

    protected override void OnUnitDestroy(UnitManager unitManager) //LUAREWRITE
    {
        base.OnUnitDestroy(unitManager);

        if (unitManager.IsCurrentPlayer)
        {
            // An attacker hash code with no record gains nothing, but the player's death is still
            // counted.
            int lastAtkUnitID = unitManager.Action.LastAttackHashCode;
            RecordKillInfo(lastAtkUnitID, unitManager.HashCode);

            // The player respawns by name after 3 seconds, with a screen fade started at the same
            // time.
            Invoke("CreatePlayerPlane", 3);
            MonoSingletonAC<FadeControl>.Inst.FadeoutThenFadein(2.5f);
        }
        else
        {
            // An NPC death is scored only when its last attacker can still be looked up; otherwise
            // neither a kill nor this death is recorded, though the NPC is still respawned below.
            UnitManager lastAttacker = BattleContext.GetUnit(unitManager.Action.LastAttackHashCode);
            if (lastAttacker != null)
            {
                if (lastAttacker.IsCurrentPlayer)
                {
                    // XP is looked up by scuffleData.AiID, the AI id every NPC in this mode is
                    // created with.
                    int xp = CfgDataCollection.GetAIPlaneBonusCfgData().GetBonusExp(scuffleData.AiID);
                    MonoSingleton<TextManager>.Inst.ShowRewardInfo("xp", xp);

                    //记录士气目标数据
                    battleStatus.npcPlaneList.Add(scuffleData.AiID);
                }
                //record
                RecordKillInfo(lastAttacker.HashCode, unitManager.HashCode);
            }

            // Respawns under the same hash code, so RecordBindInfo reattaches the NPC to its
            // record.
            StartCoroutine(DelayCreateNpc(unitManager.HashCode));
        }
    }

    //================= record data 
    private void RecordBindInfo(int hashCode, string alias, int planeCode)//LUAREWRITE
    {
        // Linear search by hash code; a match means a respawn, so only a new hash code adds a
        // record and sets alias and plane id.
        ScufflePlaneRecord data = null;
        foreach (var model in record)
        {
            if (model.BindHashCode == hashCode)
            {
                data = model;
                break;
            }
        }
        if (data == null)
        {
            data = new ScufflePlaneRecord();
            data.BindHashCode = hashCode;
            data.Alais = alias;
            data.PlaneId = planeCode;
            record.Add(data);
        }
        else
        {
            data.BindHashCode = hashCode;
        }

        // Any bind can change the order, e.g. a new 0/0 record, so rank and UI are refreshed.
        CalcRankAndKills();
    }

    private int GetPlaneID(int hashCode)//LUAREWRITE
    {
        int planeID = 0;
        foreach (var model in record)
        {
            if (model.BindHashCode == hashCode)
            {
                planeID = model.PlaneId;
                break;
            }
        }
        return planeID;
    }

    private void RecordKillInfo(int hashCode, int beHashCode)//LUAREWRITE
    {
        ScufflePlaneRecord attacker = null;
        ScufflePlaneRecord dieder = null;
        // One pass finds both records; because of the continue, when both hash codes are equal the
        // record gains a kill and no death.
        foreach (var model in record)
        {
            if (model.BindHashCode == hashCode)
            {
                attacker = model;
                continue;
            }
            if (model.BindHashCode == beHashCode)
            {
                dieder = model;
                continue;
            }
        }
        if (attacker != null)
        {
            attacker.Kills++;


            // Only the player's kills go to the kill counter; CalcRankAndKills below sets the same
            // value again from the sorted list.
            if (hashCode == PLAYER_HASHCODE)
            {
                playerKillEnemy = attacker.Kills;;
                MonoSingleton<BattleUIAgent>.Inst.UpdateKillCount_Scuffle(playerKillEnemy);
            }
        }
        if (dieder != null)
        {
            dieder.Deaths++;
            
        }

        CalcRankAndKills();
    }



    private void CalcRankAndKills() //LUAREWRITE
    {
        SortRecordList(record);

        // Defaults to record.Count, last place, when no entry matches PLAYER_HASHCODE.
        playerRank = record.Count;
        for (int i = 0; i < record.Count; i++)
        {
            if (record[i].BindHashCode == PLAYER_HASHCODE)
            {
                playerRank = i + 1;
                playerKillEnemy = record[i].Kills;
                break;
            }
        }

        MonoSingleton<BattleUIAgent>.Inst.UpdateRank_Scuffle(playerRank, totalMemberCnt);
        MonoSingleton<BattleUIAgent>.Inst.UpdateKillCount_Scuffle(playerKillEnemy);
    }

    public static void SortRecordList(List<ScufflePlaneRecord> dataList) //LUAREWRITE
    {
        // Orders best first: higher kills minus deaths, then more kills, then ascending
        // PlaneEtcInfo Id, then descending PlaneId. E.g. 5 kills with 2 deaths and 3 kills with 0
        // deaths both net 3, so the 5-kill record goes first, and both rank above 2/0. List.Sort
        // is not stable, so records equal on every key may land in either order.
        dataList.Sort((ScufflePlaneRecord x, ScufflePlaneRecord y) =>
        {
            int leftDiff = y.Kills - y.Deaths;
            int rightDiff = x.Kills - x.Deaths;
            if (leftDiff == rightDiff)
            {
                if (y.Kills != x.Kills)
                {
                    return y.Kills - x.Kills;
                }

                Dravinix.PlaneEtcInfo leftPlaneInfo = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfo(y.PlaneId);
                Dravinix.PlaneEtcInfo rightPlaneInfo = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfo(x.PlaneId);

                // Each record's PlaneId needs an entry in the plane info config, since Id is read
                // from both results directly.
                if (leftPlaneInfo.Id != rightPlaneInfo.Id)
                {
                    return -(leftPlaneInfo.Id - rightPlaneInfo.Id);
                }
                else
                {
                    return y.PlaneId - x.PlaneId;
                }
            }
            return (leftDiff - rightDiff);
        });

        // Moves the player behind a neighbour with the same net score and kills, ignoring the
        // plane tie-breaks. After a swap the player sits at i+1, which the next step checks again,
        // so it sinks to the end of its tie group: a 0/0 player among five 0/0 NPCs ends sixth.
        for (int i = 0; i < dataList.Count - 1; i++)
        {
            if (dataList[i].BindHashCode == PLAYER_HASHCODE)
            {
                int leftDiff = dataList[i].Kills - dataList[i].Deaths;
                int rightDiff = dataList[i+1].Kills - dataList[i+1].Deaths;
                if (leftDiff == rightDiff && dataList[i].Kills == dataList[i + 1].Kills )
                {
                    ScufflePlaneRecord swapPlane = dataList[i];
                    dataList[i] = dataList[i + 1];
                    dataList[i + 1] = swapPlane;
                }
            }
        }
    }


    private void OnSurrender() //LUAREWRITE
    {
        if(!isFighting)
        {
            return;
        }
        this.isFighting = false;

        // The rank is refreshed for the UI, but the stored rank is 99 and the result is always
        // Lose.
        CalcRankAndKills();

        battleStatus.rank = 99;//特殊记录逃跑的名次
        battleStatus.gameResult = Dravinix.GameResult.Lose;
        battleMgr.FinishBattle_Offline();

        
        // Cancels pending respawns and invokes, as Timeout does.
        this.StopAllCoroutines();
        this.CancelInvoke();
    }

    /// <summary>
    /// Sorts five records with kills 5, 2, 1, 5, 5 and no deaths, then logs each one: the three
    /// 5-kill records come first, then 2, then 1. Every record has BindHashCode 0, so if
    /// PLAYER_HASHCODE is also 0, the swap pass treats each of them as the player.
    /// </summary>
    public static void TestSortRecordList() //LUAREWRITE
    {
        List<ScufflePlaneRecord> dataList = new List<ScufflePlaneRecord>();
        dataList.Add(new ScufflePlaneRecord());
        dataList.Add(new ScufflePlaneRecord());
        dataList.Add(new ScufflePlaneRecord());
        dataList.Add(new ScufflePlaneRecord());
        dataList.Add(new ScufflePlaneRecord());

        dataList[0].Kills = 5;
        dataList[1].Kills = 2;
        dataList[2].Kills = 1;
        dataList[3].Kills = 5;
        dataList[4].Kills = 5;


        SortRecordList(dataList);
        foreach (var item in dataList)
        {
            Debug.Log(item);
        }
    }
}

/// <summary>
/// One plane's score in a scuffle match; its hash code ties it to one plane across respawns, and
/// ToString prints all five fields for logging.
/// </summary>
[Serializable]
public class ScufflePlaneRecord
{
    private int bindHashCode;
    private string alais;//存储两种，一种是玩家自己的游戏名，一种是npc的机库名
    private int kills;
    private int deaths;
    private int planeId;

    public ScufflePlaneRecord()
    {
        kills = 0;
    }

    public string Alais
    {
        get
        {
            return alais;
        }
        set
        {
            alais = value;
        }
    }

    public int Kills
    {
        get
        {
            return kills;
        }
        set
        {
            kills = value;
        }
    }

    public int Deaths
    {
        get
        {
            return deaths;
        }

        set
        {
            deaths = value;
        }
    }

    public int BindHashCode
    {
        get
        {
            return bindHashCode;
        }

        set
        {
            bindHashCode = value;
        }
    }

    /// <summary>
    /// The user id on the local player's record, the bound hash code on the others.
    /// </summary>
    public string Id
    {
        get
        {
            return bindHashCode == ScuffleController.PLAYER_HASHCODE ? Singleton<UserProfile>.Inst.id.ToString() : bindHashCode.ToString();
        }
    }

    public int PlaneId
    {
        get
        {
            return planeId;
        }

        set
        {
            planeId = value;
        }
    }

    public override string ToString()
    {
        return string.Format("[ScufflePlaneRecord: bindHashCode={0}, alais={1}, kills={2}, deaths={3}, planeId={4}]", bindHashCode, alais, kills, deaths, planeId);
    }
}
