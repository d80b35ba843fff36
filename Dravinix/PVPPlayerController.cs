/*
 * Runs one PVP participant's planes during a networked match. After init supplies a PlayerInfo,
 * Start builds the first plane locally: for the local user always, and for a robot only on the
 * master client or offline. It then sends an RPC so every other client builds a copy with the same
 * view ID. Messenger events drive the rest of the match. PlaneDestroy schedules a revival three
 * seconds later while plane slots remain, ApplyResult updates death and kill counts, and
 * BecameMaster lets a new master spawn a robot's missing plane. Start reads info, so init must run
 * first.
 */
using MyDebug;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guarantees the PhotonView that View returns and that init and the RPC calls rely on.
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class PVPPlayerController : MonoBehaviour
{
    /// <summary>
    /// Caps how many deaths OnApplyResult counts for one player.
    /// </summary>
    public const int PVP_LIFE = 3;
    private PhotonView myView;
    /// <summary>
    /// Looks up the PhotonView on first access and caches it for later calls.
    /// </summary>
    private PhotonView View
    {
        get
        {
            if (myView == null)
            {
                myView = gameObject.GetComponent<PhotonView>();
            }
            return myView;
        }
    }

    private PlayerInfo info;
    private int viewID;
    private bool isExistPlane = false;

    /// <summary>
    /// View ID of the plane most recently created on this client. The creation RPC sends it so
    /// remote copies share it; it is -1 until the first local creation.
    /// </summary>
    private int AllocateViewID = -1; //new PhotonView ID

    /// <summary>
    /// Read and changed by PlaneTransformSync: the number of extra 0.033-second steps by which this
    /// player's remote plane is replayed in the past. SpeedDown there caps it at 40.
    /// </summary>
    private int planeDelayedNum = 0;
    public int PlaneDelayedNum
    {
        get { return planeDelayedNum; }
        set { planeDelayedNum = value; }
    }
    /// <summary>
    /// Threshold in PlaneTransformSync: above it, updates try to lower PlaneDelayedNum by one;
    /// SpeedDown can raise it up to 40.
    /// </summary>
    private int planeDelayedNumFloating = 0;
    public int PlaneDelayedNumFloating
    {
        get { return planeDelayedNumFloating; }
        set { planeDelayedNumFloating = value; }
    }


    #region Init

    /// <summary>
    /// Resets activePlaneIdx so the first spawn uses plane1. Copies info.viewID onto this object's
    /// PhotonView so RPCs reach the matching controller on every client.
    /// </summary>
    public void init(PlayerInfo info)
    {
        this.info = info;
        this.info.activePlaneIdx = 0;
        View.viewID = info.viewID;

        PlaneDelayedNumFloating = DataMgrSingleton<PhotonParamMgr>.Inst.PlaneDelayedNumFloating;
    }

    /// <summary>
    /// The local user's id has the form "user" plus the profile id, for example "user42" for
    /// profile id 42.
    /// </summary>
    private bool IsPlayer()
    {
        return info.id == "user" + UserProfile.inst.id.ToString();
    }

    private bool IsRobot()
    {
        return info.id.StartsWith("Robot_");
    }

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        isExistPlane = false;
        AddListener();
    }

    void Start()
    {
        // Other clients' human planes are not built here; they arrive through
        // CreatePlane_Realy_Remote from their owner.
        if (IsPlayer())
        {
            Create_Realy();
        }
        else if (info.id.StartsWith("Robot_"))
        {
            if (PhotonNetwork.isMasterClient ||
                PhotonNetwork.offlineMode) //Only Master Client has the responsibility to create planes.
            {
                Create_Virtual();
            }
        }
    }

    private void OnDestroy()
    {
        RemoveListener();
    }

    #endregion

    #region Listener

    /// <summary>
    /// Registered in Awake and removed in OnDestroy, so a destroyed controller no longer receives
    /// these events.
    /// </summary>
    private void AddListener()
    {
        Messenger<string>.AddListener("PlaneDestroy", OnPlaneDestroy);
        Messenger<string, string>.AddListener("ApplyResult", OnApplyResult);

        Messenger.AddListener("BecameMaster", BecameMaster);
    }

    private void RemoveListener()
    {
        Messenger<string>.RemoveListener("PlaneDestroy", OnPlaneDestroy);
        Messenger<string, string>.RemoveListener("ApplyResult", OnApplyResult);

        Messenger.RemoveListener("BecameMaster", BecameMaster);
    }

    /// <summary>
    /// Every controller receives every PlaneDestroy, so the name is compared with this player's id;
    /// the Revival coroutine filters by name again.
    /// </summary>
    private void OnPlaneDestroy(string name)
    {
        if (name == info.id)
        {
            isExistPlane = false;
        }

        if (MonoBehaviourSingleton<PhotonDataMgr>.inst.IsDisconnectedPlayer(name))
        {
            return;
        }

        // activePlaneIdx counts planes already created, so after the third spawn it is 3 and no
        // further revival happens.
        if (info.activePlaneIdx < 3)
        {
            StartCoroutine(Revival(name));
            // Show FadeOutIn
            if (name == info.id && View.isMine && IsPlayer())
            {
                // The fade shows only on the screen of the local user who owns the destroyed
                // plane.
                MonoSingleton<FadeControl>.inst.FadeoutThenFadein(2.5f);
            }
        }
    }

    private void OnApplyResult(string attackerName, string killedName)
    {
        // While scores are frozen, kills and deaths are not recorded.
        if (PvpController.Inst.IsScoreFreeze)
        {
            return;
        }
        if (killedName == info.id)
        {
            MyDebug.Debug.Log(killedName + " killed by " + attackerName);
            // Deaths stop counting at PVP_LIFE. The kill goes to the attacker's PlayerInfo from
            // PvpController. If that lookup fails, killNum is raised only when the attacker is
            // this same player.
            if (info.deadNum < PVP_LIFE)
            {
                info.deadNum++;

                bool select = false;

                if (PvpController.Exist)
                {
                    PlayerInfo attackerInfo = PvpController.Inst.GetPlayerInfo(attackerName);
                    if (attackerInfo != null)
                    {
                        attackerInfo.killNum++;

                        select = true;
                    }
                    else
                    {
                        MyDebug.Debug.LogWarning(attackerName + " not find");
                    }
                }

                if (!select)
                {
                    if (attackerName == info.id)
                    {
                        info.killNum++;
                        select = true;
                    }
                }
            }
        }
    }

    IEnumerator Revival(string name)
    {
        // Ownership and remaining slots are checked after the three-second wait, so only the
        // owning client respawns and only if a slot is left.
        yield return new WaitForSeconds(3);
        if (name == info.id && View.isMine && info.activePlaneIdx < 3)
        {
            DoRevival();
        }
    }

    private void DoRevival()
    {
        if (IsPlayer())
        {
            Create_Realy();
        }
        else if (IsRobot())
        {
            // Robots are guarded against a second live plane; real players are created without
            // that check.
            if (!isExistPlane)
            {
                Create_Virtual();
            }
            else
            {
                MyDebug.Debug.LogError("allready is exist!");
            }
        }
    }

    #endregion

    #region Create Plane

    /// <summary>
    /// idx is taken before local creation, because creation increments activePlaneIdx. For example,
    /// 0 is sent, the owner moves to 1, and the receiver sets 0 and then increments to 1, so both
    /// agree. The local step also sets AllocateViewID, which must happen before the RPC sends it.
    /// The ping to the matched server's region goes to the remote sync.
    /// </summary>
    private void Create_Realy()
    {
        float interferLockDistance = 0;
        float interferMissileAngle = 0;
        int idx = info.activePlaneIdx;

        CreatePlane_Realy_Local(ref interferLockDistance, ref interferMissileAngle);

        CloudServerRegion sr = ServerSettings.FindRegionOfServerAddress(MonoSingleton<PhotonMatchingManager>.inst.ServerAddress);
        int ping = 0;
        ping = MyPingManager.getPing(sr);

        View.RPC("CreatePlane_Realy_Remote", PhotonTargets.Others,
            info.HP, info.OriginalHP, info.position, info.rotation, idx, AllocateViewID,
            interferLockDistance, interferMissileAngle, ping);
    }

    /// <summary>
    /// Same sequence as Create_Realy, but it builds a virtual plane and uses the virtual RPC.
    /// </summary>
    private void Create_Virtual()
    {
        //Create GameObject
        float interferLockDistance = 0;
        float interferMissileAngle = 0;
        int idx = info.activePlaneIdx;

        CreatePlane_Virtual_Local(ref interferLockDistance, ref interferMissileAngle);

        //RPC Other Clients
        CloudServerRegion sr = ServerSettings.FindRegionOfServerAddress(MonoSingleton<PhotonMatchingManager>.inst.ServerAddress);
        int ping = 0;
        ping = MyPingManager.getPing(sr);

        View.RPC("CreatePlane_Virtual_Remote", PhotonTargets.Others,
            info.HP, info.OriginalHP, info.position, info.rotation, idx, AllocateViewID,
            interferLockDistance, interferMissileAngle, ping);
    }

    /// <summary>
    /// Position is reset before creation so that GameObjectCreator builds the plane at the new
    /// spawn point. The interference values are read back from the created unit and then sent to
    /// other clients.
    /// </summary>
    private void CreatePlane_Realy_Local(ref float interferLockDistance, ref float interferMissileAngle)
    {
        isExistPlane = true;
        ResetPosAndRot();

        var go = GameObjectCreator.CreatePlayerPlane(ref info, true);
        PhotonView teamplayerView = go.AddComponent<PhotonView>();

        AllocateViewID = MonoSingleton<PhotonMatchingManager>.inst.AllocateViewID(false);
        teamplayerView.viewID = AllocateViewID;

        go.AddComponent<PlaneTransformSync>();

        UnitManager um = go.GetComponent<UnitManager>();
        interferLockDistance = um.unitAction.UnitProperty.InterferLockDistance;
        interferMissileAngle = um.unitAction.UnitProperty.InterferMissileAngle;

        info.activePlaneIdx++;
    }

    private void CreatePlane_Virtual_Local(ref float interferLockDistance, ref float interferMissileAngle)
    {
        isExistPlane = true;
        ResetPosAndRot();

        var go = GameObjectCreator.CreateVirtualPlayerPlane(ref info, true);
        PhotonView teamplayerView = go.AddComponent<PhotonView>();

        AllocateViewID = MonoSingleton<PhotonMatchingManager>.inst.AllocateViewID(true);
        teamplayerView.viewID = AllocateViewID;

        go.AddComponent<PlaneTransformSync>();

        UnitManager um = go.GetComponent<UnitManager>();
        interferLockDistance = um.unitAction.UnitProperty.InterferLockDistance;
        interferMissileAngle = um.unitAction.UnitProperty.InterferMissileAngle;

        info.activePlaneIdx++;
    }

    //生成位置和朝向调整
    private void ResetPosAndRot()
    {
        // With no opponents on the field, the spawn point is a random x and z between -2500 and
        // 2500 at height 2000.
        List<Vector3> allEnemyList = AllEnemyPos();
        if (allEnemyList.Count <= 0)
        {
            info.position.x = UnityEngine.Random.Range(-2500f, 2500f);
            info.position.z = UnityEngine.Random.Range(-2500f, 2500f);
            info.position.y = 2000;
        }
        else
        {
            // With opponents, spawn on a ring around the first opponent at a radius between
            // pvpBirthMinR and pvpBirthMaxR, at height 2000. With only one opponent, the "second"
            // opponent is the same unit.
            Vector3 enemyPos = allEnemyList[0];
            Vector3 secEnemyPos = enemyPos;
            if(allEnemyList.Count > 1)
            {
                secEnemyPos = allEnemyList[1];
            }
            secEnemyPos.y = 2000;

            //获取第一个和第二个敌机间距
            float curSqrDis = -1;
            int idx = 0;
            //散开中心点距离
            float pvpBirthR1 = DataMgrSingleton<EtcParam>.Inst.pvpBirthMinR;
            float pvpBirthR2 = DataMgrSingleton<EtcParam>.Inst.pvpBirthMaxR;
            //敌队半径
            float pvpBirthLimitDis = DataMgrSingleton<EtcParam>.Inst.pvpBirthLimitDis;
            //散开尝试
            for (; idx < 10; idx++)
            {
                float r = UnityEngine.Random.Range(pvpBirthR1, pvpBirthR2);
                Vector2 insideCircle = UnityEngine.Random.insideUnitCircle;
                // Normalising pushes the random point onto the circle of radius r, so the distance
                // comes from r alone.
                insideCircle = insideCircle.normalized * r;
                Vector3 tmpPos = enemyPos + new Vector3(insideCircle.x, 0, insideCircle.y);
                tmpPos.y = secEnemyPos.y;

                //与第二敌散开距离的平方
                float sqrDis = Vector3.SqrMagnitude(tmpPos - secEnemyPos);
                // The first candidate farther than pvpBirthLimitDis from the second opponent is
                // accepted. Squared values avoid a square root, for example a limit of 500 is
                // compared against 250000.
                if ( sqrDis > pvpBirthLimitDis * pvpBirthLimitDis)
                {
                    info.position = tmpPos;
                    break;
                }
                // If none of the ten tries clears the limit, the candidate farthest from the
                // second opponent is kept.
                if (sqrDis > curSqrDis)
                {
                    info.position = tmpPos;
                    curSqrDis = sqrDis;
                }
            }

            // Candidates past the horizontal limit are replaced by a point from NpcBirthPointMgr
            // near the second opponent.
            if (PlayerAutoPilot.IsOutHorizLimit(info.position))
            {
                info.position = NpcBirthPointMgr.GetClosetPostion(secEnemyPos, pvpBirthLimitDis);
            }
        }

        info.rotation = Quaternion.identity;        
    }

    private List<Vector3> AllEnemyPos()
    {
        List<Vector3> fightList = new List<Vector3>();
        // Opponents are chosen relative to info.camp. If this player shares the local camp, they
        // are the enemy list; otherwise they are the friend list, which holds this player's
        // opponents.
        List<UnitManager> allEnemys = info.camp == MonoBehaviourSingleton<GameInfo>.inst.camp ? MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList : MonoBehaviourSingleton<GameInfo>.inst.friendUnitMangerList;

        //查找敌方
        if (allEnemys != null)
        {
            for (int idx = 0; idx < allEnemys.Count; idx++)
            {
                UnitManager UManager = allEnemys[idx];
                // Null managers are skipped.
                if (null != UManager && null != UManager.transform)
                {
                    fightList.Add(UManager.transform.position);
                }
            }
        }
        
        return fightList;
    }
        
    #endregion

    #region RPC

    //新生成的 realy plane 向其余 client 发送RPC 命令
    [RPC]
    private void CreatePlane_Realy_Remote(float HP, float OriginalHP, Vector3 position, Quaternion rotation, int activePlaneIdx,
        int viewID, float interferLockDistance, float interferMissileAngle, int otherSidePing)
    {
        // Runs on every non-owning client. It copies the owner's HP, pose and slot index into
        // info, then builds a non-local plane under the owner's view ID. This controller is passed
        // to the sync component so it can read and adjust the delay counters.
        isExistPlane = true;
        info.HP = HP;
        info.OriginalHP = OriginalHP;
        info.position = position;
        info.rotation = rotation;
        info.activePlaneIdx = activePlaneIdx;

        var go = GameObjectCreator.CreatePlayerPlane(ref info, false);
        PhotonView teamplayerView = go.AddComponent<PhotonView>();
        teamplayerView.viewID = viewID;

        PlaneTransformSync pts = go.AddComponent<PlaneTransformSync>();
        pts.getPVPPlayerController(this);
        pts.othersideping = otherSidePing;

        UnitManager um = go.GetComponent<UnitManager>();
        um.unitAction.UnitProperty.InterferLockDistance = interferLockDistance;
        um.unitAction.UnitProperty.InterferMissileAngle = interferMissileAngle;

        // Repeats the owner's increment so activePlaneIdx matches on every client.
        info.activePlaneIdx++;
    }

    /// <summary>
    /// Virtual counterpart of CreatePlane_Realy_Remote, with the same state copy and increment.
    /// </summary>
    [RPC]
    private void CreatePlane_Virtual_Remote(float HP, float OriginalHP, Vector3 position, Quaternion rotation, int activePlaneIdx,
        int viewID, float interferLockDistance, float interferMissileAngle, int otherSidePing)
    {
        isExistPlane = true;
        info.HP = HP;
        info.OriginalHP = OriginalHP;
        info.position = position;
        info.rotation = rotation;
        info.activePlaneIdx = activePlaneIdx;

        var go = GameObjectCreator.CreateVirtualPlayerPlane(ref info, false);
        PhotonView teamplayerView = go.AddComponent<PhotonView>();
        teamplayerView.viewID = viewID;

        PlaneTransformSync pts = go.AddComponent<PlaneTransformSync>();
        pts.getPVPPlayerController(this);
        pts.othersideping = otherSidePing;

        UnitManager um = go.GetComponent<UnitManager>();
        um.unitAction.UnitProperty.InterferLockDistance = interferLockDistance;
        um.unitAction.UnitProperty.InterferMissileAngle = interferMissileAngle;

        info.activePlaneIdx++;
    }

    #endregion

    #region Become Master

    private void BecameMaster()
    {
        // A new master client spawns a robot's plane only if the robot has no live plane and slots
        // remain.
        if (IsRobot() && !isExistPlane && info.activePlaneIdx < 3)
        {
            MyDebug.Debug.Log("BecameMaster:" + info.id);
            Create_Virtual();
        }
    }

    #endregion
}
