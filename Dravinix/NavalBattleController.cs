/*
 * Runs one offline naval battle mission as a chain of numbered subtasks, using configuration for
 * the current mission and level. MissionStart spawns the player plane and the first subtask's
 * warships, then plays queued drama text and camera clips. When a drama round ends,
 * EnterNextSubtask advances subtaskIdx, sets the subtask's timer mode and schedules enemy
 * spawning. Each enemy spawn and each unit destruction runs CheckEnemyInBattlefield, which sets
 * the subtask's bit in battleStatus.taskMask once the required enemies are gone, then queues the
 * next drama round or ends the mission. Steps are chained with Unity Invoke by method name, so
 * renaming any invoked method silently breaks the chain.
 */
using Common;
using GameFramework;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;
using VelviVo;
using XLua;

/// <summary>
/// 航母海战任务控制器
/// </summary>
public class NavalBattleController : BaseMissionController
{
    private static readonly Color WARN_TIME_COLOR = Color.red;

    /// <summary>
    /// Static flag shared by every instance. MissionStart clears it, and it becomes true again
    /// after CreateEnemyNpc finishes spawning or when the mission ends.
    /// </summary>
    private static bool isCreatedEnemyNPC = true;
    public static bool IsCreatedEnemyNPC
    {
        get { return isCreatedEnemyNPC; }
    }

    private int missionLevel;
    private NavalBattleBean nbBean;
    private NavalBattleLevelBean nbLevBean;
    private NavalBattleSubtaskBean curSubtaskBean;
    private NavalBattleRewardBean curRewardBean;
    private BattleStatus_NavalBattle battleStatus;

    /// <summary>
    /// Hash code of the current player plane, refreshed on every spawn; kills are credited only
    /// when a unit's last attacker matches it.
    /// </summary>
    private int playerHashCode;

    /// <summary>
    /// Next wingman slot to fill. CreateWingman raises it until it reaches WingmanPlaneCnt, and it
    /// is never lowered.
    /// </summary>
    private int wingmanSlot;
    /// <summary>
    /// Holds the instance ID of only the most recently created wingman.
    /// </summary>
    private int wingmanObjId;

    /// <summary>
    /// None means the subtask is untimed. Increase counts up to the limit, and reaching it ends the
    /// subtask without failure. Decrease counts down, and reaching zero fails the mission.
    /// </summary>
    private enum SubtaskTimeType
    {
        None,
        Increase,
        Decrease,
    }
    private SubtaskTimeType subtaskTimeType;
    /// <summary>
    /// Limit in seconds, taken from the subtask's taskArg. subtaskSustainTime accumulates frame
    /// time toward it, and lastRefeshTime throttles UI refreshes.
    /// </summary>
    private float subtaskTimeLimit;
    private float subtaskSustainTime;
    private float lastRefeshTime;

    /// <summary>
    /// Drama messages for the next subtask. Messages are only appended, so any left over from a
    /// round are shown first.
    /// </summary>
    private Queue<string> dramaMsgQueue = new Queue<string>();
    /// <summary>
    /// Remaining player lives. It starts at the number of chosen planes and drops by one on each
    /// player death.
    /// </summary>
    public int canUsePlaneCount;
    /// <summary>
    /// Index into the chosen plane list for the next player spawn.
    /// </summary>
    private int activePlaneIdx;

    /// <summary>
    /// Zero during the intro. Once EnterNextSubtask runs, it is the 1-based current subtask, and a
    /// value past SubtaskCnt means all subtasks are done.
    /// </summary>
    private int subtaskIdx;
    /// <summary>
    /// Set on each DisplayDrama pass. It decides whether the next step is triggered by camera clip
    /// events or by the text fade-out callback.
    /// </summary>
    private bool withDramaCameraAnim;

    /// <summary>
    /// Countdown value from the previous UI refresh, used to fire the 30 and 10 second warnings
    /// once each as the countdown crosses them.
    /// </summary>
    private float lastTimeRemain;

    private void Start()
    {
        MissionStart();
    }

    private void Update()
    {
        // Timers only advance while the battle is active, so they freeze after a win or a loss.
        if (!isFighting)
            return;

        UpdateSubtaskTime();
    }

    protected override void MissionStart()
    {
        // battleStatus collects the result data: level, task mask, planes used, player losses and
        // kill lists.
        battleStatus = BattleStatusMgr.BattleStatus as BattleStatus_NavalBattle;

        // Stays false until the first enemy wave is created.
        isCreatedEnemyNPC = false;

        missionID = BattleContext.MissionIndex;

        missionLevel = ProfileMgr.NavalBattleProfile.GetMissionLevel(missionID);
        battleStatus.mLev = missionLevel;
        // One bit per cleared subtask is set later by CheckEnemyInBattlefield.
        battleStatus.taskMask = 0;

        nbBean = CfgDataCollection.GetNavalBattleCfgData().GetNavalBattleBean(missionID);
        nbLevBean = nbBean.GetLevelBean(missionLevel);

        BattleUIAgent.Inst.UpdateWave_NavalBattle(1, nbBean.LevelCnt);

        subtaskIdx = 0;
        activePlaneIdx = 0;

        wingmanSlot = 0;

        // The number of lives equals the number of planes chosen for this level's plane category.
        canUsePlaneCount = ProfileMgr.NavalBattlePlaneProfile.GetChoosedPlaneCnt(missionID, nbLevBean.planeCategory);

        base.MissionStart();

        // The player is spawned before any warships; both use subtask 1's configuration.
        CreatePlayerPlane();
        CreateFirstTaskWarship();

        // Intro timeline: the title appears at 2 seconds, the screen fades out at 4 seconds, and
        // the first drama pass runs at 4.5 seconds.
        PrepareDramaMsg();
        PrepareDramaAnim();
        DelayDisplayDrama(4.5f);

        Invoke("FadeoutScreen", 4f);
        FightTimeMgr.Inst.Timing();

        BattleUIAgent.HideHUDWithoutMovement();
        RealTimeInvoker.InvokeDelay(ShowMissionTitle, 2f);

        // Prepare battle status
        for (int i = 0; i < ProfileMgr.NavalBattlePlaneProfile.GetChoosedPlaneCnt(missionID, nbLevBean.planeCategory); i++)
        {
            // Records the chosen plane unit IDs in selection order.
            int unitId = ProfileMgr.NavalBattlePlaneProfile.GetChoosePlane(i, missionID, nbLevBean.planeCategory);
            battleStatus.planes.Add(unitId);
        }
    }

    private void PrepareDramaMsg()
    {
        // Drama always precedes the next subtask. At the intro subtaskIdx is 0, so task 1's text
        // loads; after subtask 2 is cleared, task 3's text loads.
        int taskSeq = subtaskIdx + 1;
        List<string> dramaMsg = CfgDataCollection.GetNavalBattleDramaTxtCfgData().GetDramaTxt(missionID, missionLevel, taskSeq);
        foreach (string msg in dramaMsg)
        {
            dramaMsgQueue.Enqueue(msg);
        }
    }

    private void PrepareDramaAnim()
    {
        // Clips are queued only at mission start, so a later drama round plays a clip only if the
        // animator still has one queued.
        List<string> entryAnimName = DramaAnimationClipMgr.Inst.GetNavalBattleEntryClipNameList(missionID, missionLevel);
        MovieCameraAnimator.Inst.PrepareAnimQueue(entryAnimName);
    }

    private void ShowMissionTitle()
    {
        string missionName = Dravinix.LocalizeUtils.GetNavalBattleMissionName_UppderCase(missionID);
        TextManager.Inst.ShowNavalBattleTitle(missionName);
    }

    private void FadeoutScreen()
    {
        float fadeoutTime = 0.5f;
        FadeControl.Inst.Fadeout(fadeoutTime);
    }

    private void SetHUDVisible(bool isVisiable)
    {
        if (isVisiable)
        {
            BattleUIAgent.BringInHUD();
        }
        else
        {
            BattleUIAgent.BringOutHUD();
        }
    }

    /// <summary>
    /// Invoked by name; IsSwitching checks for the same name.
    /// </summary>
    private void DelayDisplayDrama(float delay)
    {
        Invoke("DisplayDrama", delay);
    }

    /// <summary>
    /// One pass shows a single message, either through a camera clip whose event shows the text or
    /// as text alone. For example, with two messages and no clips, each message's fade-out triggers
    /// the next pass after 1 second. Once the queue is empty, the next subtask is entered 1 second
    /// later.
    /// </summary>
    private void DisplayDrama()
    {
        if (dramaMsgQueue.Count > 0)
        {
            // Re-evaluated on every pass, so one round can mix clip-driven and text-only messages.
            withDramaCameraAnim = MovieCameraAnimator.Inst.HasNext();
            if (withDramaCameraAnim)
                ShowDramaAnim();
            else
                ShowDramaTxtMsg();
        }
        else
            DramaDisplayComplete();
    }

    private void DramaDisplayComplete()
    {
        DelayEnterNextSubtask();
        // subtaskIdx is still 0 only after the intro drama, because EnterNextSubtask has been
        // scheduled but has not run yet. The HUD is therefore brought in once.
        if (subtaskIdx <= 0)
        {
            SetHUDVisible(true);
            Invoke("HUDPartZoomIn", 0.2f);
        }
    }

    private void HUDPartZoomIn()
    {
        Messenger.Broadcast("HUDPartZoomIn");
    }

    private void ShowDramaAnim()
    {
        MovieCameraAnimator.Inst.PlayNext();
    }

    private void ShowDramaTxtMsg()
    {
        // The only place the message queue shrinks. The clip path reaches it through the
        // StartDisplayMsg event.
        string msg = dramaMsgQueue.Dequeue();
        UnitsAudioHelper.PlayeUIClip("DramaTxtMsg");
        bool showTopGuide = true;
        DramaPage.Inst.ShowMsg(msg, OnDramaMsgFadeout, OnTapSkipDrama, showTopGuide);
    }

    private void OnDramaMsgFadeout()
    {
        // In clip mode, the clip's finish event drives the next pass instead, so the fade-out does
        // nothing.
        if (!withDramaCameraAnim)
            DelayDisplayDrama(1f);
    }

    private void OnTapSkipDrama()
    {
        if (withDramaCameraAnim && MovieCameraAnimator.Inst.IsPlaying)
            MovieCameraAnimator.Inst.Skip();
    }

    /// <summary>
    /// A finished clip starts the next drama pass right away.
    /// </summary>
    private void OnMovieCameraAnimFinishClip()
    {
        if (withDramaCameraAnim)
            DelayDisplayDrama(0.0f);
    }

    private void OnDramaAnimEvt(DramaAnimEvtType evtType)
    {
        // Clip events are ignored when the current pass is text-only.
        if (!withDramaCameraAnim)
            return;

        switch (evtType)
        {
            case DramaAnimEvtType.StartDisplayMsg:
                ShowDramaTxtMsg();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// True while a drama pass, subtask switch or enemy spawn is still scheduled. OnUnitDestroy
    /// skips the enemy check in that gap, because the previous subtask's cleared field would
    /// otherwise pass again and repeat its mask bit and drama round.
    /// </summary>
    private bool IsSwitching()
    {
        if (IsInvoking("DisplayDrama"))
            return true;
        if (IsInvoking("EnterNextSubtask"))
            return true;
        if (IsInvoking("CreateEnemyNpc"))
            return true;

        return false;
    }

    private void DelayEnterNextSubtask(float delay = 1)
    {
        Invoke("EnterNextSubtask", delay);
    }

    private void EnterNextSubtask()
    {
        // Stops the chain if the battle ended while this call was scheduled.
        if (!isFighting)
            return;

        // For example, with SubtaskCnt 3, values 1 to 3 start subtasks and 4 completes the
        // mission. Wingmen are created only when subtask 1 begins.
        subtaskIdx++;
        if (subtaskIdx <= nbLevBean.SubtaskCnt)
        {
            if (subtaskIdx == 1)
            {
                CreateWingman();
            }

            UpdateSubtask();
        }
        else
        {
            CompleteLastSubtask();
        }
    }

    private void CompleteLastSubtask()
    {
        HideWaringTime();

        // Win or loss depends on the profile's merge of this run's taskMask with saved progress,
        // not only on the current mask.
        bool isAllTaskCompleted = ProfileMgr.NavalBattleProfile.IsMissionLevelPassedWithMerge(missionID, missionLevel, battleStatus.taskMask);
        if (isAllTaskCompleted)
        {
            battleStatus.gameResult = Dravinix.GameResult.Win;
            battleMgr.FinishBattle_Offline();
        }
        else
        {
            battleStatus.gameResult = Dravinix.GameResult.Lose;
            battleMgr.FinishBattle_Offline();
        }
        // The mission is marked over, which also stops the timer and any later subtask switches.
        isCreatedEnemyNPC = true;
        isFighting = false;
    }

    private void UpdateSubtaskTime()
    {
        if (SubtaskTimeType.None == subtaskTimeType)
            return;

        // The display refreshes at most about once every 0.9 seconds, while the elapsed time
        // accumulates every frame.
        subtaskSustainTime += Time.deltaTime;
        if (subtaskSustainTime < subtaskTimeLimit)
        {
            if (Time.time - lastRefeshTime > 0.9f)
            {
                lastRefeshTime = Time.time;
                if (subtaskTimeType == SubtaskTimeType.Increase)
                {
                    BattleUIAgent.Inst.UpdateFightTime_NavalBattle(subtaskSustainTime, Color.white);
                }
                else if (subtaskTimeType == SubtaskTimeType.Decrease)
                {
                    float timeRemain = subtaskTimeLimit - subtaskSustainTime;

                    // For example, with a 60 second limit, a refresh at 29.5 seconds gives 30.5
                    // remaining. If the previous value was 31.4, the 30 second warning fires once
                    // and the time turns red. A later drop from 11.5 to 10.6 fires the 10 second
                    // warning.
                    if (timeRemain < 31)
                    {
                        if (lastTimeRemain >= 31)
                            WarningTime(30);

                        BattleUIAgent.Inst.UpdateFightTime_NavalBattle(timeRemain, WARN_TIME_COLOR);

                        if (timeRemain < 11 && lastTimeRemain >= 11)
                            WarningTime(10);
                    }
                    else
                    {
                        BattleUIAgent.Inst.UpdateFightTime_NavalBattle(timeRemain, Color.white);
                    }

                    lastTimeRemain = timeRemain;
                }
            }
        }
        else
        {
            // The limit has been reached: the display is clamped to the limit or to zero before
            // the timeout is handled.
            if (subtaskTimeType == SubtaskTimeType.Increase)
            {
                BattleUIAgent.Inst.UpdateFightTime_NavalBattle(subtaskTimeLimit, Color.white);
            }
            else if (subtaskTimeType == SubtaskTimeType.Decrease)
            {
                BattleUIAgent.Inst.UpdateFightTime_NavalBattle(0, WARN_TIME_COLOR);
            }
            SubtaskTimeout();
        }
    }

    private void WarningTime(float time)
    {
        BattleUIAgent.WarningTime(time, 1f);
    }

    private void HideWaringTime()
    {
        BattleUIAgent.HideWaringTime();
    }

    private void SubtaskTimeout()
    {
        HideWaringTime();
        if (!isFighting)
            return;

        // A count-up subtask ends by surviving the timer. This path does not set the subtask's
        // taskMask bit, and on the last subtask it schedules nothing.
        if (subtaskTimeType == SubtaskTimeType.Increase)
        {
            subtaskTimeType = SubtaskTimeType.None;

            if (subtaskIdx < nbLevBean.SubtaskCnt)
            {
                PrepareDramaMsg();
                DelayDisplayDrama(0.5f);
            }
        }
        else if (subtaskTimeType == SubtaskTimeType.Decrease)
        {
            subtaskTimeType = SubtaskTimeType.None;

            // An expired countdown fails the mission.
            GameFailed();
        }
    }

    /// <summary>
    /// Loads the subtask and reward data by the 1-based index. Types A1 to A3 are untimed, B1 to B3
    /// count up and C1 to C3 count down.
    /// </summary>
    private void UpdateSubtask()
    {
        HideWaringTime();
        BattleUIAgent.Inst.UpdateWave_NavalBattle(subtaskIdx, nbLevBean.SubtaskCnt);

        curSubtaskBean = nbLevBean.GetSubtaskBean(subtaskIdx);
        curRewardBean = CfgDataCollection.GetNavalBattleCfgData().GetNavalBattleRewardBean(missionID, missionLevel, subtaskIdx);

        switch (curSubtaskBean.taskType)
        {
            case NavalBattleSubtaskType.A1:
            case NavalBattleSubtaskType.A2:
            case NavalBattleSubtaskType.A3:
                subtaskTimeType = SubtaskTimeType.None;
                break;
            case NavalBattleSubtaskType.B1:
            case NavalBattleSubtaskType.B2:
            case NavalBattleSubtaskType.B3:
                subtaskTimeType = SubtaskTimeType.Increase;
                break;
            case NavalBattleSubtaskType.C1:
            case NavalBattleSubtaskType.C2:
            case NavalBattleSubtaskType.C3:
                subtaskTimeType = SubtaskTimeType.Decrease;
                break;
            default:
                subtaskTimeType = SubtaskTimeType.None;
                break;
        }

        BattleUIAgent.Inst.UpdateDisplay_NavalBattle(subtaskTimeType != SubtaskTimeType.None);

        if (SubtaskTimeType.None != subtaskTimeType)
        {
            // taskArg is used as the time limit only for timed subtasks. Elapsed time restarts at
            // zero for each one.
            subtaskTimeLimit = curSubtaskBean.taskArg;
            subtaskSustainTime = 0;
        }

        string subtaskTxt = CfgDataCollection.GetNavalBattleDramaTxtCfgData().GetSubtaskTxt(missionID, missionLevel, subtaskIdx);
        if (!string.IsNullOrEmpty(subtaskTxt))
        {
            ShowTaskInfo(subtaskTxt, 0f);
        }

        BattleUIAgent.HideNavalBattleFightStatus(subtaskTimeType == SubtaskTimeType.None);
        // Enemies appear 0.5 seconds later; IsSwitching covers this gap.
        DelayCreateEnemyNpc();
    }

    /// <summary>
    /// Counts every unit outside the player camp. Cannon and missile batteries count as warships,
    /// and all other units count as planes.
    /// </summary>
    private void CheckEnemyInBattlefield()
    {
        if (!isFighting)
            return;

        int warplaneCnt = 0;
        int warshipCnt = 0;

        List<UnitManager> unitList = BattleContext.GetAllUnits();
        int cnt = unitList.Count;
        for (int i = 0; i < cnt; i++)
        {
            UnitManager unit = unitList[i];
            if (unit.Camp == BattleContext.PlayerCamp)
                continue;

            if (unit.UnitType == Dravinix.UnitType.CannonBattery || unit.UnitType == Dravinix.UnitType.MissileBattery)
            {
                warshipCnt++;
            }
            else
            {
                warplaneCnt++;
            }
        }

        bool noEnemyInBattlefield = false;
        // The subtask's digit picks the target regardless of its letter: 1 means no enemy planes,
        // 2 means no batteries, 3 means neither. Unknown types never clear.
        switch (curSubtaskBean.taskType)
        {
            case NavalBattleSubtaskType.A1:
                noEnemyInBattlefield = warplaneCnt == 0;
                break;
            case NavalBattleSubtaskType.A2:
                noEnemyInBattlefield = warshipCnt == 0;
                break;
            case NavalBattleSubtaskType.A3:
                noEnemyInBattlefield = ((warplaneCnt + warshipCnt) == 0);
                break;
            case NavalBattleSubtaskType.B1:
                noEnemyInBattlefield = warplaneCnt == 0;
                break;
            case NavalBattleSubtaskType.B2:
                noEnemyInBattlefield = warshipCnt == 0;
                break;
            case NavalBattleSubtaskType.B3:
                noEnemyInBattlefield = ((warplaneCnt + warshipCnt) == 0);
                break;
            case NavalBattleSubtaskType.C1:
                noEnemyInBattlefield = warplaneCnt == 0;
                break;
            case NavalBattleSubtaskType.C2:
                noEnemyInBattlefield = warshipCnt == 0;
                break;
            case NavalBattleSubtaskType.C3:
                noEnemyInBattlefield = ((warplaneCnt + warshipCnt) == 0);
                break;
            default:
                noEnemyInBattlefield = false;
                break;
        }
        if (noEnemyInBattlefield)
        {
            HideWaringTime();
            subtaskTimeType = SubtaskTimeType.None;

            if (subtaskIdx > 0)
            {
                // Subtask N sets bit N minus 1. For example, subtask 3 ORs in 4. The guard
                // prevents a negative shift during the intro.
                battleStatus.taskMask |= (1 << (subtaskIdx - 1));
            }

            if (subtaskIdx >= nbLevBean.SubtaskCnt)
            {
                CompleteLastSubtask();
            }
            else
            {
                // More subtasks remain: their drama loads, the fight status hides, and the round
                // starts after 0.5 seconds.
                PrepareDramaMsg();
                BattleUIAgent.HideNavalBattleFightStatus(true);
                DelayDisplayDrama(0.5f);
            }
        }
    }

    /// <summary>
    /// Every spawn, including respawns, uses the first player coordinate of subtask 1. The
    /// remaining lives are passed on creation.
    /// </summary>
    private void CreatePlayerPlane()
    {
        NavalBattleSubtaskBean firstSubtaskBean = nbLevBean.GetSubtaskBean(1);
        Dravinix.NavalBattleUnitCoord ubc = CfgDataCollection.GetNavalBattleUnitCoordCfgData().GetCoord(firstSubtaskBean.playerCoordList[0]);

        int planeUnitId = GetCurrentActivePlane();

        GameObjectCreator.CreateLocalPlayerPlaneInOfflineMode(planeUnitId, ubc.position, ubc.rotation.eulerAngles, canUsePlaneCount);
        playerHashCode = BattleContext.FindCurrentPlayerUnit().HashCode;

        // Moves to the next chosen plane for the following respawn.
        activePlaneIdx++;
    }

    /// <summary>
    /// Once every chosen plane has been used, spawning falls back to the first. With two chosen
    /// planes the order is index 0, 1, 0, 0.
    /// </summary>
    private int GetCurrentActivePlane()
    {
        if (activePlaneIdx < ProfileMgr.NavalBattlePlaneProfile.GetChoosedPlaneCnt(missionID, nbLevBean.planeCategory))
        {
            return ProfileMgr.NavalBattlePlaneProfile.GetChoosePlane(activePlaneIdx, missionID, nbLevBean.planeCategory);
        }

        return ProfileMgr.NavalBattlePlaneProfile.GetChoosePlane(0, missionID, nbLevBean.planeCategory);
    }

    /// <summary>
    /// Spawns all remaining wingmen in one call at random birth points, facing the player, in the
    /// player's camp. The AI ID is 15000 plus the plane info Id, so Id 3 gives 15003, or 15101 when
    /// no info exists.
    /// </summary>
    private void CreateWingman()
    {
        while (wingmanSlot < ProfileMgr.NavalBattlePlaneProfile.WingmanPlaneCnt)
        {
            Vector3 npcPosition = NpcBirthPointMgr.GetRandomBirthPoint();
            Quaternion npcRotation = Quaternion.LookRotation(BattleContext.PlayerPosition - npcPosition);

            int planeUnitId = ProfileMgr.NavalBattlePlaneProfile.GetWingmanChoosedPlane(wingmanSlot);
            Dravinix.PlaneEtcInfo planeEtcInfo = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfo(planeUnitId);
            UnitHierarchyKeeper wingmanHierarchyKeeper = GameObjectCreator.CreateOfflineNpcUnit(new NpcUnitCreateInfo
            {
                hashCode = HashCodeMgr.GetHashCode(),
                unitType = Dravinix.UnitType.Plane,
                aiID = 15000 + (planeEtcInfo != null ? planeEtcInfo.Id : 101),
                unitId = planeUnitId,
                camp = BattleContext.PlayerCamp,
                position = npcPosition,
                rotation = npcRotation,
                alias = LanguageManager.GetValue("Wingman"),
            });
            wingmanObjId = wingmanHierarchyKeeper.GetInstanceID();

            wingmanSlot++;
        }
    }

    private void DelayCreateEnemyNpc()
    {
        Invoke("CreateEnemyNpc", 0.5f);
    }
    /// <summary>
    /// Spawns enemyPlaneAmt Red planes, each on a random point 150 units from the first enemy
    /// coordinate and facing the player. The AI ID is enemyPlaneLev.
    /// </summary>
    private void CreateEnemyNpc()
    {
        int npcNum = curSubtaskBean.enemyPlaneAmt;
        int aiLev = curSubtaskBean.enemyPlaneLev;
        for (int i = 0; i < npcNum; i++)
        {
            Dravinix.NavalBattleUnitCoord ubc = CfgDataCollection.GetNavalBattleUnitCoordCfgData().GetCoord(curSubtaskBean.enemyPlaneCoordList[0]);
            Vector3 npcPosition = ubc.position + Random.onUnitSphere * 150;
            Quaternion npcRotation = Quaternion.LookRotation(BattleContext.PlayerPosition - npcPosition);
            GameObjectCreator.CreateOfflineNpcUnit(new NpcUnitCreateInfo
            {
                hashCode = HashCodeMgr.GetHashCode(),
                unitType = Dravinix.UnitType.Plane,
                aiID = aiLev,
                unitId = curSubtaskBean.enemyPlaneModel,
                camp = Camp.Red,
                position = npcPosition,
                rotation = npcRotation,
            });
        }
        // Subtask 1's warships were already built in MissionStart.
        if (subtaskIdx != 1)
        {
            CreateTaskWarship(curSubtaskBean);
        }

        // Checked at once, so a subtask with none of its required enemy kind clears immediately.
        CheckEnemyInBattlefield();
        isCreatedEnemyNPC = true;
    }

    /// <summary>
    /// A null subtask creates nothing. The warship list and its coordinate list are read by the
    /// same index, so the coordinate list must be at least as long.
    /// </summary>
    private void CreateTaskWarship(NavalBattleSubtaskBean taskBean)
    {
        if (taskBean != null)
        {
            int cnt = taskBean.enemyWarshipList.Count;
            for (int i = 0; i < cnt; i++)
            {
                string prefabName = CfgDataCollection.GetNavalBattleCfgData().GetWarshipPrefabName(taskBean.enemyWarshipList[i]);
                Dravinix.NavalBattleUnitCoord ubc = CfgDataCollection.GetNavalBattleUnitCoordCfgData().GetCoord(taskBean.enemyWarshipCoordList[i]);

                GameObject warshipPrefab = Loader.GameEctPrefabLoader(prefabName);
                GameObject warshipGO = (GameObject)GameObject.Instantiate(warshipPrefab, ubc.position, ubc.rotation);
                Warship warship = warshipGO.GetComponent<Warship>();

                string warshipCode = CfgDataCollection.GetNavalBattleCfgData().GetWarshipCode(taskBean.enemyWarshipList[i]);
                warship.Init(warshipCode, taskBean.enemyCannonBatteryLev, taskBean.enemyMissileBatteryLev);
            }
        }
    }

    private void CreateFirstTaskWarship()
    {
        NavalBattleSubtaskBean firstSubtaskBean = nbLevBean.GetSubtaskBean(1);
        CreateTaskWarship(firstSubtaskBean);
    }

    protected override void AddListener()
    {
        // Every subscription here must have a matching removal in RemoveListener.
        base.AddListener();

        Messenger.AddListener("Surrender", OnSurrender);
        Messenger<Warship, UnitManager>.AddListener("WarshipDestroy", OnWarshipDestroy);

        Messenger<DramaAnimEvtType>.AddListener("DramaAnimEvt", OnDramaAnimEvt);
        Messenger.AddListener("MovieCameraAnimFinishClip", OnMovieCameraAnimFinishClip);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();

        Messenger.RemoveListener("Surrender", OnSurrender);
        Messenger<Warship, UnitManager>.RemoveListener("WarshipDestroy", OnWarshipDestroy);

        Messenger<DramaAnimEvtType>.RemoveListener("DramaAnimEvt", OnDramaAnimEvt);
        Messenger.RemoveListener("MovieCameraAnimFinishClip", OnMovieCameraAnimFinishClip);
    }

    private void OnWarshipDestroy(Warship warship, UnitManager unit)
    {
        // The kill feed credits whoever last attacked the destroyed warship's unit.
        int attackerHashCode = unit.Action.LastAttackHashCode;
        string attackerNickname = BattleContext.GetNickName(attackerHashCode);

        TextManager.Inst.ShowKillInfo(attackerNickname, warship.NickName, true, false, false);
    }

    protected override void OnUnitDestroy(UnitManager unitManager)
    {
        // Handles three cases: the player dying, an enemy killed by the current player, or the
        // tracked wingman being lost. The enemy check then runs for every case.
        base.OnUnitDestroy(unitManager);

        if (unitManager.IsCurrentPlayer)
        {
            // pkc counts player plane losses.
            canUsePlaneCount--;
            battleStatus.pkc++;

            // For example, with three chosen planes the third loss leaves 0 lives and fails the
            // mission. Otherwise a new plane spawns after 3 seconds behind a 2.5 second fade.
            if (canUsePlaneCount <= 0)
            {
                // 所有飞机被摧毁时，任务失败
                GameFailed();
            }
            else
            {
                Invoke("CreatePlayerPlane", 3);
                FadeControl.Inst.FadeoutThenFadein(2.5f);
            }
        }
        else if (unitManager.Camp != BattleContext.PlayerCamp)
        {
            // Only kills whose last attacker is the current player plane earn XP and are recorded.
            if (unitManager.Action.LastAttackHashCode == playerHashCode)
            {
                UnitActionBase killOwnerActionBase = unitManager.Action;
                if (killOwnerActionBase != null)
                {
                    int expNum = 0;
                    switch (unitManager.UnitType)
                    {
                        case Dravinix.UnitType.Plane:
                            AIPlaneAction aiPlaneAction = unitManager.Action as AIPlaneAction;
                            if (aiPlaneAction != null)
                            {
                                // Plane XP comes from the AI bonus table. Battery XP comes from
                                // the current subtask's reward data, and the subtask index of each
                                // battery kill is recorded.
                                expNum = CfgDataCollection.GetAIPlaneBonusCfgData().GetBonusExp(aiPlaneAction.AiID);

                                battleStatus.npcPlaneList.Add(aiPlaneAction.AiID);
                            }
                            break;
                        case Dravinix.UnitType.CannonBattery:
                            if (curRewardBean != null)
                            {
                                expNum = curRewardBean.cannonBatteryExp;

                                battleStatus.cbAtTask.Add(subtaskIdx);
                            }
                            break;
                        case Dravinix.UnitType.MissileBattery:
                            if (curRewardBean != null)
                            {
                                expNum = curRewardBean.missileBatteryExp;

                                battleStatus.mbAtTask.Add(subtaskIdx);
                            }
                            break;
                        default:
                            break;
                    }

                    if (expNum > 0)
                    {
                        TextManager.Inst.ShowRewardInfo("xp", expNum);
                    }
                }
            }
        }
        else if (wingmanObjId == unitManager.gameObject.GetInstanceID())
        {
            // A replacement is scheduled after 3 seconds only while slots remain below
            // WingmanPlaneCnt.
            if (wingmanSlot < ProfileMgr.NavalBattlePlaneProfile.WingmanPlaneCnt)
            {
                Invoke("CreateWingman", 3);
            }
        }

        // The check is skipped while a transition is scheduled or a drama message is on screen.
        bool isSwitching = IsSwitching();
        if (!isSwitching && !DramaPage.Inst.IsPlaying)
            CheckEnemyInBattlefield();
    }

    private void OnSurrender()
    {
        GameFailed();
    }

    /// <summary>
    /// Guarded by isFighting, so repeated failures finish the battle once. CancelInvoke drops every
    /// scheduled drama, spawn, respawn and subtask switch.
    /// </summary>
    private void GameFailed()
    {
        HideWaringTime();
        if (!isFighting)
            return;

        isFighting = false;

        CancelInvoke();
        StopAllCoroutines();

        battleStatus.gameResult = Dravinix.GameResult.Lose;
        battleMgr.FinishBattle_Offline();
        isCreatedEnemyNPC = true;
    }

    #region Hotfix
    /// <summary>
    /// Calls the base implementation directly, bypassing this class's override.
    /// </summary>
    void BaseAddListener()
    {
        base.AddListener();
    }

    void BaseRemoveListener()
    {
        base.RemoveListener();
    }

    void BaseMissionStart()
    {
        base.MissionStart();
    }

    void BaseOnUnitDestroy(UnitManager unitManager)
    {
        base.OnUnitDestroy(unitManager);
    }
    #endregion Hotfix
}
