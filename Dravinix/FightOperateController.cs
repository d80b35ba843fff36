/*
 * Receives button presses and swipes for the player's plane and turns them into Messenger
 * broadcasts that other systems act on. SetPlayer must run before any swipe or camera switch,
 * because those read flyController, playerPlaneAction and secCamUtil. Each special-move sound
 * started here is recorded by clip ID. Those IDs are used to pause and resume the sounds on a
 * manual pause and to stop them when the player's unit is destroyed. Listeners are added in
 * Construct and removed in Release, and the GameOver message stops paused sounds from ever
 * resuming.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dravinix;

// FightOperateController has these responsibilities
// 1. Handle operate commands like cannon, missiles, speed and Climbout.
// 2. Turn swipe gestures into aerobatic moves and play their audio clips.
// 3. Switch between the main camera and the second camera.

public class FightOperateController : MonoSingletonAC<FightOperateController>
{
	private FlyController flyController;

	private SecondCameraUtil secCamUtil;

	/// <summary>
	/// Holds only the sources that were actually playing when a manual pause began. It is null
	/// until the first pause.
	/// </summary>
	private List<MyBaseAudioSource> audioListBeforPause;
	/// <summary>
	/// Maps a clip ID to the playing instance ID it returned. Playing the same move again
	/// overwrites the entry, so only the latest instance of each clip is paused or stopped; both
	/// rolls share one key.
	/// </summary>
	Dictionary<string, int> playSpecialClip = new Dictionary<string, int>();

	/// <summary>
	/// Recorded on every accepted swipe, before its direction is handled, and readable through
	/// SwipeSubHorizDir.
	/// </summary>
	private FingerGestures.SwipeDirection swipeSubHorizDir;
	public FingerGestures.SwipeDirection SwipeSubHorizDir {
		get { return swipeSubHorizDir; }
	}

	public PlayerPlaneAction playerPlaneAction { get; private set; }
	
	private bool isGameOver = false;

	protected override void Construct()
	{
		AddListener();
	}

	public override void Release()
	{
		RemoveListener();
	}

	public void SetPlayer ( GameObject player )
	{
		this.flyController = player.GetComponent<FlyController>();
		this.playerPlaneAction = player.GetComponent<PlayerPlaneAction>();
		playSpecialClip.Clear();
		this.isGameOver = false;

		{
			CameraManager camMgr = CameraManager.Inst;
			secCamUtil = camMgr.secCamera.GetComponent<SecondCameraUtil>();
			secCamUtil.Init(player.transform, camMgr.secCamera.transform);
		}
	}

	public void ShootingCannon()
	{
		if (TimeEx.IsPaused)
		{
			return;
		}
		Messenger<bool>.Broadcast("CannonPress", true, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	/// <summary>
	/// Unlike the press, the release is not blocked by a pause, so letting go during a pause still
	/// sends false.
	/// </summary>
	public void CancelShootingCannon()
	{
		Messenger<bool>.Broadcast("CannonPress", false, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	public void LaunchMissile()
	{
		if (TimeEx.IsPaused)
		{
			return;
		}

		// Missiles are refused only during the first 2 seconds of a playing entry animation; after
		// that they fire even while it plays.
		if (EnterAnimMgr.IsAnimPlaying && EnterAnimMgr.Inst.PlayedTime < 2f)
		{
			return;
		}
		// Each fire message is sent one frame later by a coroutine started by name, not in the
		// same call.
		this.StartCoroutine("LaunchMissileDelay");
	}

	public void LaunchDecoy()
	{
		if (TimeEx.IsPaused)
		{
			return;
		}
		this.StartCoroutine("LaunchDecoyDelay");
	}

	public void LaunchMissileGr()
	{
		if (TimeEx.IsPaused)
		{
			return;
		}
		this.StartCoroutine("LaunchMissileGrDelay");
	}

	/// <summary>
	/// Both press and release of the speed controls are ignored while any entry animation plays.
	/// </summary>
	public void SpeedingUp()
	{
		if (EnterAnimMgr.IsAnimPlaying)
			return;
		Messenger<bool>.Broadcast("UpSpeedAction", true, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	public void CanncelSpeedingUp()
	{
		if (EnterAnimMgr.IsAnimPlaying)
			return;
		Messenger<bool>.Broadcast("UpSpeedAction", false, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	public void SpeedingDown()
	{
		if (EnterAnimMgr.IsAnimPlaying)
			return;
		Messenger<bool>.Broadcast("DownSpeedAction", true, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	public void CancelSpeedingDown()
	{
		if (EnterAnimMgr.IsAnimPlaying)
			return;
		Messenger<bool>.Broadcast("DownSpeedAction", false, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	public void Dfm()
	{
		if (EnterAnimMgr.IsAnimPlaying)
			return;
		Messenger.Broadcast("DfmBtn");
	}
	// Command ends

	private IEnumerator LaunchMissileDelay()
	{
		yield return null;
		Messenger.Broadcast("MissileFire1");
	}

	private IEnumerator LaunchMissileGrDelay()
	{
		yield return null;
		Messenger.Broadcast("MissileFire2");
	}

	private IEnumerator LaunchDecoyDelay()
	{
		yield return null;
		Messenger.Broadcast("DecoyFire");
	}

	public void SwitchCamera()
	{
		CameraManager camManager = CameraManager.Inst;

		// Only a toggle between the main and second camera is allowed. Any other active camera, or
		// an aerobatic move in progress, leaves the camera unchanged.
		if (!camManager.IsCurCam(CameraType.MainCam) && !camManager.IsCurCam(CameraType.SecCam))
		{
			return;
		}
		if (this.flyController.isAerobatic) {
			return;
		}
		if (camManager.IsCurCam(CameraType.MainCam))
		{
			camManager.ChangToCamera(camManager.secCamera);
		}
		else
		{
			camManager.ChangToCamera(camManager.mainCamera);
		}
		Messenger.Broadcast("MSG_SwitchCamera");
	}

	void AddListener()
	{
		Messenger<UnitManager>.AddListener("UnitDestroy", OnUnitDestroy);
		Messenger<bool>.AddListener("ManualPauseGame", OnManualPauseGame);
		Messenger.AddListener("GameOver", OnGameOver);
	}
	
	void RemoveListener() {
		Messenger<UnitManager>.RemoveListener("UnitDestroy", OnUnitDestroy);
		Messenger<bool>.RemoveListener("ManualPauseGame", OnManualPauseGame);
		Messenger.RemoveListener("GameOver", OnGameOver);
	}
	void OnGameOver ()
	{
		if (null != audioListBeforPause)
		{
			audioListBeforPause.Clear();
		}
		isGameOver = true;
	}

	void OnUnitDestroy(UnitManager unitManager)
	{
		if (!unitManager.IsCurrentPlayer)
		{
			return;
		}
		StopSpecialMoveAudioClip();
	}

	void OnManualPauseGame(bool paused)
	{
		if (paused)
		{
			List<int> sources = new List<int>();
			sources.AddRange(playSpecialClip.Values);
			audioListBeforPause = UnitsAudioHelper.GetAudioSourceList(sources);

			if (null != audioListBeforPause)
			{
				// The index moves on only when a source is kept. Removing at i shifts the next
				// item into slot i, so after the loop the list holds exactly the sources this
				// pause stopped.
				for (int i = 0 ; i < audioListBeforPause.Count ; )
				{
					MyBaseAudioSource src = audioListBeforPause[i];
					if (null != src && null != src.audioSource && src.audioSource.isPlaying)
					{
						src.audioSource.Pause();
						i ++;
					}
					else
					{
						audioListBeforPause.RemoveAt(i);
					}
				}
			}
		}
		else
		{
			if (null != audioListBeforPause)
			{
				// After GameOver the paused sounds are dropped rather than resumed. The list is
				// cleared either way, so a second unpause does nothing.
				if (!isGameOver)
				{
					foreach (MyBaseAudioSource ele in audioListBeforPause)
					{
						if (null != ele && null != ele.audioSource)
							ele.audioSource.Play();
					}
				}
				audioListBeforPause.Clear();
			}
		}
	}

	////Gesture Control
	public void FingerSwipe(PresentSwipeGesture gesture) {
		if (BattleContext.Player == null || MonoSingleton<BattleManager>.Inst.IsInMovie) return;
		if (EnterAnimMgr.IsAnimPlaying) return;
		if (this.flyController.isAerobatic || this.flyController.pilotSystem.isAutoPiloting) return;

		// A time scale below 1, from slow motion or a pause, blocks all swipe moves.
		if (Time.timeScale < 1.0f) return;

		Vector2 point = gesture.StartPosition; //Get beginning position
		FingerGestures.SwipeDirection direction = gesture.Direction; //Gets the direction of the swipe (up, down, left, right, or none)
		
		if (flyController != null && flyController.isAerobatic) return;

		this.swipeSubHorizDir = gesture.SubHorizDirection;

		// Up maps to climbout, down to back roll, and left or right with their diagonals to the
		// matching roll. Any other direction does nothing. Each move first checks
		// playerPlaneAction's energy test, and a failed test shows the out-of-energy tip and
		// energy animation instead.
		if (direction == FingerGestures.SwipeDirection.Up)
		{
			if (playerPlaneAction.EnoughEnergyToClimbout())
			{
				Climbout();
			}
			else
			{
				WarnEnergyNotEnough();
			}
		}
		else if (direction == FingerGestures.SwipeDirection.Down)
		{
			if (playerPlaneAction.EnoughEnergyToBackRoll())
			{
				BackRoll();
			}
			else
			{
				WarnEnergyNotEnough();
			}
		}
		else if (direction == FingerGestures.SwipeDirection.Left
			|| direction == FingerGestures.SwipeDirection.LowerLeftDiagonal
			|| direction == FingerGestures.SwipeDirection.UpperLeftDiagonal)
		{
			if (playerPlaneAction.EnoughEnergyToHoriRoll())
			{
				HoriRollLeft();
			}
			else
			{
				WarnEnergyNotEnough();
			}
		}
		else if (direction == FingerGestures.SwipeDirection.Right
			|| direction == FingerGestures.SwipeDirection.LowerRightDiagonal
			|| direction == FingerGestures.SwipeDirection.UpperRightDiagonal)
		{
			if (playerPlaneAction.EnoughEnergyToHoriRoll())
			{
				HoriRollRight();
			}
			else
			{
				WarnEnergyNotEnough();
			}
		} 
	}

	public void Climbout()
	{
		BrocastStartAerobaticMsg(AerobaticType.Climbout);
		PlaySpecialMoveAudioClip("SpecialMove_Climbout");
	}

	public void BackRoll()
	{
		BrocastStartAerobaticMsg(AerobaticType.FlipFlop);
		PlaySpecialMoveAudioClip("SpecialMove_BackRoll1");
	}

	public void HoriRollLeft()
	{
		BrocastStartAerobaticMsg(AerobaticType.RollLeft);
		PlaySpecialMoveAudioClip("SpecialMove_HoriRoll");
	}

	public void HoriRollRight()
	{
		BrocastStartAerobaticMsg(AerobaticType.RollRight);
		PlaySpecialMoveAudioClip("SpecialMove_HoriRoll");
	}

	void BrocastStartAerobaticMsg (AerobaticType aType)
	{
		// An active DFM state is ended by sending DfmExit before the aerobatic start message.
		if (DFMStateMachine.dfmStateEnum != DfmStateEnum.None)
		{
			Messenger.Broadcast("DfmExit");
		}
		Messenger<AerobaticType>.Broadcast("StartAerobatic", aType);
	}

	void WarnEnergyNotEnough()
	{
		TextManager.Inst.ShowDFMTip(LanguageManager.GetValue("OutOfEnergy"));
		BattleUIAgent.Inst.EnableEnergyAnim(true);
	}

	public void PlaySpecialMoveAudioClip (string clipID)
	{
		int playingID = UnitsAudioHelper.PlayClip(clipID, playerPlaneAction.transform);
		// The returned ID is kept so OnManualPauseGame and StopSpecialMoveAudioClip can find this
		// instance later.
		playSpecialClip[clipID] = playingID;
	}

	private void StopSpecialMoveAudioClip()
	{
		// Called when the current player's unit is destroyed. It stops every tracked clip and
		// forgets them all.
		foreach (var ele in playSpecialClip)
		{
			int id = ele.Value;
			UnitsAudioHelper.StopClip(id);
		}
		playSpecialClip.Clear();
	}
	// Gesture Control ends
}
