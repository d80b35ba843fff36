/*
 * Tracks the units of a Photon battle and its clock. Construct, when a GameRoomMgr exists, loads
 * the room's terrain scene additively if it is not loaded yet and adds the mission controller that
 * matches the game mode. UnitJoinedBattlefield turns each data dictionary into a unit and files it
 * in AllUnits, AllPlayers and OtherUnits, which GetUnit, GetPlayerAgent and IsInWatching then
 * search linearly. GameTime runs on from the last time set from the server, LeftTime derives the
 * countdown from it, and CloseBattlefield stores it in GamePlayTime.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using Dravinix;

namespace Photon
{
	public partial class BattlefieldMgr : MonoSingleton<BattlefieldMgr>
	{
		[ShowInInspectorAttribute("", AttributeColor.DarkBlue, false)]
		public int GameTimeFromServer { get; private set; }

		[ShowInInspectorAttribute("", AttributeColor.DarkBlue, false)]
		public bool IsInWatching
		{
			get
			{
				// Watching applies only in a mode that allows it, during battle, once the local
				// player is dead with no lives left; it is then true if any other unit of the same
				// camp is alive or still has lives.
				if (GameModeHelper.ModeCanWatching(MonoSingletonAC<GameRoomMgr>.Inst.GameMode) && MonoSingletonAC<GameRoomMgr>.Inst.IsInBattle && Player != null && !Player.IsAlive && Player.LifeCount == 0)
				{
					bool isInWatching = false;
					foreach (Unit otherUnit in OtherUnits)
					{
						if (otherUnit.Camp == Player.Camp && (otherUnit.IsAlive || otherUnit.LifeCount > 0))
						{
							isInWatching = true;
							break;
						}
					}
					return isInWatching;
				}
				return false;
			}
		}

		public static bool IsGameOver
		{
			get
			{
				// Exist is checked first so that Inst is not read when there is no room manager.
				if (MonoSingletonAC<GameRoomMgr>.Exist() && MonoSingletonAC<GameRoomMgr>.Inst.GameClosed)
				{
					return true;
				}
				return false;
			}
		}

		private float _timeResetTime;

		[ShowInInspectorAttribute("", AttributeColor.DarkBlue, false)]
		public int GameTime
		{
			get
			{
				// The cast truncates before multiplying, so only whole elapsed seconds count:
				// server time 5000 plus 2.7 s elapsed gives 5000 + 2 * 1000 = 7000, and the value
				// steps by 1000.
				return GameTimeFromServer + (int)(Time.realtimeSinceStartup - _timeResetTime) * 1000;
			}
			set
			{
				GameTimeFromServer = value;
				// Setting a new server time restarts the elapsed count from now.
				_timeResetTime = Time.realtimeSinceStartup;
			}
		}

		[ShowInInspectorAttribute("", AttributeColor.DarkBlue, false)]
		public int GamePlayTime { get; private set; }

		[ShowInInspectorAttribute("", AttributeColor.DarkBlue, false)]
		public int LeftTime
		{
			get
			{
				if (MonoSingletonAC<GameRoomMgr>.Inst.MaxGameTime > 0)
				{
					// Example: MaxGameTime 300000, GameTime 250000 and, in overtime, OvertimeTime
					// 60000 give 110000; any negative result is clamped to 0.
					int remainingSeconds = MonoSingletonAC<GameRoomMgr>.Inst.MaxGameTime - GameTime + (InOvertime ? MonoSingletonAC<GameRoomMgr>.Inst.OvertimeTime : 0);
					return (remainingSeconds > 0) ? remainingSeconds : 0;
				}
				// -1 is returned when MaxGameTime is zero or negative.
				return -1;
			}
		}

		[InspectorReadOnly]
		public PlayerAgent Player;

		/// <summary>
		/// Holds every unit that is not IsMyself, remote PlayerAgents included; the capacity of 3
		/// is only an initial size.
		/// </summary>
		public List<Unit> OtherUnits = new List<Unit>(3);

		public List<Unit> AllUnits = new List<Unit>();

		public List<PlayerAgent> AllPlayers = new List<PlayerAgent>();

		[InspectorReadOnly]
		public bool InOvertime;

		[NonSerialized]
		public BaseOnlineMissionController GameController;

		protected override void Construct()
		{
			_timeResetTime = Time.realtimeSinceStartup;
			if (MonoSingletonAC<GameRoomMgr>.Exist())
			{
				string sceneName = MonoSingletonAC<GameRoomMgr>.Inst.TerrainName.ToString();
				if (!SceneManager.GetSceneByName(sceneName).isLoaded)
				{
					SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
				}
				// A mode not listed here leaves GameController null.
				switch (MonoSingletonAC<GameRoomMgr>.Inst.GameMode)
				{
				case GameMode.PHOTON_VER_1V1:
				case GameMode.PHOTON_VER_2V2:
				case GameMode.PHOTON_VER_3V3:
				case GameMode.PHOTON_VER_4V4:
				case GameMode.PHOTON_VER_5V5:
				case GameMode.PHOTON_PRACTICE_1V1:
				case GameMode.PHOTON_PRACTICE_2V2:
					GameController = base.gameObject.AddComponent<VersusController>();
					break;
				case GameMode.PHOTON_ACT_BDB:
					GameController = base.gameObject.AddComponent<BDBController>();
					break;
				case GameMode.PHOTON_ACT_CFB:
					GameController = base.gameObject.AddComponent<CFBController>();
					break;
				case GameMode.PHOTON_ACT_TSC:
					GameController = base.gameObject.AddComponent<TSCController>();
					break;
				case GameMode.PHOTON_ACT_SC:
					GameController = base.gameObject.AddComponent<SCController>();
					break;
				case GameMode.PHOTON_ACT_MELEE:
					GameController = base.gameObject.AddComponent<MeleeController>();
					break;
				case GameMode.PHOTON_FREE_FLIGHT:
					GameController = base.gameObject.AddComponent<FreeFlightController>();
					break;
				}
			}
		}

		public void UnitJoinedBattlefield(Dictionary<byte, object>[] datas)
		{
			foreach (Dictionary<byte, object> data in datas)
			{
				OnJoinedBattlefield(data);
			}
		}

		/// <summary>
		/// A joining unit gets its own object: a plane a PlayerAgent, any other unit an
		/// OffensiveUnit, named and filed by the data it came with. The local player's own agent
		/// is the Player: its plane (the first of its line-up) is built, and the player has joined.
		/// </summary>
		private void OnJoinedBattlefield(Dictionary<byte, object> data)
		{
			Dravinix.UnitType unitType = (Dravinix.UnitType)Convert.ToInt32(data[CloudMsgKey.UnitType]);
			GameObject obj = new GameObject();
			Unit unit = unitType == Dravinix.UnitType.Plane ? obj.AddComponent<PlayerAgent>() : obj.AddComponent<OffensiveUnit>();
			unit.Init(Convert.ToInt32(data[CloudMsgKey.ActorNr]), Convert.ToInt32(data[CloudMsgKey.HashCode]), (Camp)Convert.ToInt32(data[CloudMsgKey.Camp]), unitType, data);
			unit.UnitData = data;
			AddUnit(unit);
			if (unit.IsMyself && unit is PlayerAgent)
			{
				Player = (PlayerAgent)unit;
				GameObjectCreator.CreateLocalPlayerPlaneInOfflineMode(((int[])data[PlayerPropertiesKey.Planes])[0], NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Vector3.zero, Convert.ToInt32(data[CloudMsgKey.LifeCount]));
				MonoSingletonAC<GameRoomMgr>.Inst.OnJoinedBattlefield();
			}
		}

		private void AddUnit(Unit unit)
		{
			AllUnits.Add(unit);
			PlayerAgent plyr = unit as PlayerAgent;
			if (plyr != null)
			{
				AllPlayers.Add(plyr);
			}
			// A remote PlayerAgent lands in all three lists: AllUnits, AllPlayers and OtherUnits.
			if (!unit.IsMyself)
			{
				OtherUnits.Add(unit);
			}
		}

		public Unit GetUnit(int hashCode)
		{
			// A hash code of zero returns null without searching; GetPlayerAgent has no such
			// check.
			if (hashCode == 0)
			{
				return null;
			}
			foreach (Unit allUnit in AllUnits)
			{
				if (allUnit.HashCode == hashCode)
				{
					return allUnit;
				}
			}
			return null;
		}

		public PlayerAgent GetPlayerAgent(int hashCode)
		{
			foreach (PlayerAgent allPlayer in AllPlayers)
			{
				if (allPlayer.HashCode == hashCode)
				{
					return allPlayer;
				}
			}
			return null;
		}

		public void CloseBattlefield()
		{
			// GamePlayTime keeps the game time at the moment of closing, while GameTime itself
			// keeps running.
			GamePlayTime = GameTime;
		}

		public override void Release()
		{
		}
	}
}
