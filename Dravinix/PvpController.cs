/*
 * Runs one networked 1v1 or 2v2 PVP match over Photon: it caches the players, hands each to a
 * PVPPlayerController, waits for both sides to load and shares a common start time. During play it
 * listens for hit results, rewards kills, tracks each side's score and ends the match when a side
 * is wiped out, time runs out, someone surrenders, disconnects or pauses too long. Every ending
 * funnels into FinishPvp, which runs once per match because it clears isFighting, turns the score
 * into a result, and awards rank points, gold and experience. It also estimates lag from dropped
 * position packets and extrapolates the plane's position while that lag lasts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyDebug;
using Debug = MyDebug.Debug;
using Hashtable = ExitGames.Client.Photon.Hashtable;

//PVP控制系统
[RequireComponent(typeof(PhotonView))]
[RequireComponent(typeof(EscapeMonitor))]
public class PvpController : BaseMissionController
{
    /// <summary>
    /// Per-kill base reward: each hit on an enemy that OnApplyResultFinished counts pays this times
    /// the enemy's level band from CalcLevArea.
    /// </summary>
    const int BASIC_GOLD = 10;
    const int BASIC_XP = 10;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Exist is true only while a controller is alive in
    /// the scene.
    /// </summary>
    private static PvpController _inst;

    /// <summary>
    /// Set by Update or ProcessDropPosPack once the estimated lag reaches
    /// planePosDelayAffectMisEdge; read through DelayAffectMissile.
    /// </summary>
    [SerializeField]
    private bool needAffectMissile;
    /// <summary>
    /// True from the first drop that pushes the lag past planePosDelayEdge until Update has decayed
    /// it back below that edge.
    /// </summary>
    [SerializeField]
    private bool needDelay;
    /// <summary>
    /// Estimated local lag in seconds: ProcessDropPosPack adds one send gap per dropped packet, and
    /// Update takes off the frame time, never going below zero.
    /// </summary>
    [SerializeField]
    private float totalDelay;
    /// <summary>
    /// totalDelay as it stood right after the latest dropped packet.
    /// </summary>
    [SerializeField]
    private float initTotalDelay;
    /// <summary>
    /// Seconds added to totalDelay per dropped packet; the constructor's value is replaced in Awake
    /// from the current server ping.
    /// </summary>
    private float photonSendPosGap;
    /// <summary>
    /// Lag above which the plane's position is extrapolated and a warning is raised.
    /// </summary>
    private float planePosDelayEdge;
    /// <summary>
    /// Lag at or above which the missile flag is set; like the edge above, it is scaled from the
    /// send gap in Awake.
    /// </summary>
    private float planePosDelayAffectMisEdge;
    /// <summary>
    /// Number of samples since the last reset; extrapolation needs at least two, so the older
    /// sample is real.
    /// </summary>
    private int planePosCount;
    private Vector3 lastPlanePos;
    private Quaternion lastPlaneQuaternaion;
    private double lastPhotonTime;
    private Vector3 nowPlanePos;
    private Quaternion nowPlaneQuaternaion;
    private double nowPhotonTime;
    /// <summary>
    /// Set by FinishPvp once the match ends, so the score no longer counts once a result exists.
    /// </summary>
    private bool isScoreFreeze;
    /// <summary>
    /// Set by the disconnect and wait endings just before FinishPvp.
    /// </summary>
    private bool isDisconnect;
    /// <summary>
    /// Photon time at the latest pause, used on resume to measure how long the app was away.
    /// </summary>
    private double pauseTime;
    /// <summary>
    /// Only fallback values; Awake replaces the gap and both lag edges before play starts.
    /// </summary>
    public PvpController()
    {
        photonSendPosGap = 0.1f;
        planePosDelayEdge = 0.1f;
        planePosDelayAffectMisEdge = 0.4f;
        allBattlePlayer = new List<PlayerInfo>();
        lastPlanePos = Vector3.zero;
        lastPlaneQuaternaion = Quaternion.identity;
        nowPlanePos = Vector3.zero;
        nowPlaneQuaternaion = Quaternion.identity;
    }


    public static PvpController Inst
    {
        get
        {
            return _inst;
        }
    }
    public static bool Exist
    {
        get
        {
            return _inst != null;
        }
    }

    public bool IsScoreFreeze
    {
        get { return isScoreFreeze; }
    }

    /// <summary>
    /// Uses the season rank points when they are zero or more, else the overall points; below 1000
    /// it allows larger gains on short wins and caps losses at 3.
    /// </summary>
    int PlayerVsPoint
    {
        get
        {
            return UserProfile.inst.SeasonVSPoint < 0 ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint;
        }
    }

    public bool IsFighting
    {
        get { return isFighting; }
    }

    /// <summary>
    /// Records why the match ended early; FinishPvp reads it to pick the short-game rank bonus.
    /// </summary>
    PvpEtcResultStatus pvpEtcResultStatus = PvpEtcResultStatus.Other;
    bool isSurrend = false;
    bool isRemoteSurrend = false;
    /// <summary>
    /// Counts app pauses during the fight; in 1v1 going past PauseLimits forces a disconnect.
    /// </summary>
    int pauseTimes = 0;
    PhotonView view;
    /// <summary>
    /// Fetches and caches the PhotonView once; the RequireComponent attribute ensures one is
    /// present.
    /// </summary>
    PhotonView View
    {
        get
        {
            if (view == null)
            {
                view = gameObject.GetComponent<PhotonView>();
            }
            return view;
        }
    }
    /// <summary>
    /// Holds every player in the match, with the local player moved to the front by
    /// CacheBattlePlayer; all score, reward and wipe-out checks read this list.
    /// </summary>
    List<PlayerInfo> allBattlePlayer = new List<PlayerInfo>();

    /// <summary>
    /// The real-time and Photon-time start marks that TimeSyn compares to spot a clock that runs at
    /// the wrong speed.
    /// </summary>
    float pvpStartRealTime;
    double pvpStartPhotonTime;
    /// <summary>
    /// The order matters: listeners and the mission start first, then the player list is cached
    /// before controllers are built from it, and the lag edges are computed before the send gap is
    /// scaled.
    /// </summary>
    void Awake()
    {
        // A fixed view ID, the same on every client, so an RPC sent by one client's controller
        // reaches the other client's controller.
        View.viewID = PhotonNetwork.MAX_VIEW_IDS - 1;
        _inst = this;
        AddListener();

        MissionStart();

        CacheBattlePlayer();
        CreatePvpPlayerController();

        pauseTimes = 0;
        totalDelay = 0.0f;
        needDelay = false;
        needAffectMissile = false;
        // Picks the send gap from the ping to the current server region, then derives both lag
        // edges from that gap.
        var currServerRegion = ServerSettings.FindRegionOfServerAddress(PhotonMatchingManager.inst.ServerAddress);
        int currServerPing = MyPingManager.getPing(currServerRegion);
        photonSendPosGap = MiscExtensions.getSerializeviewGapByPing(DataMgrSingleton<PhotonParamMgr>.Inst, currServerPing);
        // The edges use the gap before PlanePosDelayMul is applied. For example, gap 0.1 with edge
        // factor 2 and multiplier 1.5 gives an edge of 0.2 while each dropped packet adds 0.15.
        planePosDelayEdge = DataMgrSingleton<PhotonParamMgr>.Inst.PlanePosDelayEdge * photonSendPosGap;
        planePosDelayAffectMisEdge = DataMgrSingleton<PhotonParamMgr>.Inst.PlanePosDelayAffectMissile * photonSendPosGap;
        photonSendPosGap = photonSendPosGap * DataMgrSingleton<PhotonParamMgr>.Inst.PlanePosDelayMul;

        // Both clocks are sampled in the same frame, so their later differences can be compared
        // directly.
        pvpStartRealTime = Time.realtimeSinceStartup;
        pvpStartPhotonTime = PhotonNetwork.time;
    }

    /// <summary>
    /// Runs as a coroutine: it ends the match at once with a draw if one camp is empty, then waits
    /// for the message queue and the load handshake before starting the clock and the fight record.
    /// </summary>
    IEnumerator Start()
    {
        if (!HasOpponent())
        {
            FinishPvpWithRemoteDisconnect(PvpResult.Planish);
            yield break;
        }
        // A lost connection here starts the local-disconnect ending, but the coroutine still goes
        // on to wait for loading.
        if (!PhotonMatchingManager.inst.isOfflineMode)
        {
            if (!PhotonNetwork.connected)
            {
                StartCoroutine(FinishPvpWithLocalDisconnect());
            }
        }
        // RPCs from the opponent cannot arrive until the message queue runs, so the load handshake
        // waits for it.
        while (PhotonNetwork.isMessageQueueRunning == false)
        {
            yield return null;
        }
        // The handshake is used only for a 1v1 match with two real players; all other cases mark
        // both sides as loaded at once.
        if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_1V1)
        {
            if (PhotonDataMgr.inst.GetRealyPlayerCount() == 2)
            {
                LoadFinish();
            }
            else
            {
                isOpponentLoad = isLoaded = true;
            }
        }
        else
        {
            isOpponentLoad = isLoaded = true;
        }
        // LoadFinish and the opponent's ReceiveOpponentLoadFinish RPC set these two flags; the
        // clock does not start until both are true.
        while (!(isOpponentLoad && isLoaded))
        {
            yield return null;
        }

        StartCountingTime();
        PVPFightRecordMgr.Inst.StartPvpRecord();
        // Starts the clock check after 8 seconds and repeats it every 3 seconds.
        InvokeRepeating("TimeSyn", 8f, 3f);
    }

    /// <summary>
    /// Lowers the lag estimate with frame time; for example, a lag of 0.3 falls to 0.2 within a
    /// tenth of a second and clears needDelay once it reaches the edge.
    /// </summary>
    void Update()
    {
        totalDelay -= Time.deltaTime;
        totalDelay = totalDelay <= 0.0f ? 0.0f : totalDelay;
        // needDelay only turns off here; it is turned on only in ProcessDropPosPack.
        if (totalDelay <= planePosDelayEdge)
        {
            needDelay = false;
        }
        needAffectMissile = totalDelay >= planePosDelayAffectMisEdge;//本地飞机延迟过大，影响自己打导弹，减小导弹命中机率;
    }

    /// <summary>
    /// False when either camp has no players, which Start treats as a match with no opponent.
    /// </summary>
    bool HasOpponent()
    {
        int redCampsCount = PhotonDataMgr.inst.GetRedCampsCount();
        int blueCampsCount = PhotonDataMgr.inst.GetBlueCampsCount();
        if (redCampsCount == 0 || blueCampsCount == 0)
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Unhooks the Messenger listeners before the instance goes away, so broadcasts do not call
    /// into a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        RemoveListener();
        _inst = null;
        allBattlePlayer.Clear();
    }

    /// <summary>
    /// Called as the shown match time changes; zero or less ends the match by time-up, which is
    /// then ignored by FinishPvp on later calls.
    /// </summary>
    public void OnUpdateShowTime(float time)
    {
        if (time <= 0)
        {
            FinishPvpWithTimeUp();
        }

        // While fighting, a reputation entry is recorded on each call, in a band picked by elapsed
        // game time: up to 20 s, up to 60 s, or longer.
        if (isFighting)
        {
            UpdateShowTime();
            if (FightTimeMgr.Inst.GameTime <= 20f)
            {
                PVPReputationRecordManager.inst.Record((int)EReputationType.DICONNECTTIME___LESS_THAN_20S);
            }
            else if (FightTimeMgr.Inst.GameTime <= 60f)
            {
                PVPReputationRecordManager.inst.Record((int)EReputationType.DICONNECTTIME___LESS_THAN_60S);
            }
            else
            {
                PVPReputationRecordManager.inst.Record((int)EReputationType.DICONNECTTIME___MORE_THAN_60S);
            }
        }
    }

    /// <summary>
    /// Exposed as an RPC as well. It is ignored when the game is exiting, when a 2v2 client is
    /// paused, when a 1v1 client is past the pause limit (unless param is "escape"), or once the
    /// fight is over.
    /// </summary>
    [RPC]
    public IEnumerator FinishPvpWithLocalDisconnect(string param = "")
    {
        if (PVPFightRecordMgr.Inst.IsExitGame || PhotonHandler.AppQuits)
        {
            yield break;
        }
        if (PVPFightRecordMgr.Inst.IsPause && (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_2V2))
        {
            yield break;//ios切后台之后在收不到photon数据的情况下利令其强制断开连接
        }
        Debug.Log("FinishPvpWithLocalDisconnect");
        if (PvpController.Inst.pauseTimes > DataMgrSingleton<PhotonParamMgr>.Inst.PauseLimits && BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_1V1 && !param.Equals("escape"))
        {
            yield break;//ios切后台之后在收不到photon数据的情况下利令其强制断开连接
        }

        // Gives this ending only one go, because FinishPvp clears isFighting.
        if (!isFighting)
        {
            yield break;
        }
        isFighting = true;
        isDisconnect = true;
        // An "escape" with PvpEscapeSwitch on is a loss that is also written to the fight record;
        // any other local disconnect passes None so FinishPvp settles the result by score.
        bool isescape = false || param.Equals("escape");
        pvpEtcResultStatus = PvpEtcResultStatus.LocalDisconnected;

        TextManager.inst.ShowGameInfo(LanguageManager.inst.GetValue("YouDisconnected"));

        Debug.Log("isescape:" + isescape + "  PvpEscapeSwitchf:" + DataMgrSingleton<PhotonParamMgr>.Inst.PvpEscapeSwitch);
        if (isescape && DataMgrSingleton<PhotonParamMgr>.Inst.PvpEscapeSwitch)
        {
            FinishPvp(PvpResult.Lose, true);
        }
        else
        {
            PVPReputationRecordManager.inst.Record((int)EReputationType.DICONNECTTIME___MORE_THAN_60S);
            FinishPvp(PvpResult.None);
        }

        // The disconnect comes after FinishPvp, so the result is settled before the connection
        // drops.
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Ends the match while waiting for a paused opponent. clickCancel means the local player gave
    /// up waiting, which moves each result one step down and sends OpponentClickCancel to the
    /// opponent.
    /// </summary>
    public void FinishPvpWithWait(bool clickCancel)
    {
        if (!isFighting)
        {
            return;
        }

        if (clickCancel)
        {
            pvpEtcResultStatus = PvpEtcResultStatus.CancelWaitRemote;

            View.RPC("OpponentClickCancel", PhotonTargets.Others, string.Empty);
            PhotonNetwork.SendOutgoingCommands();
        }

        // Result table: under 20 s a lead wins and a tie or deficit is a draw; from 20 s a lead or
        // tie wins and a deficit is a draw. With clickCancel, a Win becomes Planish and a Planish
        // becomes Lose.
        PvpResult pvpResult = PvpResult.None;

        if (FightTimeMgr.Inst.GameTime < 20)
        {
            int teammateScore = 0, opponentScore = 0;
            CalcScore(ref teammateScore, ref opponentScore);
            if (pvpResult == PvpResult.None)//无需考虑平局的情况
            {
                if (teammateScore > opponentScore)
                {
                    pvpResult = PvpResult.Win;
                    if (clickCancel)
                    {
                        pvpResult = PvpResult.Planish;
                    }
                }
                else if (teammateScore == opponentScore)
                {//无论是否主动取消等待比赛都不减积分和军衔
                    pvpResult = PvpResult.Planish;
                    if (clickCancel)
                    {
                        pvpResult = PvpResult.Lose;
                    }
                }
                else
                {
                    pvpResult = PvpResult.Planish;
                    if (clickCancel)
                    {
                        pvpResult = PvpResult.Lose;
                    }
                }
            }
        }
        else if (FightTimeMgr.Inst.GameTime >= 20)
        {
            // The same table as the branch above, except that a tie now counts as a win.
            int teammateScore = 0, opponentScore = 0;
            CalcScore(ref teammateScore, ref opponentScore);
            if (pvpResult == PvpResult.None)//无需考虑平局的情况
            {
                if (teammateScore > opponentScore)
                {
                    pvpResult = PvpResult.Win;
                    if (clickCancel)
                    {
                        pvpResult = PvpResult.Planish;
                    }
                }
                else if (teammateScore == opponentScore)
                {//无论是否主动取消等待比赛都不减积分和军衔
                    pvpResult = PvpResult.Win;
                    if (clickCancel)
                    {
                        pvpResult = PvpResult.Planish;
                    }
                }
                else
                {
                    pvpResult = PvpResult.Planish;
                    if (clickCancel)
                    {
                        pvpResult = PvpResult.Lose;
                    }
                }
            }
        }

        isDisconnect = true;
        TextManager.inst.ShowGameInfo(LanguageManager.inst.GetValue("OpponentDisconnected"));
        PVPReputationRecordManager.inst.Record((int)EReputationType.DICONNECTTIME___MORE_THAN_60S);
        FinishPvp(pvpResult);

        PhotonNetwork.Disconnect();

    }
    /// <summary>
    /// The opponent gave up waiting for this client, so this side ends through the local-disconnect
    /// path.
    /// </summary>
    [RPC]
    public void OpponentClickCancel(string param = "")
    {
        Debug.Log("OpponentClickCancel");
        StartCoroutine(FinishPvpWithLocalDisconnect());
    }

    /// <summary>
    /// Default None lets the score decide. After 20 s a lead or a tie wins and a deficit is a draw;
    /// earlier, FinishPvp maps the score to win, draw or loss.
    /// </summary>
    public void FinishPvpWithRemoteDisconnect(PvpResult result = PvpResult.None)
    {
        if (!isFighting)
        {
            return;
        }
        isFighting = true;
        isDisconnect = true;

        pvpEtcResultStatus = PvpEtcResultStatus.RemoteDisconnected;
        // A client that was paused and whose device address changed is given the loss even though
        // the opponent is the one reported gone, when PvpEscapeSwitch is on.
        if (DataMgrSingleton<PhotonParamMgr>.Inst.PvpEscapeSwitch && PVPFightRecordMgr.Inst.IsPaused && PVPFightRecordMgr.Inst.MyDeviceIpChanged)
        {
            result = PvpResult.Lose;
        }
        TextManager.inst.ShowGameInfo(LanguageManager.inst.GetValue("OpponentDisconnected"));
        if (FightTimeMgr.Inst.GameTime > 20 && result == PvpResult.None)
        {
            int teammateScore = 0, opponentScore = 0;
            CalcScore(ref teammateScore, ref opponentScore);

            if (teammateScore > opponentScore)
            {
                result = PvpResult.Win;
            }
            else if (teammateScore == opponentScore)
            {
                result = PvpResult.Win;
            }
            else
            {
                result = PvpResult.Planish;
            }
        }
        PVPReputationRecordManager.inst.Record((int)EReputationType.DICONNECTTIME___MORE_THAN_60S);
        FinishPvp(result);

        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Waits in unscaled real time, so changes to Time.timeScale do not stretch the wait.
    /// </summary>
    IEnumerator YieldTime(float needTime)
    {
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startTime < needTime)
        {
            yield return null;
        }
    }

    public void FinishPvpWithTimeUp()
    {
        PVPReputationRecordManager.inst.Record((int)EReputationType.TIMEOUT);
        FinishPvp(PvpResult.None);
    }

    /// <summary>
    /// Called when a side is wiped out; the result then comes from the score. In 2v2 the master
    /// flushes its queued messages and disconnects the room one second later.
    /// </summary>
    public void FinishPvpWithNoLife()
    {
        PVPReputationRecordManager.inst.Record((int)EReputationType.TIMEOUT);
        FinishPvp(PvpResult.None);

        if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_2V2)
        {
            if (PhotonNetwork.isMasterClient)
            {
                PhotonNetwork.SendOutgoingCommands();
                RealTimeInvoker.InvokeDelay(() =>
                {
                    PhotonMatchingManager.inst.Disconnect();
                }, 1.0f);
            }
        }
    }

    /// <summary>
    /// Always a loss, and the surrender flag makes CalcRewardFactor return 0. In 1v1 the opponent
    /// is told through an RPC and the message is flushed before the connection drops.
    /// </summary>
    public void FinishPvpWithLocalSurrender()
    {
        Debug.Log("FinishPvpWithLocalSurrender");
        isSurrend = true;
        FinishPvp(PvpResult.Lose);

        if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_1V1)
        {
            View.RPC("FinishPvpWithRemoteSurrender", PhotonTargets.Others, string.Empty);
            PhotonNetwork.SendOutgoingCommands();
        }

        PhotonNetwork.Disconnect();
    }
    /// <summary>
    /// Sets isRemoteSurrend, which FinishPvp uses to withhold the short-game bonus when no one has
    /// died.
    /// </summary>
    [RPC]
    public void FinishPvpWithRemoteSurrender(string param = "")
    {
        Debug.Log("FinishPvpWithRemoteSurrender");
        PVPReputationRecordManager.inst.Record((int)EReputationType.TIMEOUT);
        isRemoteSurrend = true;
        FinishPvp(PvpResult.Win);
    }
    public List<PlayerInfo> GetAllBattlePlayer()
    {
        return allBattlePlayer;
    }

    /// <summary>
    /// Linear search by id; returns null when there is no match, which callers that read camp or
    /// level assume will not happen.
    /// </summary>
    public PlayerInfo GetPlayerInfo(string id)
    {
        foreach (PlayerInfo info in allBattlePlayer)
        {
            if (info.id == id)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Each side's score is the other side's deaths. For example, if the local side died once and
    /// the enemy twice, teammateScore is 2 and opponentScore is 1.
    /// </summary>
    public void CalcScore(ref int teammateScore, ref int opponentScore)
    {
        teammateScore = 0;
        opponentScore = 0;
        foreach (PlayerInfo info in allBattlePlayer)
        {
            if (info.camp == GameInfo.inst.camp)
            {
                opponentScore += info.deadNum;
            }
            else
            {
                teammateScore += info.deadNum;
            }
        }
    }

    /// <summary>
    /// Builds one PVPPlayerController object per cached player and initialises it from that
    /// player's info.
    /// </summary>
    void CreatePvpPlayerController()
    {
        foreach (PlayerInfo info in allBattlePlayer)
        {
            Debug.Log("CreatePvpPlayerController : " + info.id);
            GameObject child = new GameObject("PVPPlayerController_" + info.id);
            PVPPlayerController ctrl = child.AddComponent<PVPPlayerController>();
            ctrl.init(info);
        }
    }
    /// <summary>
    /// The single end point of the match. The isFighting check makes later calls return after
    /// hiding the warning time, so only the first ending counts.
    /// </summary>
    void FinishPvp(PvpResult result, bool isescape = false)
    {
        HUDPageLogic.inst.HideWaringTime();
        if (!isFighting)
        {
            return;
        }
        isFighting = false;

        int teammateScore = 0;
        int opponentScore = 0;
        CalcScore(ref teammateScore, ref opponentScore);
        isScoreFreeze = true;//胜利，失败，逃跑之后分数就被冻结

        // None means the ending did not fix a result, so the score decides: more wins, equal
        // draws, fewer loses.
        if (result == PvpResult.None)				//非主动结束比赛,如：中途掉线
        {
            CalcScore(ref teammateScore, ref opponentScore);
            if (teammateScore > opponentScore)
            {
                result = PvpResult.Win;
            }
            else if (teammateScore == opponentScore)
            {
                result = PvpResult.Planish;
            }
            else
            {
                result = PvpResult.Lose;
            }
        }

        fightStatus.TeammateScore = teammateScore;
        fightStatus.OpponentScore = opponentScore;
        fightStatus.PvpResult = result;

        // The argument order matches CalcRewardFactor's parameters because teammateScore counts
        // enemy deaths and opponentScore counts own deaths.
        int rewardFactor = CalcRewardFactor(result, teammateScore, opponentScore, isSurrend);//判断获得结果计算获取
        int totalLevArea = 0;     //对方战斗力

        int teammateTotalMedalFactor = 0;
        int enemyTotalMedalFactor = 0;
        int totalTeammateNum = 0;
        int totalOpponentNum = 0;
        // Sums the enemy level bands, which set the base gold and experience, and each side's
        // medal factors, which set the rank-point change.
        foreach (var item in allBattlePlayer)			//统计双方总等级和
        {
            if (item.camp != GameInfo.inst.camp)	    //敌方
            {
                totalOpponentNum++;
                totalLevArea += CalcLevArea(item.level);
                enemyTotalMedalFactor += DataMgrSingleton<OnlineRobotParaMgr>.Inst.GetMedalFactor(item.area);
            }
            else
            {
                totalTeammateNum++;
                teammateTotalMedalFactor += DataMgrSingleton<OnlineRobotParaMgr>.Inst.GetMedalFactor(item.area);
            }
        }
        // Sides are counted as at least one player, so the averages below never divide by zero.
        totalTeammateNum = totalTeammateNum < 1 ? 1 : totalTeammateNum;
        totalOpponentNum = totalOpponentNum < 1 ? 1 : totalOpponentNum;

        bool isShortGame = FightTimeMgr.Inst.GameTime < 20;
        bool noBodyDead = (teammateScore + opponentScore) <= 0;

        // Matchmade games use medal-weighted rank points and level-scaled rewards; other rooms use
        // flat amounts in the else branch.
        if (PhotonMatchingManager.inst.autoJoinRoom)//军衔
        {
            int teamateAverageMedalFactor = (int)((float)teammateTotalMedalFactor / (float)totalTeammateNum);
            int enemyAverageMedalFactor = (int)((float)enemyTotalMedalFactor / (float)totalOpponentNum);
            Debug.Log(string.Format("teamateAverageMedalFactor = {0}, enemyAverageMedalFactor = {1} , pvpEtcResultStatus = {2}, isRemoteSurrend = {3}, isShortGame = {4}, noBodyDead = {5}, fightStatus.VsPoint = {6}, result = {7}, PlayerVsPoint = {8}", teamateAverageMedalFactor, enemyAverageMedalFactor, pvpEtcResultStatus, isRemoteSurrend, isShortGame, noBodyDead, fightStatus.VsPoint, result, PlayerVsPoint));
            // A win by disconnect, cancel or surrender inside the first 20 s gives a flat bonus: 3
            // below 1000 points, else 1. A remote surrender with no deaths gives nothing.
            if (result == PvpResult.Win)
            {
                if (pvpEtcResultStatus == PvpEtcResultStatus.LocalDisconnected && isShortGame)
                {
                    fightStatus.VsPoint += (PlayerVsPoint < 1000) ? (3) : (1);
                }
                else if (pvpEtcResultStatus == PvpEtcResultStatus.RemoteDisconnected && isShortGame)
                {
                    fightStatus.VsPoint += (PlayerVsPoint < 1000) ? (3) : (1);
                }
                else if (pvpEtcResultStatus == PvpEtcResultStatus.CancelWaitRemote && isShortGame)
                {
                    fightStatus.VsPoint += (PlayerVsPoint < 1000) ? (3) : (1);
                }
                else if (isRemoteSurrend && isShortGame)
                {
                    if (!noBodyDead)
                    {
                        fightStatus.VsPoint += (PlayerVsPoint < 1000) ? (3) : (1);
                    }
                    //否则都空血了，不加分
                }
                else//正常赢得比赛
                {
                    // For example, a team average of 6 and an enemy average of 4 gives (int)(6 −
                    // 2) + 2 = 6; a team average of 2 against 10 gives −1, which is raised to 2.
                    int addVsPoint = (int)(teamateAverageMedalFactor - enemyAverageMedalFactor * 0.5f) + 2;//基础积分为2
                    addVsPoint = addVsPoint < 2 ? 2 : addVsPoint;
                    fightStatus.VsPoint += addVsPoint;
                }
            }
            else if (result == PvpResult.Lose)
            {
                // For example, an enemy average of 10 and a team average of 4 gives (int)(10 − 2)
                // − 1 = 7, cut to 3 while the player has fewer than 1000 points.
                int minusVsPoint = (int)(enemyAverageMedalFactor - teamateAverageMedalFactor * 0.5f) - 1;//基础积分为1
                minusVsPoint = minusVsPoint < 1 ? 1 : minusVsPoint;
                if (minusVsPoint > 3 && PlayerVsPoint < 1000)
                {
                    minusVsPoint = 3;
                }
                fightStatus.VsPoint = fightStatus.VsPoint - minusVsPoint;//最多扣3分
            }
            // 2v2基础金币数目减半
            if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_2V2)
            {
                totalLevArea = (int)(totalLevArea * 0.5f);
            }
            // For example, a 1v1 win against a level 25 enemy (band 6) with a death lead of 2
            // (factor 24) gives 144 gold and 144 experience.
            int addGold = totalLevArea * rewardFactor;// 对方等级[50%]奖励系数[4-28]
            int addXP = totalLevArea * rewardFactor;

            fightStatus.AddRewardGold(addGold);
            fightStatus.AddRewardExp(addXP);
            Debug.LogWarning("rewardFactor:" + rewardFactor + " enemyTotalLvArea:" + totalLevArea + " addExp:" + addXP + " addGold:" + addGold);
        }
        else
        {
            Debug.Log("teammateScore:" + teammateScore + " opponentScore:" + opponentScore + " totalPlayer" + (totalTeammateNum + totalOpponentNum));
            //计算军衔
            if (isSurrend)
            {
                // Surrender takes one point whatever the result. A win or draw in under 20 s with
                // no deaths changes nothing; any other win gives +1 with 40 gold and 40
                // experience, and any other loss gives −1.
                fightStatus.VsPoint -= 1;
            }
            else if (result == PvpResult.Win)
            {
                if (isShortGame && noBodyDead)
                {
                }
                else
                {
                    ++fightStatus.VsPoint;
                    fightStatus.AddRewardGold(40);
                    fightStatus.AddRewardExp(40);
                }
            }
            else if (result == PvpResult.Lose)
            {
                fightStatus.VsPoint -= 1;
            }
            else if (result == PvpResult.Planish)
            {
                if (isShortGame && noBodyDead) { }/*速败不加减分*/
                else
                {
                    fightStatus.AddRewardGold(20);
                    fightStatus.AddRewardExp(20);
                }
            }
        }

        // Only an escape stores a fight record with the scores and the new rank points; every
        // other ending clears it.
        if (isescape)
        {
            int teammateScore2 = 0;
            int opponentScore2 = 0;
            CalcScore(ref teammateScore2, ref opponentScore2);
            PVPFightRecord record = new PVPFightRecord(teammateScore2, opponentScore2, false, true, false, fightStatus.VsPoint);
            PVPFightRecordMgr.Inst.Record(record);
        }
        else
        {
            PVPFightRecordMgr.Inst.ClearRecord();
        }

        // Reputation, the game result and the end of the battle are posted last, after all rewards
        // are in fightStatus.
        PVPReputationRecordManager.inst.PostRecord();

        battleMgr.PostGameResult();
        battleMgr.PvpOver(result);
    }

    /// <summary>
    /// The battle's record of kills and rewards.
    /// </summary>
    FightStatusDataMgr fightStatus
    {
        get { return MonoSingleton<FightStatusDataMgr>.inst; }
    }

    /// <summary>
    /// Keeps the chance of reward tier index within 0 to 1.
    /// </summary>
    float AdjustCrystalProb(float prob, int index)
    {
        return Mathf.Clamp01(prob);
    }

    /// <summary>
    /// The three tiers are power fragments, shards and crystals.
    /// </summary>
    void AddKillEnemyCraystalReward(int[] rewardAmount)
    {
        fightStatus.AddRewardPowerFragment(rewardAmount[0]);
        fightStatus.AddRewardPowerShard(rewardAmount[1]);
        fightStatus.AddRewardPowerCrystal(rewardAmount[2]);
    }

    /// <summary>
    /// Rolls each reward tier on its own: the chance is that tier's table value times the enemy
    /// level plus a fixed floor, clamped to 0–1. Only 1v1 and 2v2 give rewards.
    /// </summary>
    void RewardCraystal(int otherLev)
    {
        CrystalRewardParam param = null;
        float[] extraFactor = null;

        if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_1V1)
        {
            extraFactor = new float[] { 0.1f, 0.01f, 0.002f };
            param = DataMgrSingleton<CrystalRewardMgr>.Inst.Pvp1Param;
        }
        else if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_2V2)
        {
            extraFactor = new float[] { 0.1f, 0.01f, 0.002f };
            param = DataMgrSingleton<CrystalRewardMgr>.Inst.Pvp2Param;
        }
        else
        {
            return;
        }

        // Both extraFactor and AddKillEnemyCraystalReward assume exactly three tiers, so
        // param.Prob must have three entries.
        int[] rewardAmount = new int[param.Prob.Length];
        for (int i = 0; i < param.Prob.Length; ++i)
        {
            // Even with a table value of zero, the floor alone wins tier 0 one roll in ten and
            // tier 1 one in a hundred.
            float prob = param.Prob[i] * otherLev + extraFactor[i];
            prob = AdjustCrystalProb(prob, i);
            if (Random.Range(0f, 1f) < prob)
            {
                rewardAmount[i] = param.Amount[i];
            }
            else
            {
                rewardAmount[i] = 0;
            }
        }

        AddKillEnemyCraystalReward(rewardAmount);
    }
    /// <summary>
    /// Ends the match when every counted teammate, every counted enemy, or the local player has
    /// died three times.
    /// </summary>
    void FinishGameAfterCompletelyAnnihilated()//我方全灭或者敌方全灭
    {
        bool allTeammateKilled = true;
        bool allOpponentKilled = true;
        bool allPlayerKilled = true;

        foreach (var item in allBattlePlayer)	//统计双方死亡数
        {
            // Disconnected players are skipped, so a camp made up only of disconnected players
            // counts as wiped out because the flags start true.
            if (PhotonDataMgr.inst.IsDisconnectedPlayer(item.id))//不计算掉线玩家死亡数
            {
                continue;
            }

            // Three deaths put a player out. A teammate with three deaths also fails the enemy
            // check below, so only living enemies clear allOpponentKilled.
            if (item.camp == GameInfo.inst.camp && item.deadNum < 3)
            {
                allTeammateKilled = false;
            }
            else if (item.deadNum < 3)
            {
                allOpponentKilled = false;
            }
            if (IsPlayer(item.id) && item.deadNum < 3)
            {
                allPlayerKilled = false;
            }
        }

        // allPlayerKilled lets a 2v2 match end when the local player is out even though a teammate
        // is still alive.
        if (allTeammateKilled || allOpponentKilled || allPlayerKilled)
        {
            Debug.LogWarning("allTeammateKilled >>> " + allTeammateKilled + "  allOpponentKilled >>> " + allOpponentKilled);
            FinishPvpWithNoLife();
        }
    }

    /// <summary>
    /// Player ids take the form "user" followed by the profile id; the local player is the one
    /// whose id matches.
    /// </summary>
    bool IsPlayer(string playInfoId)
    {
        return playInfoId == ("user" + UserProfile.inst.id); ;
    }

    /// <summary>
    /// Copies the players from PhotonDataMgr into the local list, so clearing it in OnDestroy
    /// leaves the source list untouched.
    /// </summary>
    void CacheBattlePlayer()
    {
        allBattlePlayer.Clear();
        List<PlayerInfo> list = PhotonDataMgr.inst.GetAllPlayer();
        foreach (PlayerInfo info in list)
        {
            allBattlePlayer.Add(info);
        }

        // Moves the local player to the front; the comparer ranks all other players as equal, so
        // their order is not fixed.
        allBattlePlayer.Sort(delegate (PlayerInfo x, PlayerInfo y)
        {
            if (IsPlayer(x.id))
            {
                return -1;
            }
            if (IsPlayer(y.id))
            {
                return 1;
            }
            return 0;
        });
    }


    /// <summary>
    /// Maps a level to a band by finding the highest threshold it is strictly above. For example,
    /// 25 gives 6, 50 gives 8, and 10 or less falls to index 0 and gives 4.
    /// </summary>
    int CalcLevArea(int lev)
    {
        int[] basicLev = { 0, 10, 20, 30, 40, 50 };
        int[] basicArea = { 4, 5, 6, 7, 8, 10 };
        int result = 0;
        for (int i = basicLev.Length - 1; i >= 0; --i)
        {
            if (lev > basicLev[i] || i == 0)
            {
                result = basicArea[i];
                break;
            }
        }
        return result;
    }

    //计算奖励系数
    int CalcRewardFactor(PvpResult pvpResult, int opponentDeadCnt, int teamateDeadCnt,bool initiativeSurrend)
    {
        // A surrender always gives 0. A win gives 20, 24 or 28 by death lead: over 1 or 2 in 1v1,
        // over 2 or 4 in 2v2. For example, 3–0 in 1v1 gives 28. A draw gives 12, a loss gives 8,
        // and a win in any other mode gives 0.
        int factor = 0;
        if (initiativeSurrend)
        {
            factor = 0;
        }
        else
        {
            int deltaDead = opponentDeadCnt - teamateDeadCnt;
            //战胜基础分为20，每击杀一人加4分
            if (pvpResult == PvpResult.Win)
            {
                if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_1V1)
                {
                    if (deltaDead > 2)
                    {
                        factor = 28;
                    }
                    else if (deltaDead > 1)
                    {
                        factor = 24;
                    }
                    else
                    {
                        factor = 20;
                    }
                }
                else if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_2V2)
                {
                    if (deltaDead > 4)
                    {
                        factor = 28;
                    }
                    else if (deltaDead > 2)
                    {
                        factor = 24;
                    }
                    else
                    {
                        factor = 20;
                    }
                }
            }
            //制衡基础分为12
            else if (pvpResult == PvpResult.Planish)
            {
                factor = 12;
            }
            //失败基础分为8
            else
            {
                factor = 8;
            }
        }

        return factor;
    }

    /// <summary>
    /// Each registration here must have a matching removal in RemoveListener with the same event
    /// name and handler.
    /// </summary>
    void AddListener()
    {
        Messenger.AddListener("BecameMaster", BecameMaster);
        Messenger<string, string>.AddListener("ApplyResult", OnApplyResult);
        Messenger<string, string>.AddListener("ApplyResultFinished", OnApplyResultFinished);
        Messenger<string>.AddListener("RemotePlayerDisconnect", RemotePlayerDisconnect);
        Messenger<bool, int>.AddListener("PvpPlanePosDelay", ProcessDropPosPack);
    }

    void RemoveListener()
    {
        Messenger.RemoveListener("BecameMaster", BecameMaster);
        Messenger<string, string>.RemoveListener("ApplyResult", OnApplyResult);
        Messenger<string, string>.RemoveListener("ApplyResultFinished", OnApplyResultFinished);
        Messenger<string>.RemoveListener("RemotePlayerDisconnect", RemotePlayerDisconnect);
        Messenger<bool, int>.RemoveListener("PvpPlanePosDelay", ProcessDropPosPack);
    }

    /// <summary>
    /// Counts a kill each time the local player is the attacker, whatever the target's camp.
    /// </summary>
    void OnApplyResult(string attackName, string antiName)
    {
        Debug.LogWarning(" attackName>> " + attackName + "     antiName>>" + antiName);
        if (IsPlayer(attackName))
        {
            fightStatus.KillEnemyNum++;
        }
    }

    /// <summary>
    /// Rewards hits on the enemy: in 1v1 any enemy victim counts, in 2v2 only when the local player
    /// is the attacker. The victim must be in the player list.
    /// </summary>
    void OnApplyResultFinished(string attackName, string sufferName)
    {
        if (!isFighting)
        {
            return;
        }
        Debug.LogWarning("OnApplyResultFinished >> attackName:"+attackName+"     sufferName:"+sufferName);
        if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_1V1)
        {
            PlayerInfo sufferInfo = GetPlayerInfo(sufferName);
            if (sufferInfo.camp == GameInfo.inst.camp)//队友间互相攻击
            {
                if (IsPlayer(sufferInfo.id))//玩家自己是不会飞向自己的
                { }
            }
            else
            {
                //如果攻击中有击中敌方的情况则为自己增加金币/经验/VS分数
                int goldAdd = 0;
                int expAdd = 0;
                int levArea = CalcLevArea(sufferInfo.level);
                goldAdd = BASIC_GOLD * levArea;
                expAdd = BASIC_XP * levArea;

                fightStatus.AddRewardGold(goldAdd);
                fightStatus.AddRewardExp(expAdd);

                // Each rewarded hit also rolls the tiered rewards from the victim's level.
                RewardCraystal(sufferInfo.level);

                Debug.LogWarning("Player kill enemy>>" + "sufferInfoPack.level:" + sufferInfo.level + " levArea:" + levArea + " goldAdd:" + goldAdd + " expAdd:" + expAdd + " VsPoint:" + levArea);
            }
            Debug.LogWarning("DelayOnApplyResult >>" + sufferInfo);
        }
        else if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_2V2)
        {
            PlayerInfo sufferInfo = GetPlayerInfo(sufferName);
            if (sufferInfo.camp == GameInfo.inst.camp)//自己队友
            {
                if (IsPlayer(sufferInfo.id))//玩家自己是不会飞向自己的
                { }
            }
            else if (IsPlayer(attackName))
            {
                //如果攻击中有击中敌方的情况则为自己增加金币/经验/VS分数
                int goldAdd = 0;
                int expAdd = 0;
                int levArea = CalcLevArea(sufferInfo.level);
                goldAdd = BASIC_GOLD * levArea;
                expAdd = BASIC_XP * levArea;

                fightStatus.AddRewardGold(goldAdd);
                fightStatus.AddRewardExp(expAdd);

                RewardCraystal(sufferInfo.level);
                Debug.LogWarning("Player kill enemy>>" + "sufferInfoPack.level:" + sufferInfo.level + " levArea:" + levArea + " goldAdd:" + goldAdd + " expAdd:" + expAdd + " VsPoint:" + levArea);
            }
        }

        // The wipe-out check runs before the score broadcast, so a match-ending hit finishes the
        // match first.
        FinishGameAfterCompletelyAnnihilated();
        RefreshFightScore();
    }
    /// <summary>
    /// Broadcasts both sides' scores, each being the other side's deaths.
    /// </summary>
    void RefreshFightScore()
    {
        int teammateScore = 0;
        int opponentScore = 0;
        CalcScore(ref teammateScore, ref opponentScore);
        Messenger<int, int>.Broadcast("RefreshFightScore", teammateScore, opponentScore);
    }


    /// <summary>
    /// Each report adds one send gap of lag. For example, with a gap of 0.15 and an edge of 0.2,
    /// the second drop makes 0.3, sets needDelay and warns with 300 ms; the handler's arguments are
    /// not used.
    /// </summary>
    void ProcessDropPosPack(bool state, int delay)
    {
        totalDelay += photonSendPosGap;
        initTotalDelay = totalDelay;
        if (totalDelay > planePosDelayEdge)
        {
            needDelay = true;
            int totalDelayms = (int)(totalDelay * 1000);
            Messenger<bool, int>.Broadcast("PvpWifiWarnning", true, totalDelayms);
        }
        if (totalDelay >= planePosDelayAffectMisEdge)
        {
            needAffectMissile = true;//本地飞机延迟过大，影响自己打导弹，减小导弹命中机率
        }
    }

    public bool IsNeedDelay()
    {
        return needDelay;
    }

    public bool DelayAffectMissile()
    {
        return needAffectMissile;
    }

    //保留最后两个飞行坐标
    public void SetPlanePosAndRot(Vector3 planePos, Quaternion planeQuaternaion, double photonTime)
    {
        // Shifts the newest sample into the older slot, so the pair always holds the two latest
        // positions and Photon times.
        planePosCount += 1;
        lastPlanePos = nowPlanePos;
        lastPlaneQuaternaion = nowPlaneQuaternaion;
        lastPhotonTime = nowPhotonTime;
        nowPlanePos = planePos;
        nowPlaneQuaternaion = planeQuaternaion;
        nowPhotonTime = photonTime;
    }

    /// <summary>
    /// Clearing the count stops extrapolation until two new samples have arrived.
    /// </summary>
    public void ResetPlanePosAndRot()
    {
        planePosCount = 0;
        lastPlanePos = Vector3.zero;
        lastPlaneQuaternaion = Quaternion.identity;
        lastPhotonTime = 0.0f;
        nowPlanePos = Vector3.zero;
        nowPlaneQuaternaion = Quaternion.identity;
        nowPhotonTime = 0.0f;
    }

    //防冻结（锁定）功能，设置一定时间飞机位置推算
    public void GetDelayPlanePosAndRot(Transform planeTrans, Vector3 initPlanePos, Quaternion initPlaneRot)
    {
        //预判位置
        if ((planePosCount >= 2) && (totalDelay > planePosDelayEdge))
        {
            // The prediction time runs from the latest sample plus the lag beyond the edge. For
            // example, samples at 0 and 10 taken 0.1 s apart give 100 units/s; with 0.2 s in all
            // the predicted point is 30.
            double delta = PhotonNetwork.time - nowPhotonTime + (totalDelay - planePosDelayEdge);
            Vector3 predictPos = nowPlanePos + (nowPlanePos - lastPlanePos) / (float)(nowPhotonTime - lastPhotonTime) * (float)delta;//上次飞机坐标到当前飞机坐标的位移差
            //飞机移动到一定位置的时候所经历的时间
            float deltaCost = (initTotalDelay - totalDelay) / (initTotalDelay - planePosDelayEdge);
            //飞机朝着预判位置运动
            Vector3 planeMove = (predictPos - planeTrans.position) / (totalDelay - planePosDelayEdge);
            // Each frame moves the plane the fraction deltaTime / (excess lag) of the way to the
            // predicted point, so it arrives about when the excess lag has decayed.
            Vector3 delayPos = planeTrans.position + planeMove * Time.deltaTime;
            planeTrans.position = delayPos;
        }
    }

    /// <summary>
    /// In 1v1 losing the other player ends the match; in 2v2 it only triggers the wipe-out check,
    /// which ignores disconnected players.
    /// </summary>
    void RemotePlayerDisconnect(string id)
    {
        if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_1V1)
        {
            FinishPvpWithRemoteDisconnect();
        }
        else
        {
            FinishGameAfterCompletelyAnnihilated();
        }
    }

    /// <summary>
    /// On pause it marks the fight record, counts the pause, notifies or disconnects, flushes and
    /// stops the message queue. On resume it restarts the queue after deciding whether the absence
    /// counts as an escape.
    /// </summary>
    IEnumerator OnApplicationPause(bool isPause)
    {
        Debug.Log("OnApplicationPause:" + isPause);
        if (isFighting)
        {
            if (isPause)
            {
                PVPFightRecordMgr.Inst.IsPause = true;
                PVPFightRecordMgr.Inst.IsPaused = true;
                pauseTimes++;
                pauseTime = PhotonNetwork.time;
                // In 1v1 the opponent is told of a temporary leave unless the pause limit is
                // passed, which disconnects instead; any pause in 2v2 disconnects.
                if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_1V1)//1v1暂停次数超过上限退出游戏
                {
                    if (pauseTimes > DataMgrSingleton<PhotonParamMgr>.Inst.PauseLimits)
                    {
                        PhotonNetwork.Disconnect();
                    }
                    else
                    {
                        View.RPC("RecivePlayerTemporaryLeave", PhotonTargets.Others, true);
                    }
                }
                else if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_2V2)
                {
                    PhotonNetwork.Disconnect();
                }
                // Outgoing messages are flushed before the queue stops, so the notice or
                // disconnect is sent before the app is suspended.
                PhotonNetwork.SendOutgoingCommands();
                PhotonNetwork.isMessageQueueRunning = false;
            }
            else
            {
                PVPFightRecordMgr.Inst.IsPause = false;
                if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_1V1)
                {
                    View.RPC("RecivePlayerTemporaryLeave", PhotonTargets.Others, false);
                    // In 1v1 an absence longer than 8 s of Photon time, or a pause count past the
                    // limit, is treated as an escape; in 2v2 every resume is.
                    if ((PhotonNetwork.time - pauseTime) > 8.0f || pauseTimes > DataMgrSingleton<PhotonParamMgr>.Inst.PauseLimits)
                    {
                        StartCoroutine(FinishPvpWithLocalDisconnect("escape"));
                    }
                }
                else if (BeforeGameInfo.inst.GameMode == GameModes.PHOTON_VER_2V2)
                {
                    StartCoroutine(FinishPvpWithLocalDisconnect("escape"));
                }
                PhotonNetwork.isMessageQueueRunning = true;
            }
        }
        yield break;
    }

    /// <summary>
    /// Sends the temporary-leave notice to the other clients.
    /// </summary>
    void PlayerTemporaryLeave()
    {
        View.RPC("RecivePlayerTemporaryLeave", PhotonTargets.Others, true);
    }

    /// <summary>
    /// A leave notice is ignored once the fight is over, but a return notice is still handled so
    /// the waiting page can close.
    /// </summary>
    [RPC]
    void RecivePlayerTemporaryLeave(bool isLeave)
    {
        if (!isFighting && isLeave)
        {
            return;
        }
        isWaitingForOpponent = isLeave;
        PageController.inst.ShowWaitOpponentPage(isLeave);
    }

    /// <summary>
    /// Load handshake flags; Start waits until both are true before the clock starts.
    /// </summary>
    public bool isLoaded = false;
    public bool isOpponentLoad = false;
    public bool isWaitingForOpponent = false;
    /// <summary>
    /// Online, this marks the local side loaded, shows the waiting page until the opponent reports,
    /// and notifies the opponent. Offline or disconnected, both flags are set at once.
    /// </summary>
    public void LoadFinish()
    {
        if (PhotonNetwork.connected && !PhotonNetwork.offlineMode)
        {
            isLoaded = true;
            if (!isOpponentLoad)
            {
                RecivePlayerTemporaryLeave(true);
            }
            View.RPC("ReceiveOpponentLoadFinish", PhotonTargets.Others, string.Empty);
            PhotonNetwork.SendOutgoingCommands();
        }
        else
        {
            isLoaded = isOpponentLoad = true;
        }
    }

    /// <summary>
    /// The opponent has finished loading: it is told to close its waiting page, and this client
    /// closes its own page if it has loaded too.
    /// </summary>
    [RPC]
    void ReceiveOpponentLoadFinish(string param)
    {
        isOpponentLoad = true;
        View.RPC("RecivePlayerTemporaryLeave", PhotonTargets.Others, false);
        if (isLoaded)
        {
            RecivePlayerTemporaryLeave(false);
        }
    }

    /// <summary>
    /// Makes sure only the first begin time received is used.
    /// </summary>
    bool receiveBeginTime = false;

    /// <summary>
    /// Offline, every client starts its own clock. Online, only the master sets the begin time and
    /// sends it; other clients wait for ReceiveBeginTime.
    /// </summary>
    void StartCountingTime()
    {
        if(!PhotonNetwork.connected || PhotonNetwork.offlineMode)
        {
            FightTimeMgr.Inst.SetPvpBeginTime(PhotonNetwork.time);
            return;
        }
        if (PhotonNetwork.isMasterClient)
        {
            View.RPC("ReceiveBeginTime", PhotonTargets.Others, PhotonNetwork.time);
            FightTimeMgr.Inst.SetPvpBeginTime(PhotonNetwork.time);
        }
    }

    [RPC]
    void ReceiveBeginTime(double time)
    {
        if (receiveBeginTime == false)
        {
            receiveBeginTime = true;
            FightTimeMgr.Inst.SetPvpBeginTime(time);
        }
    }

    /// <summary>
    /// A new master applies its own time and sends it to the others; clients that already have a
    /// begin time keep it because ReceiveBeginTime applies only the first.
    /// </summary>
    void BecameMaster()
    {
        ReceiveBeginTime(PhotonNetwork.time);
        View.RPC("ReceiveBeginTime", PhotonTargets.Others, PhotonNetwork.time);
    }

    /// <summary>
    /// Refreshes the server timestamp and, when SpeedCheatOpen is on, disconnects if real time and
    /// Photon time since the start differ by more than one second.
    /// </summary>
    void TimeSyn()
    {
        PhotonNetwork.FetchServerTimestamp();
        if (DataMgrSingleton<PhotonParamMgr>.Inst.SpeedCheatOpen)
        {
            float realTimeDelta = Time.realtimeSinceStartup - pvpStartRealTime;
            float photonTimeDelta = (float)(PhotonNetwork.time - pvpStartPhotonTime);
            if (Mathf.Abs(realTimeDelta - photonTimeDelta) > 1.0f)
            {
                PhotonNetwork.Disconnect();
            }
        }
    }
}
