/*
 * Runs Photon matchmaking for PvP. It connects to a master server, then joins or creates a room in
 * a SQL lobby filtered by game mode, area and version, and the master client fills empty seats
 * with robots on a timer. Every join request, from a real player or a robot, goes through
 * OnRequestJoinRoom on the master, which allocates a camp, stores the player in PhotonDataMgr and
 * sends the updated player and camp JSON to every camp member. When the room is full the master
 * asks everyone to report ready, then broadcasts a start time and each client waits on a shared
 * clock before loading the battle level. Photon callbacks move this flow forward or fall back to
 * offline mode, and Reset clears the shared room state before each new attempt.
 */
using MyDebug;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYBEVIO;
using Debug = MyDebug.Debug;

[RequireComponent(typeof(PhotonView))]
public class PhotonMatchingManager : MonoSingleton<PhotonMatchingManager> {
	/// <summary>
	/// Seconds added to the current network time in StartGame, so every client waits for the same
	/// countdown before loading the level.
	/// </summary>
	public const int COUNT_DOWN_TIME = 6;
	const int pingListLen = 4;


	/// <summary>
	/// Lazily fetches the PhotonView that the RequireComponent attribute guarantees, and sets this
	/// component as its observed object on first access; every RPC in this class goes through this
	/// one view.
	/// </summary>
	private PhotonView View {
		get {
			if(view == null) {
				view = gameObject.GetComponent<PhotonView>();
				view.observed = this;
			}
			return view;
		}
	}
	/// <summary>
	/// True only when at least one real player is counted and the ready tally equals that count, so
	/// an empty roster never reads as all ready even though allReady starts at 0.
	/// </summary>
	public bool AllReady {
		get {
			int totalCount = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRealyPlayerCount();
			return totalCount!=0 && allReady == totalCount; 
		}
	}

	/// <summary>
	/// The getter picks the region with the lowest ping, falling back to index 0 when the index is
	/// negative, and stores and saves that address on every read; ConnectToServer reads it twice.
	/// The setter writes the pref without saving, and the getter always recomputes, so a set value
	/// is never returned.
	/// </summary>
	public string ServerAddress {
		get {
			int minPingIndex = MyPingManager.GetMinPingIndex();
			if(minPingIndex<0) {
				minPingIndex = 0;
			}
			string photonAddress = ServerSettings.FindServerAddressForRegion(minPingIndex);
			PlayerPrefs.SetString("PhotonAddress", photonAddress);
			PlayerPrefs.Save();
			return photonAddress;
		}
		set {
			PlayerPrefs.SetString("PhotonAddress", value);
		}
	}
	/// <summary>
	/// minArea and maxArea are the area range this client advertises as C1 and C2 when it hosts;
	/// curArea is its own area, used in the lobby filter and for robot strength and robot delays.
	/// </summary>
	public int minArea = 0;
	public int maxArea = 0;
	public int curArea = 0;
	public string terrainName ;
	/// <summary>
	/// Parsed from the second dash-separated part of the photon identity and raised by one for
	/// auto-join, so auto-join and manual rooms never satisfy each other's C3 filter.
	/// </summary>
	public int gameVersion = 0;

	PhotonView view;
	public bool isOfflineMode = false;
	/// <summary>
	/// True selects random matchmaking with robots; false selects browsing a lobby room list. Most
	/// callbacks branch on it.
	/// </summary>
	public bool autoJoinRoom = true;
	/// <summary>
	/// Appended to every created room name and passed as the game version to ConnectToMaster;
	/// GetRoomList keeps only rooms whose name ends with it.
	/// </summary>
	public string roomSuffix;
	/// <summary>
	/// Number of ReadyToFight replies the master has counted. It is reset whenever the roster
	/// changes while waiting, so replies that belong to an older roster cannot start the game.
	/// </summary>
	int allReady = 0;
	// 一局游戏开始时间 (GMT)
	private double gameStartTime = 0;
	/// <summary>
	/// Set while OnRequestJoinRoom is admitting one request. Any request that arrives while it is
	/// set is rejected, not held: a player is kicked and a robot is dropped.
	/// </summary>
	private bool queueToJoinRoom = false;

	/// <summary>
	/// Keeps the object across scene loads, raises the send rates, and makes this object the only
	/// target of Photon's MonoMessage callbacks. That registration is how OnJoinedRoom and the
	/// other callbacks below get called.
	/// </summary>
	void Awake() {
		DontDestroyOnLoad(gameObject);
		PhotonNetwork.sendRate = 1000;
		PhotonNetwork.sendRateOnSerialize = 1000;

		// With auto cleanup off, a leaving player's objects stay in the scene. Automatic lobby
		// joining is off because OnConnectedToMaster chooses whether to join a lobby.
		PhotonNetwork.autoCleanUpPlayerObjects = false;
		PhotonNetwork.autoJoinLobby = false;
		HashSet<GameObject> GameObj = new HashSet<GameObject>();
		GameObj.Add(gameObject);
		PhotonNetwork.SendMonoMessageTargets = GameObj;
		PhotonNetwork.OnEventCall += OnEventHandler;
		queueToJoinRoom = false;

	}
	/// <summary>
	/// Pausing the app during a match, before any PvpController exists and while online,
	/// disconnects this client; OnDisconnectedFromPhoton then handles the Matching state.
	/// </summary>
	void OnApplicationPause(bool isPause) {
		if(isPause) {
			var roomStatus = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus();
			if(roomStatus == RoomStatus.Matching && !PvpController.Exist && !isOfflineMode) {
					PhotonNetwork.Disconnect();
			}
		}
	}

	/// <summary>
	/// Only event code 11 is handled: it casts the content to a byte-keyed dictionary, which throws
	/// InvalidCastException for any other type, and shows the cheat warning dialog.
	/// </summary>
	void OnEventHandler(byte eventCode, object content, int senderId) {
		Debug.Log("OnEventHandler : " + eventCode + " " + content);
		switch(eventCode) {
			case 11: {
                Dictionary<byte, object> dictContent2 = ((Dictionary<byte, object>)content);
                    ConfirmDialogPage.Show("Warning", "CheatDetected", "Ok", null, false);
                }
                break;
		}
	}	
	/// <summary>
	/// Undoes the Awake registrations so Photon no longer sends messages or events to a destroyed
	/// object.
	/// </summary>
	void OnDestroy() {
		PhotonNetwork.SendMonoMessageTargets.Remove(gameObject);
		PhotonNetwork.OnEventCall -= OnEventHandler;
	}
	/// <summary>
	/// Both exits clear room state with Reset and stop the Wait and LoadLevel coroutines and any
	/// pending Invoke. Disconnect drops the server connection; LeftRoom only leaves the room.
	/// </summary>
	[ContextMenu("Disconnect")]
	public void Disconnect() {
		PhotonNetwork.Disconnect();
		Reset();
		StopAllCoroutines();
		CancelInvoke();
	}
	public void LeftRoom() {
		PhotonNetwork.LeaveRoom();
		Reset();
		StopAllCoroutines();
		CancelInvoke();
	}

	// 是不是还要等,否则不开始飞
	public bool DelayFlyControl() {
		// True only in PvP mode when a PvpController exists and reports that a delay is needed.
		if(BeforeGameInfo.inst.PvpMode && PvpController.Inst != null && PvpController.Inst.IsNeedDelay()) {
			return true;
		}
		return false;
	}

	// 各个参与联机对局的设备，是否可以准备开始对局。返回true表示该局设备可以开始对局了
	public bool LocalNetWorkUnblock() {
		// In PvP mode this reads PvpController.Inst without a null check, so a controller must
		// exist before it is called.
		if(BeforeGameInfo.inst.PvpMode) {
			if(PvpController.Inst.IsNeedDelay()) {
				return false;
			} else {
				return true;
			}
		} else {
			return true;
		}
    }
	/// <summary>
	/// Prepares version, area range, room suffix and player properties, then starts the connection;
	/// OnConnectedToMaster carries the flow on. The identity must contain a dash followed by an
	/// integer, or the index or int.Parse throws.
	/// </summary>
	public bool ConnectToServer(bool autoJoinRoom=true) {
        var photonIdentity = LuaScriptMgr.Inst.FuncMgr.GetPhotonIdentity();
		var items = photonIdentity.Split('-');
		gameVersion = int.Parse(items[1]);
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetUpMyPlayerInfo();
		this.autoJoinRoom = autoJoinRoom;
		// Season VS points are used unless negative, in which case overall VS points pick the
		// robot parameter row that gives this player's area and range.
		OnlineRobotPara robotPara = OnlineRobotParaMgr.Inst.GetOnlineRobotParaWithMedal(UserProfile.inst.SeasonVSPoint<0?UserProfile.inst.VSPoint:UserProfile.inst.SeasonVSPoint);
		curArea = robotPara.area;
		minArea = robotPara.lowArea;
		maxArea = robotPara.highArea;
		// Only the advertised range is clamped to 1..MaxArea; curArea keeps the raw value.
		minArea = Mathf.Clamp(minArea, 1, OnlineRobotParaMgr.Inst.MaxArea);
		maxArea = Mathf.Clamp(maxArea, 1, OnlineRobotParaMgr.Inst.MaxArea);
		isOfflineMode = false;
		// Example: identity "a-3-b" gives version 3 and suffix "a-3-b" for lobby mode; with
		// auto-join the suffix is "a-3-bautoJoinRoom" and the version becomes 4.
		if(!autoJoinRoom) {
			roomSuffix = photonIdentity;
		} else {
			roomSuffix = photonIdentity + "autoJoinRoom";
			gameVersion++;
		}
		Debug.Log("ConnectToServer : " + ServerAddress);
		PhotonPlayer myself = PhotonNetwork.player;
		// These player properties carry this player's identity, planes, weapons, technology and
		// premium data, and a server URL with "index" replaced by "Photon", so other clients can
		// read them.
		ExitGames.Client.Photon.Hashtable setMe = new ExitGames.Client.Photon.Hashtable();
		setMe.Add("UserId", UserProfile.inst.id);
		setMe.Add("P1", PlaneRecordMgr.inst.Plane1);
		setMe.Add("P2", PlaneRecordMgr.inst.Plane2);
		setMe.Add("P3", PlaneRecordMgr.inst.Plane3);
		setMe.Add("C", CannonRecordMgr.Inst.GetActiveWeapon());
		setMe.Add("M", MissileRecordMgr.Inst.GetActiveWeapon());

		setMe.Add("T", TechnologyRecordMgr.Inst.jsonStr);
		setMe.Add("P", MiniJSON.Json.Serialize( PremiumRecordMgr.Inst.jsonStr));

        setMe.Add("Url", GameConfigManager.inst.Config.CurrentConfig.URL.Replace("index", "Photon"));

        myself.SetCustomProperties(setMe);

        // The return value only says whether the request went out. Success arrives later in
        // OnConnectedToMaster; failure arrives in OnFailedToConnectToPhoton.
        return PhotonNetwork.ConnectToMaster(ServerAddress, 5055, "YOUR_PHOTON_APP_ID", roomSuffix);
    }

	/// <summary>
	/// Example: curArea 3 and version 4 give "C0 = m AND C1 &lt;= 3 AND C2 &gt;= 3 AND C3 = 4",
	/// where m is the mode value. Only rooms of the same mode and version whose range contains 3
	/// match. A failed search lands in OnPhotonRandomJoinFailed.
	/// </summary>
	public void JoinRandomRoom() {
		Reset();
		Debug.Log("JoinRandomRoom");
		var customLobby = new TypedLobby("myLobby", LobbyType.SqlLobby);
		GameModes gameMode = BeforeGameInfo.inst.GameMode;
		string sqlLobbyFilter =string.Format("C0 = {0} AND C1 <= {1} AND C2 >= {1} AND C3 = {2}", (int)gameMode, curArea, gameVersion);
		Debug.Log(sqlLobbyFilter);
		PhotonNetwork.JoinRandomRoom(null, 0, MatchmakingMode.FillRoom, customLobby, sqlLobbyFilter);

	}

	/// <summary>
	/// The C0 to C3 room properties mirror the filter in JoinRandomRoom. Only the keys listed for
	/// the lobby are visible to searches and room lists, and joiners read terrain in OnJoinedRoom.
	/// </summary>
	public void CreateRoom() {
		Reset();
		GameModes gameMode = BeforeGameInfo.inst.GameMode;
		RoomOptions roomOptions = new RoomOptions();
		roomOptions.isOpen = true;
		roomOptions.isVisible = true;
		roomOptions.maxPlayers = GetMaxPlayerCount(gameMode);
		var terrain = Utils.GenerateRandomTerrain();  
		// HL and HG are replaced by HY, so online rooms never use those two terrains.
		if (terrain == TerrainNames.HL || terrain == TerrainNames.HG) {
			terrain = TerrainNames.HY;
		}
		roomOptions.customRoomProperties = new ExitGames.Client.Photon.Hashtable() { 
		{ "C0", (int)gameMode }, { "C1", minArea }, {"C2", maxArea}, { "C3", gameVersion }, {"terrain",terrain.ToString()},
		{"alias",UserProfile.inst.UserAlias},{"avatar",UserProfile.inst.UserAvatar},{"level",UserProfile.inst.Level.ToString()}
		};
		roomOptions.customRoomPropertiesForLobby = new []{ "C0", "C1" , "C2" , "C3" , "alias" , "avatar" , "level" };
		var customLobby = new TypedLobby("myLobby",LobbyType.SqlLobby);
		// Reseeding affects every later UnityEngine.Random call. The name is a number from 1000 to
		// 999999998, a dash and roomSuffix, which is the form GetRoomList's suffix check expects.
		UnityEngine.Random.seed = DateTime.Now.Millisecond;
		string roomName = UnityEngine.Random.Range(1000, 999999999)+"-"+roomSuffix;
		Debug.Log("CreateRoom : " + roomName + "\n" + roomOptions.customRoomProperties.ToStringFull());
		PhotonNetwork.CreateRoom(roomName, roomOptions, customLobby);
	}


	/// <summary>
	/// Used in lobby mode with a name taken from the room list; Reset runs first so the old roster
	/// is gone before admission.
	/// </summary>
	public void JoinRoom(string roomName) {
		Reset();
		Debug.Log("JoinRoom :" + roomName);
		PhotonNetwork.JoinRoom(roomName);
	}
	/// <summary>
	/// Master-only coroutine that adds robots once per second of waiting. Example for 1v1 with
	/// aiTime1 = 12: robots are added at seconds 12, 17, 22 and so on, and AddVirtualPlayer returns
	/// early once the room is full. The loop ends when this client stops being master or the status
	/// leaves Waiting. In other modes the times stay -1 and no robot is added.
	/// </summary>
	IEnumerator Wait() {
		int allAI = 0;
		int aiTime1 = -1, aiTime2 = -1, aiTime3 = -1;
		if(BeforeGameInfo.inst.GameMode==GameModes.PHOTON_VER_1V1) {
			CalcRobotEnterDelay_1v1(ref aiTime1);
		} else if(BeforeGameInfo.inst.GameMode==GameModes.PHOTON_VER_2V2) {
			CalcRobotEnterDelay_2v2(ref aiTime1, ref aiTime2, ref aiTime3);
		}
		MyDebug.Debug.Log(string.Format("Will add robot after {0}, {1},{2} seconds", aiTime1, aiTime2, aiTime3));
		// Forces robots in at seconds 1, 2 and 3; in 1v1 only the first time is used.
		if(EtcParam.Inst.pvpRobotOnly) {
			aiTime1 = 1;aiTime2 = 2;aiTime3 = 3;
		}
		while(PhotonNetwork.isMasterClient && MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus()==RoomStatus.Waiting) {
			yield return new WaitForSeconds(1f);
			allAI += 1;
			if(BeforeGameInfo.inst.GameMode==GameModes.PHOTON_VER_1V1) {
				if(allAI == aiTime1) {
					AddVirtualPlayer();
				} else if(allAI > aiTime1) {
					int dd = allAI - aiTime1;
					if((dd / 5) > 0 && (dd % 5) == 0) {
						AddVirtualPlayer();
					}
				}
			} else if(BeforeGameInfo.inst.GameMode==GameModes.PHOTON_VER_2V2) {
				if(allAI == aiTime1 || allAI==aiTime2 || allAI==aiTime3) {
					AddVirtualPlayer();
				} else if(allAI>aiTime3) {
					int dd = allAI - aiTime3;
					if((dd / 5) > 0 && (dd % 5) == 0) {
						AddVirtualPlayer();
					}
				}
			}
			
		}
	}

	/// <summary>
	/// Picks one of three windows and shifts it by 2 s per area above 1, capped at 14 s. Example:
	/// curArea 4 and index 1 give areaAdd 6 and Range(21, 26); the integer maximum is exclusive, so
	/// the wait is 21 to 25 s.
	/// </summary>
	private void CalcRobotEnterDelay_1v1(ref int robotTime1) {
		int[] robotTime1LowList = new int[] { 5, 15, 25 };
		int[] robotTime1HighList = new int[] { 10, 20, 30 };
		var area = curArea;
		int areaAdd = Mathf.Clamp(area - 1, 0, 7) * 2; //这里来自策划文档
		int index = UnityEngine.Random.Range(0, robotTime1LowList.Length);
		int lowTime = robotTime1LowList[index] + areaAdd;
		int highTime = robotTime1HighList[index] + areaAdd;
		int waitSeconds = UnityEngine.Random.Range(lowTime, highTime);
		robotTime1 = waitSeconds;
	}

	/// <summary>
	/// Index 0 or 2 selects a pair in each array. The first robot arrives after 5..9 or 11..14 s,
	/// and each later robot 3..7 or 9..13 s after the previous one. Example: 7, then gaps of 4 and
	/// 10, gives 7, 11 and 21.
	/// </summary>
	private void CalcRobotEnterDelay_2v2(ref int robotTime1, ref int robotTime2, ref int robotTime3) {
		//组合1， 5~10， 3~8
		//组合2， 11~15， 9~14
		int[] robot1 = new int[] { 5, 10, 11, 15 }; // 第一波机器人时间
		int[] robot2 = new int[] { 3, 8, 9, 14 };  // 第二波的时间
		int index = UnityEngine.Random.Range(0, 2);
		index *= 2;
		var time = UnityEngine.Random.Range(robot1[index], robot1[index + 1]);
		robotTime1 = time;
		index = UnityEngine.Random.Range(0, 2);
		index *= 2;
		time = UnityEngine.Random.Range(robot2[index], robot2[index + 1]);
		robotTime2 = robotTime1 + time;
		index = UnityEngine.Random.Range(0, 2);
		index *= 2;
		time = UnityEngine.Random.Range(robot2[index], robot2[index + 1]);
		robotTime3 = robotTime2 + time;
	}

	/// <summary>
	/// A join is allowed only while the room is Waiting and not full.
	/// </summary>
	private bool JudgeCanJoin() {
		bool canJoin = false;
		if(MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus()==RoomStatus.Waiting) {
			canJoin = !IsRoomFull();
		} else {
			canJoin = false;
		}
		return canJoin;
	}

	// 检测玩家满了，开始游戏
	public void StartGame() {
		// The start time uses network time, so every client compares against the same clock. It is
		// sent only to camp members, and SendOutgoingCommands flushes it at once instead of
		// waiting for the next send tick.
		double starttime = GetNowTime() + COUNT_DOWN_TIME  ;

		RPCToAll("Fight", starttime);

		PhotonNetwork.SendOutgoingCommands();
	}

	/// <summary>
	/// Polls about every 33 ms until the shared clock reaches gameStartTime. A zero time, or a lost
	/// connection while online, broadcasts LoadGameError instead of loading. If the start time has
	/// already passed, the loop body never runs and Level4 loads at once.
	/// </summary>
	IEnumerator LoadLevel() {
		var nowTime = GetNowTime();
		bool startError = false;
		Debug.Log("nowtime:"+nowTime + "   gameStartTime:"+gameStartTime);
		while(nowTime < gameStartTime) {
			if(Math.Abs(nowTime) <= double.Epsilon) { //如果取得时间为0，说明出现异常情况了
				startError = true;
				break;
			}
			yield return new WaitForSeconds(0.033f);
			nowTime = GetNowTime();
			if(!isOfflineMode && !PhotonNetwork.connected ) {
				startError = true;
				break;
			}
		}
		if(startError) {
			Messenger.Broadcast("LoadGameError");
		} else {
			Utils.LoadLevel("Level4");
		}

	}

	/// <summary>
	/// Offline mode uses local time since startup, which is also the clock StartGame used for the
	/// offline start time; online mode uses Photon's server-synced time.
	/// </summary>
	double GetNowTime() {
		var now = isOfflineMode ? Time.realtimeSinceStartup : PhotonNetwork.time;
		return now;
	}
	/// <summary>
	/// Random eight-digit number from 90000000 to 99999998, encoded by PlayerTagManager.
	/// </summary>
	public string GetRobotTag() {
		int tag = UnityEngine.Random.Range(90000000, 99999999);
		return PlayerTagManager.Encode(tag);
	}

	/// <summary>
	/// Builds a robot from curArea's robot parameters and admits it through OnRequestJoinRoom, like
	/// a real player, with a null PhotonPlayer. The +1 on upper bounds makes the integer ranges
	/// inclusive. The plane list must return three entries.
	/// </summary>
	public void AddVirtualPlayer() {
		if(IsRoomFull()) {
			return;
		}
		MyDebug.Debug.Log("minArea,maxArea[" + minArea + "," + maxArea + "] current Area :" + curArea);
		int area = curArea;
		OnlineRobotPara robotPara = OnlineRobotParaMgr.Inst.GetOnlineRobotPara(area);
		// 随机获取机器人拥有的兵种
		var plans = PlaneEtcInfoMgr.Inst.GetPlaneEtcInfoList(robotPara.planeList, robotPara.probList, 3);
		int cannon = UnityEngine.Random.Range(robotPara.lowCannon, robotPara.highCannon + 1);
		int m1 = UnityEngine.Random.Range(robotPara.lowMissile, robotPara.highMissile + 1);
		int m2 = UnityEngine.Random.Range(robotPara.lowMissile, robotPara.highMissile + 1);

		var cannnonAttr = WeaponAttrMgr.Inst.GetWeaponAttr(WeaponType.Cannon, cannon);
		var missileAttr1 = WeaponAttrMgr.Inst.GetWeaponAttr(WeaponType.Missile, m1);
		var missileAttr2 = WeaponAttrMgr.Inst.GetWeaponAttr(WeaponType.MissileGr, m2);
		string robotId = "Robot_" + Time.timeSinceLevelLoad.ToString();
		PlayerInfo virtulPlayInfo =
			new PlayerInfo(
				 robotId,
				 robotId,
				 OnlineRobotParaMgr.Inst.GetRandomRobotName(),
				 GetRobotTag(),
				 String.Empty,
				 String.Empty,
				 OnlineRobotParaMgr.Inst.GetRandomRobotAvatar(),
				 plans[0].Name,
				 plans[1].Name,
				 plans[2].Name,
				 cannnonAttr.Code,
				 missileAttr1.Code,
				 missileAttr2.Code,
				 UnityEngine.Random.Range(robotPara.lowExp, robotPara.highExp + 1),
				 UnityEngine.Random.Range(robotPara.lowRobotMedal, robotPara.highRobotMedal + 1),
				 area,
				 String.Empty,
				 String.Empty,
				 String.Empty);
		// Robots get a view ID allocated for owner 0 rather than for the local player.
		virtulPlayInfo.viewID = AllocateViewID(true);
		MyDebug.Debug.Log(virtulPlayInfo.photonId);
		OnRequestJoinRoom(null, virtulPlayInfo.ToString(), true);
	}

	/// <summary>
	/// Sent to every other client; each one checks the ID against its own in KickOutBySever.
	/// </summary>
	public void ServerKickOutPlayer(int kickPlayerId) {
		View.RPC("KickOutBySever", PhotonTargets.Others, kickPlayerId);
	}


	public int AllocateViewID(bool isVirtualPlayer) {
		if (isVirtualPlayer) {
			return PhotonNetwork.AllocateViewID(0);
		} else {
			return PhotonNetwork.AllocateViewID();
		}
		
	}

	/// <summary>
	/// Returns this client to an empty Waiting room with no camps, players, robots, disconnect
	/// records, ready tally or join guard. The join and create calls run it first so leftovers from
	/// a previous room do not count.
	/// </summary>
	public void Reset() {
		Debug.Log("Reset");
		PhotonNetwork.offlineMode = false;
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRoomStatus(RoomStatus.Waiting);
		queueToJoinRoom = false;
		allReady = 0;
		MonoBehaviourSingleton<PhotonDataMgr>.inst.ClearAllCamps();
		MonoBehaviourSingleton<PhotonDataMgr>.inst.ClearRealyPlayerInfos();
		MonoBehaviourSingleton<PhotonDataMgr>.inst.ClearVirtualPlayInfos();
		MonoBehaviourSingleton<PhotonDataMgr>.inst.ClearAllDisconnectedPlayer();
	}

	/// <summary>
	/// Offline mode compares the camp count to the mode's maximum exactly. Online mode uses &gt;=
	/// against the room's maxPlayers. Online with no room is never full.
	/// </summary>
	bool IsRoomFull() {
		int allCampCount = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCampsCount();
		if(PhotonNetwork.offlineMode) {
			int maxPlayerCount = GetMaxPlayerCount(BeforeGameInfo.inst.GameMode);
			if(allCampCount == maxPlayerCount) {
				return true;
			}
		} else if(PhotonNetwork.room != null && allCampCount >= PhotonNetwork.room.maxPlayers) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the master with a room can change it; closing also hides the room from lobby lists and
	/// random joins.
	/// </summary>
	void SetRoom(bool val) {
		if(PhotonNetwork.isMasterClient && PhotonNetwork.room != null) {
			Debug.Log("SetRoom:" + val);
			PhotonNetwork.room.open = val;
			PhotonNetwork.room.visible = val;
		}
	}
	/// <summary>
	/// During waiting, removing a robot reopens the room and clears the ready tally because the
	/// roster changed. The new robot and camp lists then go to all camp members. An unknown id is
	/// only logged.
	/// </summary>
	public void KickOutVirtualPlayer(string id) {
		if(MonoBehaviourSingleton<PhotonDataMgr>.inst.IsVirtualPlayer(id)) {
			if(MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Waiting) {
				allReady = 0;
				SetRoom(true);
			}
			MonoBehaviourSingleton<PhotonDataMgr>.inst.RemoveVirtualPlayer(id);
			MonoBehaviourSingleton<PhotonDataMgr>.inst.RemoveFromCamps(id);
			RPCToAll("OnVirtualPlayerChanged", MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllVirtualPlayerInfoJsonString(), MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCampsJsonString());
		} else {
			Debug.LogError("id not exit in virtualPlayInfos");
		}
	}


	#region 各种机制的回调等
	/// <summary>
	/// Keeps only open, visible rooms that expose C0 and level to the lobby and whose name ends
	/// with this client's roomSuffix, so only rooms from the same identity and join style appear.
	/// </summary>
	public List<RoomInfo> GetRoomList() {
		List < RoomInfo > roomInfos = new List<RoomInfo>();
		var currentRooms = PhotonNetwork.GetRoomList();
		roomInfos.Clear();
		foreach(var t in currentRooms){
            if (t.open && t.visible) {
                ExitGames.Client.Photon.Hashtable ht = t.customProperties;
                if(ht.ContainsKey("C0")&&ht.ContainsKey("level")&&t.name.EndsWith(roomSuffix)) {
                    roomInfos.Add(t);
                }
            }
		}
		return roomInfos;
	}
	public override void Release() {
	}

	/// <summary>
	/// Returns the first four characters, or the whole name if it is shorter, and an empty string
	/// for null; "123456-x" gives "1234".
	/// </summary>
	public static String RoomNameToShorName(string roomName) {
		string shortName = String.Empty;
		if(roomName != null) {
			shortName = roomName.Length >= 4 ? roomName.Substring(0, 4) : roomName;
		}
		return shortName;
	}
	/// <summary>
	/// 2 for 1v1, 4 for 2v2, and 1 for any other mode.
	/// </summary>
	public static int GetMaxPlayerCount(GameModes gameMode) {
		if(gameMode == GameModes.PHOTON_VER_1V1) {
			return 2;
		} else if(gameMode == GameModes.PHOTON_VER_2V2) {
			return 4;
		}
		return 1;
	}
	/// <summary>
	/// In Photon offline mode it stops after refreshing player info. Auto-join goes straight to
	/// random matchmaking; lobby mode joins the SQL lobby, whose list updates arrive in
	/// OnReceivedRoomListUpdate.
	/// </summary>
	void OnConnectedToMaster() {
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetUpMyPlayerInfo();
		queueToJoinRoom = false;
		if(PhotonNetwork.offlineMode) {
			return;
		}
		Debug.Log("OnConnectedToMaster");
		if(autoJoinRoom) {
			MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRoomStatus(RoomStatus.Waiting);
			JoinRandomRoom();
		} else {
			var customLobby = new TypedLobby("myLobby", LobbyType.SqlLobby);
			PhotonNetwork.JoinLobby(customLobby);
		}
	}

	/// <summary>
	/// While waiting in auto-join, a lost connection switches to Photon offline mode and runs
	/// OnJoinedRoom directly, so matching continues locally. Only the first failure does this
	/// because offlineMode is then already true.
	/// </summary>
	void OnConnectionFail(DisconnectCause cause) {
		Debug.Log("OnConnectionFail" + cause);
		if(MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Waiting && autoJoinRoom) {
			if(!PhotonNetwork.offlineMode) {
				PhotonNetwork.offlineMode = true;

				OnJoinedRoom();
			}
		} else {
		}
	}

	/// <summary>
	/// isOfflineMode changes the clock in GetNowTime and skips LoadLevel's connection check. After
	/// Ok, state is reset and the player returns to the mode page or the room list, depending on
	/// the join style.
	/// </summary>
	void OnFailedToConnectToPhoton(DisconnectCause cause) {
		isOfflineMode = true;
		Debug.Log("OnFailedToConnectToPhoton: " + cause.ToString());
		ConfirmDialogPage.Show("Tip", "ConnectFailedMsg", "Ok",
				() => {
					MonoSingleton<PhotonMatchingManager>.inst.Reset();
					MonoSingleton<PageController>.inst.HideVersusPage();
					if(MonoSingleton<PhotonMatchingManager>.inst.autoJoinRoom) {
						MonoSingleton<PageController>.inst.ShowGameModePage();
					} else {
						MonoSingleton<PageController>.inst.ShowRoomListAndChatPage();
					}
				});
	}

	/// <summary>
	/// In auto-join a failed random join creates a room, and a failed create retries a random join,
	/// so the two alternate until one succeeds.
	/// </summary>
	void OnPhotonRandomJoinFailed() {
		Debug.Log("OnPhotonRandomJoinFailed");
		if(autoJoinRoom) {
			CreateRoom();
		}
	}
	void OnPhotonCreateRoomFailed() {
		Debug.Log("OnPhotonCreateRoomFailed");
		if(autoJoinRoom) {
			JoinRandomRoom();
		}
	}

	/// <summary>
	/// A new room is explicitly opened and made visible through SetRoom.
	/// </summary>
	void OnCreatedRoom() {
		SetRoom(true);
	}
	/// <summary>
	/// Online, it sets this player's name, photon ID and view ID, reads mode and terrain from the
	/// room, and asks the master for admission. Offline, it admits itself locally. A C0 whose text
	/// is "5" selects 1v1 and any other value 2v2; terrain must parse as a TerrainNames value or
	/// Enum.Parse throws.
	/// </summary>
	void OnJoinedRoom() {
		Debug.Log("OnJoinedRoom");
		if(!PhotonNetwork.offlineMode) {
			PhotonNetwork.player.name = UserProfile.inst.UserAlias;
			MonoBehaviourSingleton<PhotonDataMgr>.inst.SetMyPlayerPhotonID(PhotonNetwork.player.ID.ToString());
			MonoBehaviourSingleton<PhotonDataMgr>.inst.SetMyPlayerViewID(AllocateViewID(false));
		}
		if(PhotonNetwork.offlineMode) {
			OnRequestJoinRoom(PhotonNetwork.player, MonoBehaviourSingleton<PhotonDataMgr>.inst.GetMyPlayerInfoString(), false);
		} else {
			if(PhotonNetwork.room!=null) {
				Debug.Log(PhotonNetwork.room.name);
				BeforeGameInfo.inst.GameMode = PhotonNetwork.room.customProperties["C0"].ToString()=="5" ? GameModes.PHOTON_VER_1V1 : GameModes.PHOTON_VER_2V2;
				terrainName = PhotonNetwork.room.customProperties["terrain"].ToString();
				Debug.Log("terrainName:"+terrainName);
				BeforeGameInfo.inst.TerrainName= (TerrainNames)Enum.Parse(typeof(TerrainNames),terrainName);
			}
			// This targets the master client, which is also this client when it created the room.
			View.RPC("OnRequestJoinRoom", PhotonTargets.MasterClient, PhotonNetwork.player, MonoBehaviourSingleton<PhotonDataMgr>.inst.GetMyPlayerInfoString(), false);
		}
		Debug.Log(PhotonNetwork.isMasterClient+"<<<<isMasterClient");
		// Only the master in auto-join runs the robot timer.
		if(PhotonNetwork.isMasterClient && autoJoinRoom) {
			StartCoroutine("Wait");
		}
	}

	/// <summary>
	/// The camp slot is freed first. For an admitted player: during Matching the id is recorded as
	/// disconnected, the disconnect is announced, the player is removed, and during waiting the
	/// room reopens with the ready tally cleared.
	/// </summary>
	void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) {
		Debug.Log("OnPhotonPlayerDisconnected : " + otherPlayer);
		if(otherPlayer == null) {
			Debug.LogError("OnPhotonPlayerDisconnected  photonPlayer is null, Something must wrong");
			return;
		}
		MonoBehaviourSingleton<PhotonDataMgr>.inst.RemoveFromCamps(otherPlayer.ID.ToString());

		if(MonoBehaviourSingleton<PhotonDataMgr>.inst.IsRealyPlayer(otherPlayer.ID.ToString())) { //如果在真实房间中，将其从真实房间中删除。其他情况则为用户还未加入房间
			var playerInfo = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRealyPlayerInfo(otherPlayer.ID.ToString());
			if(MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Matching) {
				MonoBehaviourSingleton<PhotonDataMgr>.inst.AddDisconnectedPlayer(playerInfo.id);
			}
			Messenger<string>.Broadcast("RemotePlayerDisconnect", playerInfo.id);

			MonoBehaviourSingleton<PhotonDataMgr>.inst.RemoveRealyPlayer(otherPlayer.ID.ToString());
			if(MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Waiting) {
				allReady = 0;
				SetRoom(true);
			}
		} else {
			Debug.Log("玩家并没有实际加入房间");
		}



		// During a match, a disconnect that leaves no opponent ends the PvP as a remote
		// disconnect; outside a match the UI is only refreshed.
		if(MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Matching) {
			bool hs = MonoBehaviourSingleton<PhotonDataMgr>.inst.HasOpponent();
			if(hs==false) { //表示匹配阶段对方断线了但已经计算到一半了
				if(PvpController.Exist) {
					PvpController.Inst.FinishPvpWithRemoteDisconnect(PvpResult.None);
				}
			} else {
			}
		} else {
			Messenger.Broadcast("PlayerInfoUpdate");
		}
	}

	/// <summary>
	/// A client that becomes master while waiting writes its own area range and profile into the
	/// room properties, so lobby filters and lists reflect the new host. C0 and C3 stay unchanged.
	/// It then clears the ready tally and restarts the robot timer.
	/// </summary>
	void OnMasterClientSwitched(PhotonPlayer newMasterClient) {
		var roomStatus = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus();
		if(newMasterClient == PhotonNetwork.player && roomStatus == RoomStatus.Waiting) {
			allReady = 0;
			var h = PhotonNetwork.room.customProperties;
			h["C1"] = minArea;
			h["C2"] = maxArea;
			h["alias"] = UserProfile.inst.UserAlias;
			h["avatar"] = UserProfile.inst.UserAvatar;
			h["level"] = UserProfile.inst.Level.ToString();
			PhotonNetwork.room.SetCustomProperties(h);
			if(autoJoinRoom) {
				StartCoroutine("Wait");
			}
		} 

		// A client not yet in the real player list while waiting runs OnJoinedRoom again to
		// request admission from the new master.
		if(roomStatus == RoomStatus.Waiting) {
			if(MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRealyPlayerInfo(PhotonNetwork.player.ID.ToString()) == null) {  // 原有的创建房间master client退出了，将下一个master client 包装起来
				OnJoinedRoom();
			}
		} else if(roomStatus == RoomStatus.Matching ) {
			if(newMasterClient == PhotonNetwork.player){
				Messenger.Broadcast("BecameMaster");
			}
		}



	}

	/// <summary>
	/// During a match with a PvpController, the local result is finished with "escape" when the
	/// device IP changed, or with an empty reason otherwise; without a controller only the
	/// reputation record is posted.
	/// </summary>
	void OnDisconnectedFromPhoton() {
		Debug.Log("OnDisconnectedFromPhoton");
		var roomStatus = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus();
		if(roomStatus == RoomStatus.Matching) {
			if(PvpController.Exist) {
				if(PVPFightRecordMgr.Inst.MyDeviceIpChanged) {
					MyDebug.Debug.Log("ip change!");
					StartCoroutine(PvpController.Inst.FinishPvpWithLocalDisconnect("escape")); // 各个参与联机对局的设备整理数据，上传（用户不会意识到）
				} else {
					StartCoroutine(PvpController.Inst.FinishPvpWithLocalDisconnect(String.Empty)); // 各个参与联机对局的设备整理数据，上传（用户不会意识到）
				}
			} else {
				MonoSingleton<PVPReputationRecordManager>.inst.PostRecord();
			}
		}


	}

	/// <summary>
	/// Relays lobby list changes to listeners, which can then call GetRoomList.
	/// </summary>
	public void OnReceivedRoomListUpdate() {
		Messenger.Broadcast("RoomListUpdated");
	}
	#endregion

	#region RPC Methods
	/// <summary>
	/// Online, it sends one RPC to each player who holds a camp, including this client, so
	/// connected but unadmitted players receive nothing. Offline, it invokes the method of that
	/// name by reflection, so the target must be a non-public instance method, as every RPC method
	/// here is.
	/// </summary>
	public void RPCToAll(string methodName, params object[] parameters) {
		if(!PhotonNetwork.offlineMode) {
			foreach(var t in PhotonNetwork.playerList) {
				if(MonoBehaviourSingleton<PhotonDataMgr>.inst.IsInCamp(t.ID.ToString())) {
					View.RPC(methodName, t, parameters);
				}
			}
		} else {
			var st = this.GetType();
			var theMethod = st.GetMethod(methodName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			MyDebug.Debug.Log("Invoke theMethod: " + theMethod);
			theMethod.Invoke(this, parameters);
		}
	}

	/// <summary>
	/// Runs on the master. Only real players reply, so in 2v2 with two players and two robots, two
	/// replies start the game; in lobby mode the tally never starts the game here.
	/// </summary>
	[RPC] 
	void ReadyToFight(PhotonPlayer photonPlayer) {
		Debug.Log(String.Format("{0} ReadyToFight", photonPlayer));
		allReady += 1;
		if(allReady == MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRealyPlayerCount() && autoJoinRoom) {
			StartGame();
		} else {

		}
	}
	/// <summary>
	/// Camps are replaced before the player list, so listeners see both updated before
	/// PlayerInfoUpdate fires.
	/// </summary>
	[RPC]
	void OnPlayerChanged(string realyPlayInfos_json, string allCamp_json) {
		Debug.Log("OnPlayerChanged :" + realyPlayInfos_json + "\n" + allCamp_json);
		
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetCampFromJson(allCamp_json);
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRealyPlayerInfos(realyPlayInfos_json);
		Messenger.Broadcast("PlayerInfoUpdate");
	}
	/// <summary>
	/// Receivers also clear their ready tally, because the robot roster changed.
	/// </summary>
	[RPC]
	void OnVirtualPlayerChanged(string virtualPlayInfos_json, string allCamp_json) {
		Debug.Log("OnVirtualPlayerChanged :" + virtualPlayInfos_json + "\n" + allCamp_json);
		allReady = 0;
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetCampFromJson(allCamp_json);
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetVirtualPlayerInfos(virtualPlayInfos_json);
		Messenger.Broadcast("PlayerInfoUpdate");
	}
	/// <summary>
	/// Each camp member reports readiness to the master; offline mode calls ReadyToFight directly,
	/// since there is no remote master.
	/// </summary>
	[RPC]
	void IsReadyToFight() {
		Debug.Log("IsReadyToFight");
		if(!PhotonNetwork.offlineMode) {
			View.RPC("ReadyToFight", PhotonTargets.MasterClient, PhotonNetwork.player);
		} else {
			ReadyToFight(PhotonNetwork.player);
		}
	}
	/// <summary>
	/// Camps, then the robot list, are replaced with the master's copies before the UI refresh.
	/// </summary>
	[RPC] 
	void OnAllowVirtualPlayerJoinRoom(string virtualPlayInfos_json, string allCamp_json) { // master 的gameserver 同意后，把该游戏服务器上的分配的机器人信息返回回来，
		Debug.Log("OnAllowVirtualPlayerJoinRoom :" + virtualPlayInfos_json);
		
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetCampFromJson(allCamp_json);
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetVirtualPlayerInfos(virtualPlayInfos_json);
		Messenger.Broadcast("PlayerInfoUpdate");
	}
	/// <summary>
	/// All three lists are replaced from the master; only the admitted player refreshes its own
	/// info from the new data.
	/// </summary>
	[RPC]  
	void OnAllowPlayerJoinRoom(PhotonPlayer photonPlayer, string realyPlayInfos_json, string virtualPlayInfos_json, string allCamp_json) {
		if(photonPlayer == null) {
			Debug.LogError("OnAllowPlayerJoinRoom  photonPlayer is null, Something must wrong");
			return;
		}
		Debug.Log("OnAllowMeJoinRoom :" + photonPlayer.ID);

		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetCampFromJson(allCamp_json);
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetVirtualPlayerInfos(virtualPlayInfos_json);
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRealyPlayerInfos(realyPlayInfos_json);
		if(photonPlayer.ID == PhotonNetwork.player.ID) {
			MonoBehaviourSingleton<PhotonDataMgr>.inst.RefreshMyPlayerInfo();
		}
		Messenger.Broadcast("PlayerInfoUpdate");
	}
	/// <summary>
	/// Admission runs on the master. A real request must name a player who is in the current player
	/// list, or it is ignored. The request then passes the busy guard, the open-and-not-full check
	/// and camp allocation; any failure kicks a real player and silently drops a robot.
	/// </summary>
	[RPC]
	void OnRequestJoinRoom(PhotonPlayer photonPlayer, string json, bool isRobot) {
		if(!isRobot) {
			if(photonPlayer == null) {
				UnityEngine.Debug.LogError("OnRequestJoinRoom PhotonPlay is Null");
				return;
			}
			bool isFind = false;
			for(int i = 0; i < PhotonNetwork.playerList.Length; i++) {
				if(PhotonNetwork.playerList[i] == photonPlayer) {
					isFind = true;
					break;
				}
			}
			if(!isFind) {
				UnityEngine.Debug.LogError("OnRequestJoinRoom PhotonPlay not in  playerList");
				return;
			}
		}

		Debug.Log("OnRequestJoinRoom : " + json);

		
		// 有机器人加入时，有可能使情况很复杂，也就是master client刚开始创建房间时，因为可能机器人加入，联网玩家就不能加入房间，所以需要queue
		if(queueToJoinRoom) {
			// A rejected robot is simply dropped; Wait tries again five seconds later.
			if(!isRobot) {
				ServerKickOutPlayer(photonPlayer.ID);
			}
			return;
		} 

		queueToJoinRoom = true;

		if(!JudgeCanJoin()) {
			if(!isRobot) {
				ServerKickOutPlayer(photonPlayer.ID);
			}
			queueToJoinRoom = false;
			return;
		}

		// 以下部分必须master client执行
		var playInfo = new PlayerInfo(json);
		// AllocateCamp returns Camps.NULL when no camp is free.
		playInfo.camp = MonoBehaviourSingleton<PhotonDataMgr>.inst.AllocateCamp(playInfo.photonId);
		// 当阵营已满时
		if(playInfo.camp == Camps.NULL) {
			if(!isRobot) {
				ServerKickOutPlayer(photonPlayer.ID);
			}
			queueToJoinRoom = false;
			return;
		}
		
		if(!isRobot) {
			MonoBehaviourSingleton<PhotonDataMgr>.inst.AddRealyPlayerInfo(playInfo);

			RPCToAll("OnAllowPlayerJoinRoom", photonPlayer, MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllRealyPlayerInfoJsonString(), MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllVirtualPlayerInfoJsonString(), MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCampsJsonString());
		} else {
			Debug.Log("OnVirtualRequestJoinRoom");
			MonoBehaviourSingleton<PhotonDataMgr>.inst.AddVirtualPlayerInfo(playInfo);
			RPCToAll("OnAllowVirtualPlayerJoinRoom", MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllVirtualPlayerInfoJsonString(), MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCampsJsonString());
		}
		queueToJoinRoom = false;
		// The last seat taken closes the room and starts the ready handshake with every camp
		// member.
		if(IsRoomFull()) {
			Debug.Log("Room is Full");
			SetRoom(false);
			RPCToAll("IsReadyToFight");
		}
	}

	/// <summary>
	/// Every other client receives this; only the one whose ID matches, and who is in a room, shows
	/// the kick message and leaves.
	/// </summary>
	[RPC]
	void KickOutBySever(int photonId) {
		Debug.Log("PhotonId:" + photonId + "  PhotonNetwork.player.ID:" + PhotonNetwork.player.ID);
		if(PhotonNetwork.inRoom && PhotonNetwork.player.ID == photonId) {
			Debug.Log("be kickout");
			Messenger.Broadcast("BeKickout");
			PhotonMatchingManager.inst.LeftRoom();
		}
	}

	/// <summary>
	/// Records -10 reputation at match start, stores the shared start time and closes the room.
	/// Matching status ends the Wait loop and changes how disconnects are handled; LoadLevel then
	/// waits for the countdown.
	/// </summary>
	[RPC]
	void Fight(double starttime) {
		Debug.Log("Fight");
		MonoSingleton<PVPReputationRecordManager>.inst.Record(-10);

		gameStartTime = starttime;

		SetRoom(false);
		MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRoomStatus(RoomStatus.Matching);
		StartCoroutine(LoadLevel());
	}
		#endregion


}
