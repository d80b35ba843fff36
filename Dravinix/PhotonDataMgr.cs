/*
 * Keeps per-room match state for a Photon game in one singleton: each player's camp, the ids of
 * disconnected players, the real and virtual players' info, the room status and the local player's
 * own info. Camps are held as the enum's name strings so the whole map can go through MiniJSON.
 * AllocateCamp fills the map on the master client, or locally in offline mode, and the other
 * clients replace theirs wholesale through SetCampFromJson. Player tables are replaced the same
 * way, from JSON whose values become PlayerInfo objects. SetUpMyPlayerInfo must run before any
 * local-player accessor, since those read myPlayerInfo directly.
 */
using System.Collections.Generic;
using UnityEngine;
using MyDebug;
using MiniJSON;
using System.Linq;
using Debug = MyDebug.Debug;

/// <summary>
/// Singleton store; every collection here lives only in memory and is reset only through the Clear
/// and Set methods, not by Init or Release.
/// </summary>
public class PhotonDataMgr : MonoBehaviourSingleton<PhotonDataMgr>
{
    #region Member Variable
    /// <summary>
    /// 根据id查阵营
    /// </summary>
    Dictionary<string, string> allCamps = new Dictionary<string, string>();

    /// <summary>
    /// 断线玩家id
    /// </summary>
    List<string> disconnectedPlayerIds = new List<string>();

    //真实玩家
    Dictionary<string, PlayerInfo> realyPlayerInfos = new Dictionary<string, PlayerInfo>();

    //虚拟玩家
    Dictionary<string, PlayerInfo> virtualPlayInfos = new Dictionary<string, PlayerInfo>();

    /// <summary>
    /// 房间的状态
    /// </summary>
    RoomStatus roomStatus;

    /// <summary>
    /// Null until SetUpMyPlayerInfo runs; GetMyPlayerCamp, GetOthers, GetFriend and GetEnemys read
    /// it without a null check.
    /// </summary>
    PlayerInfo myPlayerInfo;
    #endregion

    #region Public Method
    public override void Init() { }
    public override void Release()
    {
        
    }

    #region RoomStatus
    public RoomStatus GetRoomStatus()
    {
        return roomStatus;
    }
    public void SetRoomStatus(RoomStatus status)
    {
        roomStatus = status;
    }
    #endregion

    #region 阵营
        /// <summary>
        /// 得到房间内玩家的数量
        /// </summary>
        /// <returns>房间内玩家的数量</returns>
    public int GetAllCampsCount()
    {
        return allCamps.Count;
    }

    /// <summary>
    /// Counts by comparing each value with the enum name, so a camp string from JSON must match
    /// that name exactly.
    /// </summary>
    public int GetRedCampsCount()
    {
        int count = 0;
        foreach (string camp in allCamps.Values)
        {
            if (camp == Camps.Red.ToString())
            {
                ++count;
            }
        }
        return count;
    }

    public int GetBlueCampsCount()
    {
        int count = 0;
        foreach (string camp in allCamps.Values)
        {
            if (camp == Camps.Blue.ToString())
            {
                ++count;
            }
        }
        return count;
    }

    /// <summary>
    /// 为加入房间的玩家分配阵营
    /// </summary>
    /// <param name="id">加入房间的玩家的ID</param>
    /// <returns>分配的阵营</returns>
    public Camps AllocateCamp(string id)
    {
        if (!PhotonNetwork.offlineMode)
        {
            if (PhotonNetwork.isMasterClient)
            {
                // Rejects the request before tallying once the map already holds maxPlayers
                // entries, even when the id is already in it.
                if (MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCampsCount() >= PhotonNetwork.room.maxPlayers)
                {
                    return Camps.NULL;
                }

                Debug.Log("AllocateCamp : " + id);
                //保存红蓝队的数量
                int red = 0;
                int blue = 0;

                foreach (string camp in allCamps.Values)
                {
                    if (camp == Camps.Blue.ToString())
                    {
                        ++blue;
                    }
                    else if (camp == Camps.Red.ToString())
                    {
                        ++red;
                    }
                }
                if (red >= blue)
                {
                    allCamps[id] = Camps.Blue.ToString();
                    // Reassigning an existing id does not grow the map, so only a genuinely new
                    // entry can push the count past maxPlayers; that entry is removed again before
                    // Camps.NULL is returned.
                    if (allCamps.Count > PhotonNetwork.room.maxPlayers)
                    {
                        allCamps.Remove(id);
                        return Camps.NULL;
                    }
                    return Camps.Blue;
                }
                else
                {
                    allCamps[id] = Camps.Red.ToString();
                    if (allCamps.Count > PhotonNetwork.room.maxPlayers)
                    {
                        allCamps.Remove(id);
                        return Camps.NULL;
                    }
                    return Camps.Red;
                }
            }
            else
            {
                Debug.LogError("Only Master Client can allocate Camp");
                return Camps.NULL;
            }
        }
        else
        {
            // The offline branch uses the same balancing but skips both capacity checks, so the
            // map can grow without limit.
            Debug.Log("AllocateCamp : " + id);
            //保存红蓝队的数量
            int red = 0;
            int blue = 0;

            foreach (string camp in allCamps.Values)
            {
                if (camp == Camps.Blue.ToString())
                {
                    ++blue;
                }
                else if (camp == Camps.Red.ToString())
                {
                    ++red;
                }
            }
            if (red >= blue)
            {
                allCamps[id] = Camps.Blue.ToString();
                return Camps.Blue;
            }
            else
            {
                allCamps[id] = Camps.Red.ToString();
                return Camps.Red;
            }
        }
    }

    /// <summary>
    /// 为所有玩家重新分配阵营
    /// </summary>
    /// <param name="json">阵营分配的序列化数据</param>
    public void SetCampFromJson(string json)
    {
        // MiniJSON gives back a Dictionary<string, object> for a JSON object. Each value is
        // converted with ToString, so camp names must arrive as plain strings like those
        // GetAllCampsJsonString writes.
        Dictionary<string, object> tmpAllCamps = Json.Deserialize(json) as Dictionary<string, object>;

        // The whole map is replaced, not merged, so camps held locally but absent from the JSON
        // are lost.
        allCamps.Clear();

        foreach (KeyValuePair<string, object> e in tmpAllCamps)
        {
            allCamps.Add(e.Key, e.Value.ToString());
        }
    }

    /// <summary>
    /// 得到所有阵营信息的序列化字符串
    /// </summary>
    /// <returns>得到所有阵营信息的序列化字符串</returns>
    public string GetAllCampsJsonString()
    {
        return Json.Serialize(allCamps);
    }

    /// <summary>
    /// 清除 allCamps
    /// </summary>
    public void ClearAllCamps()
    {
        allCamps.Clear();
    }

    /// <summary>
    /// 在allCamps中移除指定玩家
    /// </summary>
    /// <param name="playerId">指定的玩家的ID</param>
    public void RemoveFromCamps(string playerId)
    {
        // The ContainsKey guard makes removing an unknown id a no-op.
        if (allCamps.ContainsKey(playerId))
        {
            allCamps.Remove(playerId);
        }
    }

    /// <summary>
    /// 判断指定的玩家ID是否在allCamps中存在
    /// </summary>
    /// <param name="playerId">指定的玩家ID</param>
    /// <returns>存在：true 不存在：false</returns>
    public bool IsInCamp(string playerId)
    {
        return allCamps.ContainsKey(playerId);
    }
    #endregion

    #region Disconnected Player
    public bool IsDisconnectedPlayer(string playerId)
    {
        return disconnectedPlayerIds.Contains(playerId);
    }
    public void ClearAllDisconnectedPlayer()
    {
        disconnectedPlayerIds.Clear();
    }
    public void AddDisconnectedPlayer(string playerId)
    {
        disconnectedPlayerIds.Add(playerId);
    }
    #endregion
    #region 操控阵营
    /// <summary>
    /// 得到房间内进入游戏中玩家的数量
    /// </summary>
    /// <returns>房间内进入游戏中玩家的数量</returns>
    public int GetRealyPlayerCount()
    {
        return realyPlayerInfos.Count;
    }

    /// <summary>
    /// 设置真实玩家信息
    /// </summary>
    /// <param name="json">真实玩家的序列化字符串</param>
    public void SetRealyPlayerInfos(string json)
    {
        // Reads an object keyed by player id and passes each value's string form to PlayerInfo's
        // string constructor. The existing table is cleared first, so the result mirrors the JSON
        // exactly.
        Dictionary<string, object> tmpReplayPlayerInfos = Json.Deserialize(json) as Dictionary<string, object>;

        realyPlayerInfos.Clear();

        foreach (KeyValuePair<string, object> e in tmpReplayPlayerInfos)
        {
            Debug.Log(e.Key + "\n" + e.Value.ToString());
            realyPlayerInfos.Add(e.Key, new PlayerInfo(e.Value.ToString()));
        }
    }

    /// <summary>
    /// 清空 realyPlayerInfos
    /// </summary>
    public void ClearRealyPlayerInfos()
    {
        realyPlayerInfos.Clear();
    }

    /// <summary>
    /// 判读指定的玩家是否已经加入游戏
    /// </summary>
    /// <param name="playerId">指定的玩家ID</param>
    /// <returns>加入游戏：true 没加入游戏：false</returns>
    public bool IsRealyPlayer(string playerId)
    {
        return realyPlayerInfos.ContainsKey(playerId);
    }

    /// <summary>
    /// 得到真实玩家的信息
    /// </summary>
    /// <param name="playerId">指定的玩家ID</param>
    /// <returns>返回 Null：未加入游戏 其他：返回PlayerInfo</returns>
    public PlayerInfo GetRealyPlayerInfo(string playerId)
    {
        // Uses a ContainsKey check so an unknown id yields null instead of the dictionary's
        // KeyNotFoundException.
        if (IsRealyPlayer(playerId))
        {
            return realyPlayerInfos[playerId];
        }
        return null;
    }

    /// <summary>
    /// 移除 realyPlayerInfo
    /// </summary>
    /// <param name="playerId">指定的玩家ID</param>
    public void RemoveRealyPlayer(string playerId)
    {
        // Dictionary.Remove just returns false for an absent id, so no guard is needed here.
        realyPlayerInfos.Remove(playerId);
    }

    /// <summary>
    /// 添加 realyPlayerInfo
    /// </summary>
    /// <param name="playerInfo">玩家信息</param>
    public void AddRealyPlayerInfo(PlayerInfo playerInfo)
    {
        if (playerInfo == null)
        {
            Debug.LogError("AddRealyPlayerInfo the info is Null!");
            return;
        }

        // Keyed by photonId, so adding a second info with the same photonId replaces the first.
        realyPlayerInfos[playerInfo.photonId] = playerInfo;
    }

    /// <summary>
    /// 得到所有 RealyPlayerInfo 的序列化字符串
    /// </summary>
    /// <returns>序列化之后的字符串</returns>
    public string GetAllRealyPlayerInfoJsonString()
    {
        // The output is the counterpart of the input SetRealyPlayerInfos expects, with one entry
        // per photonId.
        return Json.Serialize(realyPlayerInfos);
    }

    /// <summary>
    /// 设置虚拟玩家信息
    /// </summary>
    /// <param name="json">虚拟玩家的序列化字符串</param>
    public void SetVirtualPlayerInfos(string json)
    {
        // Same replace-not-merge rule as SetRealyPlayerInfos, applied to the virtual-player table.
        Dictionary<string, object> targetVirtualPlayerInfos = Json.Deserialize(json) as Dictionary<string, object>;

        virtualPlayInfos.Clear();

        foreach (KeyValuePair<string, object> e in targetVirtualPlayerInfos)
        {
            virtualPlayInfos.Add(e.Key, new PlayerInfo(e.Value.ToString()));
        }
    }

    public void ClearVirtualPlayInfos()
    {
        virtualPlayInfos.Clear();
    }

    /// <summary>
    /// 判断是否为虚拟玩家
    /// </summary>
    /// <param name="playerId">指定的玩家ID</param>
    /// <returns>
    /// 是：true 不是：false</returns>
    public bool IsVirtualPlayer(string playerId)
    {
        return virtualPlayInfos.ContainsKey(playerId);
    }
    /// <summary>
    /// 移除虚拟玩家
    /// </summary>
    /// <param name="playerId">指定的玩家ID</param>
    public void RemoveVirtualPlayer(string playerId)
    {
        virtualPlayInfos.Remove(playerId);
    }
    /// <summary>
    /// 得到所有 VirtualPlayerInfo 的序列化字符串
    /// </summary>
    /// <returns>序列化之后的字符串</returns>
    public string GetAllVirtualPlayerInfoJsonString()
    {
        return Json.Serialize(virtualPlayInfos);
    }

    /// <summary>
    /// 添加虚拟玩家
    /// </summary>
    /// <param name="virtualInfo">虚拟玩家信息</param>
    public void AddVirtualPlayerInfo(PlayerInfo virtualInfo)
    {
        if (virtualInfo == null)
        {
            Debug.LogError("AddVirtualPlayerInfo the info is Null!");
            return;
        }

        // Also keyed by photonId; a real and a virtual player sharing one photonId sit in separate
        // tables and both show up in GetAllPlayer.
        virtualPlayInfos[virtualInfo.photonId] = virtualInfo;
    }

    /// <summary>
    /// 得到本地玩家的阵营
    /// </summary>
    /// <returns>本地玩家阵营</returns>
    public Camps GetMyPlayerCamp()
    {
        return myPlayerInfo.camp;
    }

    public void SetMyPlayerPhotonID(string photonID)
    {
        myPlayerInfo.photonId = photonID;
    }

    public void SetMyPlayerViewID(int viewID)
    {
        myPlayerInfo.viewID = viewID;
    }

    public void SetUpMyPlayerInfo()
    {
        // Builds the local info from profile, team and loadout singletons, starting with photonId
        // "-1" until SetMyPlayerPhotonID sets it. The points value is SeasonVSPoint unless that is
        // negative: for SeasonVSPoint -1 and VSPoint 1200, both the points and the medal-area
        // lookup use 1200.
        myPlayerInfo = new PlayerInfo("-1",
            "user" + UserProfile.inst.id,
            UserProfile.inst.UserAlias,
            UserProfile.inst.PlayerTag,
            Singleton<TeamManager>.inst.TeamName,
            Singleton<TeamManager>.inst.TeamAvatar,
            UserProfile.inst.UserAvatar,
            Singleton<PlaneRecordMgr>.inst.Plane1,
            Singleton<PlaneRecordMgr>.inst.Plane2,
            Singleton<PlaneRecordMgr>.inst.Plane3,
            CannonRecordMgr.Inst.GetActiveWeapon(),
            MissileRecordMgr.Inst.GetActiveWeapon(),
            MissileGrRecordMgr.Inst.GetActiveWeapon(),
            UserProfile.inst.Level,
            (UserProfile.inst.SeasonVSPoint < 0) ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint,
            DataMgrSingleton<OnlineRobotParaMgr>.Inst.GetPlayerMedalArea((UserProfile.inst.SeasonVSPoint < 0) ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint),
            EquipmentRecordMgr.Inst.ExportEquipmentToJson(),
            TechnologyRecordMgr.Inst.ExportTechnologyToJson(),
            Json.Serialize(PremiumRecordMgr.Inst.Snapshot.ToList()));
    }

    public string GetMyPlayerInfoString()
    {
        // Refreshes vspoint before serializing so the string carries the profile's current value.
        VerifyMyPlayerInfo();

        return myPlayerInfo.ToString();
    }

    public void RefreshMyPlayerInfo()
    {
        // Swaps in the shared table's entry for this photonId. The key must already exist, or the
        // dictionary indexer throws.
        myPlayerInfo = realyPlayerInfos[myPlayerInfo.photonId];
        VerifyMyPlayerInfo();
    }

    public PlayerInfo GetMyPlayerInfo()
    {
        VerifyMyPlayerInfo();
        return myPlayerInfo;
    }

    /// <summary>
    /// Runs on every read of the local info; it does nothing if the info or the profile is missing.
    /// </summary>
    void VerifyMyPlayerInfo()
    {
        if (myPlayerInfo != null && UserProfile.IsExist)
        {
            //这个必须重新分配值
            myPlayerInfo.vspoint = UserProfile.inst.ValidSeasonVsPoint;
        }
    }

    /// <summary>
    /// Real players come first, then virtual ones, each in dictionary enumeration order.
    /// </summary>
    public List<PlayerInfo> GetAllPlayer()
    {
        List<PlayerInfo> tmp = new List<PlayerInfo>();
        foreach (var item in realyPlayerInfos)
        {
            tmp.Add(item.Value);
        }
        foreach (var item in virtualPlayInfos)
        {
            tmp.Add(item.Value);
        }
        return tmp;
    }

    public List<PlayerInfo> GetOthers()
    {
        List<PlayerInfo> tmp = new List<PlayerInfo>();
        foreach (var item in realyPlayerInfos)
        {
            // Excludes the local player by comparing the id field, not photonId; every virtual
            // player is always included.
            if(item.Value.id != myPlayerInfo.id)
            tmp.Add(item.Value);
        }
        foreach (var item in virtualPlayInfos)
        {
            tmp.Add(item.Value);
        }
        return tmp;
    }

    /// <summary>
    /// Returns the first other player sharing the local camp, real players before virtual ones, or
    /// null if there is none.
    /// </summary>
    public PlayerInfo GetFriend()
    {
        var list = GetOthers();
        foreach (var item in list)
        {
            if (item.camp == myPlayerInfo.camp)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Any camp string differing from the local one counts as an enemy, including an unassigned
    /// camp.
    /// </summary>
    public List<PlayerInfo> GetEnemys()
    {
        var list = GetOthers();

        List<PlayerInfo> tmp = new List<PlayerInfo>();

        foreach (var item in list)
        {
            if (item.camp != myPlayerInfo.camp)
            {
                tmp.Add(item);
            }
        }
        return tmp;
    }

    /// <summary>
    /// Compares against the camp held by GameInfo rather than myPlayerInfo, and the local player's
    /// own real entry is scanned too. The virtual table is checked only when no real player already
    /// differs.
    /// </summary>
    public bool HasOpponent()
    {
        bool hasOp = false;

        foreach (var item in realyPlayerInfos.Values)
        {
			if (item.camp != MonoBehaviourSingleton<GameInfo>.inst.camp)
            {
                hasOp = true;
            }
        }

        if (hasOp == false)
        {
            foreach (var item in virtualPlayInfos.Values)
            {
				if (item.camp != MonoBehaviourSingleton<GameInfo>.inst.camp)
                {
                    hasOp = true;
                }
            }
        }

        return hasOp;
    }

    #endregion

    #endregion
}
