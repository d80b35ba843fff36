/*
 * Runs the fight tutorial as a state machine over FightTutorialState. Start spawns the player,
 * starts the fight timer and enters s00_Init. EnterState records curFTState, broadcasts
 * "FTEnterState" and does that state's setup, such as dialogs that pause time, HUD visibility or
 * timed completion. CompleteState logs an analytics step and enters the next state. States advance
 * through delayed completions, dialog taps, sustained tilt checks in Update, and Messenger events
 * for firing, aerobatics, unit destruction and recalibration. The order is not numeric: s05 goes
 * to s07, and s11 goes to s17 and then back to s12.
 */
using UnityEngine;

namespace Dravinix
{
	public partial class TutorialController : MonoSingleton<TutorialController>
	{
		public static FightTutorialState CurFTState
		{
			get
			{
				// With no live instance, the property reports s00_Init instead of touching Inst.
				if (!MonoSingleton<TutorialController>.Exist())
				{
					return FightTutorialState.s00_Init;
				}
				return MonoSingleton<TutorialController>.Inst.curFTState;
			}
		}

		protected override void Construct()
		{
		}

		public override void Release()
		{
			// Undoes the subscriptions made in Start, so handlers are not left registered once
			// this instance is released.
			RemoveListener();
		}

		private FightTutorialState curFTState;

		private FightTutorialState delayFTState;

		private Transform HudPage;

		private float tiltSustain;

		/// <summary>
		/// 开始流程
		/// </summary>
		private System.Collections.IEnumerator Start()
		{
			AddListener();
			MissionStart();

			MonoSingletonAC<FadeControl>.Inst.ToTransparent();

			EnterState(FightTutorialState.s00_Init);

			yield return null;
		}

		private void Update()
		{
			// A tilt counts only while acceleration y stays at or beyond 0.0001 in the required
			// direction for more than 3 s in a row. A single frame outside that range resets
			// tiltSustain to 0.
			if (curFTState == FightTutorialState.s04_LeftTilt)
			{
				Vector2 currentAcceleration = FlightAcceleration.currentAcceleration;
				if (currentAcceleration.y < 0f)
				{
					Vector2 currentAcceleration2 = FlightAcceleration.currentAcceleration;
					if (!(Mathf.Abs(currentAcceleration2.y) < 0.0001f))
					{
						tiltSustain += Time.deltaTime;
						if (tiltSustain > 3f)
						{
							// Entering the next state resets tiltSustain in EnterState, so the
							// right-tilt check starts from zero.
							CompleteState(curFTState);
						}
						return;
					}
				}
				tiltSustain = 0f;
			}
			else
			{
				if (curFTState != FightTutorialState.s05_RightTilt)
				{
					return;
				}
				Vector2 currentAcceleration3 = FlightAcceleration.currentAcceleration;
				if (currentAcceleration3.y > 0f)
				{
					Vector2 currentAcceleration4 = FlightAcceleration.currentAcceleration;
					if (!(Mathf.Abs(currentAcceleration4.y) < 0.0001f))
					{
						tiltSustain += Time.deltaTime;
						if (tiltSustain > 3f)
						{
							CompleteState(curFTState);
						}
						return;
					}
				}
				tiltSustain = 0f;
			}
		}

		private void EnterState(FightTutorialState _state)
		{
			curFTState = _state;
			Messenger<FightTutorialState>.Broadcast("FTEnterState", _state);
			switch (_state)
			{
			case FightTutorialState.s00_Init:
				// CompleteStateDelay receives the state just assigned, so the timer completes s00
				// even though InitUI runs after it is scheduled.
				CompleteStateDelay(curFTState, 3f);
				InitUI();
				break;
			case FightTutorialState.s01_DialogWelcome:
				// The welcome dialog moves on only through OnTapContinue, which completes whatever
				// state is current when it is tapped.
				VelviVo.ConfirmPage.Show(string.Empty, LanguageManager.GetValue("tHint_welcomeFightNoChinese"), "RESUME", OnTapContinue, true, false, PageParam.Hash("pageName", "Tutorial_ConfirmDialog"));
				TimeEx.PauseTime();
				break;
			case FightTutorialState.s02_Calibrate:
				// Calibration completes in OnRecalibate, which also closes this popup.
				PageMgr.ShowPopPage("PopPage_Calibrate", null);
				break;
			case FightTutorialState.s03_DialogCompleteCalibrate:
				VelviVo.ConfirmPage.Show(string.Empty, LocalizeUtils.GetTutorialHint(TutorialHint.calibrateCompleted), "RESUME", delegate
				{
					// A zero delay still goes through Invoke, so completion happens after the
					// dialog callback returns rather than inside it.
					CompleteStateDelay(curFTState, 0f);
					GA.GameAnalysis.GA_TutorialStep("完成校准点击继续", 1);
				}, true, false, PageParam.Hash("pageName", "Tutorial_ConfirmDialog"));
				TimeEx.PauseTime();
				break;
			case FightTutorialState.s04_LeftTilt:
				// Each path shown here also re-enables any parents that InitUI hid, through
				// EnsureParentVisible.
				VisibleUI(HudPage, "TopRight/PosAdapter/Map", true);
				VisibleUI(HudPage, "TopRight/PosAdapter/Settings", true);
				VisibleUI(HudPage, "TopRight/PosAdapter/Rec", false);
				VisibleUI(HudPage, "TopRight/PosAdapter/Cam", false);
				VisibleUI(HudPage, "TopRight/PosAdapter/SubMenus", false);
				VisibleUI(HudPage, "TopRight/PosAdapter/Commands", false);
				PageMgr.ShowPopPage("FightTutorialPage", null);
				tiltSustain = 0f;
				break;
			case FightTutorialState.s05_RightTilt:
				tiltSustain = 0f;
				break;
			case FightTutorialState.s06_DialogCompleteTilt:
				// CompleteState here moves s05 straight to s07, and its s06 case does nothing, so
				// this timer has no further effect.
				CompleteStateDelay(curFTState, 2f);
				break;
			case FightTutorialState.s07_FireMissile:
				VisibleUI(HudPage, "Right/PosAdapter/Missile", true);
				VisibleUI(HudPage, "Right/PosAdapter/Cannon", false);
				break;
			case FightTutorialState.s08_FireCannon:
				VisibleUI(HudPage, "Right/PosAdapter/Cannon", true);
				break;
			case FightTutorialState.s09_DialogRoll:
				CompleteStateDelay(curFTState, 4f);
				break;
			case FightTutorialState.s12_DialogCompleteRoll:
				CompleteStateDelay(curFTState, 3f);
				break;
			case FightTutorialState.s13_DialogFindEnemy:
				VisibleUI(HudPage, "AccBtns", true);
				// The spawned enemy is what s14 waits on: its destruction reaches OnUnitDestroy,
				// which schedules the completion.
				CreateNPC();
				CompleteStateDelay(curFTState, 3f);
				break;
			case FightTutorialState.s15_DialogCompleteDestroyEnemy:
				CompleteStateDelay(curFTState, 2f);
				break;
			case FightTutorialState.s16_DialogCompleteFight:
				PageMgr.Hide("FightTutorialPage");
				InitUI();
				// HUD children are hidden again by InitUI before the final dialog. A replay
				// through OnTapRestart depends on s04 showing them again.
				MonoSingletonAC<TutorialMgr>.Inst.CompleteStage(TutorialStage.LearnFight, true);
				VelviVo.ConfirmPage.Show(string.Empty, LocalizeUtils.GetTutorialHint(TutorialHint.fightCompleted), "PlayAgain", OnTapRestart, "MENU", OnTapReturnHangar, true, false, PageParam.Hash("pageName", "Tutorial_ConfirmDialog"));
				MonoSingleton<BGMController>.Inst.FadeOut();
				TimeEx.PauseTime();
				break;
			}
		}

		private void CompleteState(FightTutorialState _state)
		{
			switch (_state)
			{
			case FightTutorialState.s00_Init:
				GA.GameAnalysis.GA_TutorialStep("开始教程", 1);
				EnterState(FightTutorialState.s01_DialogWelcome);
				break;
			case FightTutorialState.s01_DialogWelcome:
				GA.GameAnalysis.GA_TutorialStep("欢迎弹窗", 1);
				TimeEx.ResumeTime();
				EnterState(FightTutorialState.s02_Calibrate);
				break;
			case FightTutorialState.s02_Calibrate:
				GA.GameAnalysis.GA_TutorialStep("完成校准", 1);
				EnterState(FightTutorialState.s03_DialogCompleteCalibrate);
				break;
			case FightTutorialState.s03_DialogCompleteCalibrate:
				TimeEx.ResumeTime();
				EnterState(FightTutorialState.s04_LeftTilt);
				break;
			case FightTutorialState.s04_LeftTilt:
				GA.GameAnalysis.GA_TutorialStep("操控飞机向左飞行", 1);
				EnterState(FightTutorialState.s05_RightTilt);
				break;
			case FightTutorialState.s05_RightTilt:
				GA.GameAnalysis.GA_TutorialStep("操控飞机向右飞行", 1);
				// Skips s06_DialogCompleteTilt.
				EnterState(FightTutorialState.s07_FireMissile);
				break;
			case FightTutorialState.s06_DialogCompleteTilt:
				break;
			case FightTutorialState.s07_FireMissile:
				GA.GameAnalysis.GA_TutorialStep("发射导弹", 1);
				EnterState(FightTutorialState.s08_FireCannon);
				break;
			case FightTutorialState.s08_FireCannon:
				GA.GameAnalysis.GA_TutorialStep("发射机炮", 1);
				EnterState(FightTutorialState.s09_DialogRoll);
				break;
			case FightTutorialState.s09_DialogRoll:
				EnterState(FightTutorialState.s10_LeftRoll);
				break;
			case FightTutorialState.s10_LeftRoll:
				GA.GameAnalysis.GA_TutorialStep("向左横滚机动", 1);
				EnterState(FightTutorialState.s11_RightRoll);
				break;
			case FightTutorialState.s11_RightRoll:
				GA.GameAnalysis.GA_TutorialStep("向右横滚机动", 1);
				// The down roll runs after the right roll and then returns to s12, so the
				// numbering is not the order of play.
				EnterState(FightTutorialState.s17_DownRoll);
				break;
			case FightTutorialState.s12_DialogCompleteRoll:
				EnterState(FightTutorialState.s13_DialogFindEnemy);
				break;
			case FightTutorialState.s13_DialogFindEnemy:
				EnterState(FightTutorialState.s14_DialogDestroyEnemy);
				break;
			case FightTutorialState.s14_DialogDestroyEnemy:
				GA.GameAnalysis.GA_TutorialStep("击落敌机", 1);
				EnterState(FightTutorialState.s15_DialogCompleteDestroyEnemy);
				break;
			case FightTutorialState.s15_DialogCompleteDestroyEnemy:
				EnterState(FightTutorialState.s16_DialogCompleteFight);
				break;
			case FightTutorialState.s16_DialogCompleteFight:
				break;
			case FightTutorialState.s17_DownRoll:
				GA.GameAnalysis.GA_TutorialStep("向下后滚翻", 1);
				EnterState(FightTutorialState.s12_DialogCompleteRoll);
				break;
			}
		}

		private void CompleteStateDelay(FightTutorialState _state, float _delay)
		{
			delayFTState = _state;
			// Only one delayed completion can be pending. A new call drops the previous one, and
			// delayFTState keeps the state passed in, not whatever is current when the timer
			// fires.
			CancelInvoke("DoDelayCompleteState");
			Invoke("DoDelayCompleteState", _delay);
		}

		private bool IsDelayingComplete(FightTutorialState _state)
		{
			// Lets event handlers ignore repeated triggers. Three missile shots within 4 s
			// schedule a single completion, instead of each shot restarting the timer.
			if (delayFTState == _state && IsInvoking("DoDelayCompleteState"))
			{
				return true;
			}
			return false;
		}

		private void DoDelayCompleteState()
		{
			// Called through Invoke by its string name, so renaming this method would silently
			// stop every delayed completion.
			CompleteState(delayFTState);
		}

		private void AddListener()
		{
			Messenger<UnitManager>.AddListener("UnitDestroy", OnUnitDestroy);
			Messenger<int>.AddListener("PlayerFireCannon", OnPlayerFireCannon);
			Messenger<int>.AddListener("PlayerFireMissile", OnPlayerFireMissile);
			Messenger<AerobaticType>.AddListener("StartAerobatic", OnStartAerobatic);
			Messenger.AddListener("Recalibrate", OnRecalibate);
			// Surrendering takes the same exit path as the MENU button in the final dialog.
			Messenger.AddListener("Surrender", OnTapReturnHangar);
		}

		private void RemoveListener()
		{
			Messenger<UnitManager>.RemoveListener("UnitDestroy", OnUnitDestroy);
			Messenger<int>.RemoveListener("PlayerFireCannon", OnPlayerFireCannon);
			Messenger<int>.RemoveListener("PlayerFireMissile", OnPlayerFireMissile);
			Messenger<AerobaticType>.RemoveListener("StartAerobatic", OnStartAerobatic);
			Messenger.RemoveListener("Recalibrate", OnRecalibate);
			Messenger.RemoveListener("Surrender", OnTapReturnHangar);
		}

		private void OnTapContinue()
		{
			GA.GameAnalysis.GA_TutorialStep("点击继续", 1);
			CompleteState(curFTState);
		}

		private void OnTapRestart()
		{
			TimeEx.ResumeTime();
			PageMgr.Hide("Tutorial_ConfirmDialog");
			GA.GameAnalysis.GA_TutorialStep("点击再玩一次", 1);
			MonoSingleton<BGMController>.Inst.PlayInGameMusic();
			// Restarting goes back to calibration and skips the welcome dialog and s00.
			EnterState(FightTutorialState.s02_Calibrate);
		}

		private void OnTapReturnHangar()
		{
			TimeEx.ResumeTime();
			MonoSingletonAC<TutorialMgr>.Inst.StopWork();
			BattleContext.GameMode = GameMode.NULL;
			MonoSingletonAC<TutorialMgr>.Inst.RestoreSelectPlaneAfterTutorial();
			GA.GameAnalysis.GA_TutorialStep("点击返回机库", 1);
			Utils.LoadToHangar();
		}

		private void OnUnitDestroy(UnitManager unitManager)
		{
			// When the player is destroyed, the screen fades and the plane respawns after 3 s. Any
			// other unit's destruction schedules completion of the current state after 2 s, which
			// advances s14 to s15.
			if (unitManager.IsCurrentPlayer)
			{
				Invoke("CreatePlayerPlane", 3f);
				MonoSingletonAC<FadeControl>.Inst.FadeoutThenFadein(2.5f);
			}
			else
			{
				CompleteStateDelay(curFTState, 2f);
			}
		}

		private void OnPlayerFireCannon(int cannonId)
		{
			if (curFTState == FightTutorialState.s08_FireCannon && !IsDelayingComplete(curFTState))
			{
				CompleteStateDelay(curFTState, 4f);
			}
		}

		private void OnPlayerFireMissile(int missileId)
		{
			if (curFTState == FightTutorialState.s07_FireMissile && !IsDelayingComplete(curFTState))
			{
				CompleteStateDelay(curFTState, 4f);
			}
		}

		private void OnStartAerobatic(AerobaticType aerobaticType)
		{
			if (curFTState == FightTutorialState.s10_LeftRoll)
			{
				if (aerobaticType == AerobaticType.RollLeft && !IsDelayingComplete(curFTState))
				{
					CompleteStateDelay(curFTState, 5f);
				}
			}
			else if (curFTState == FightTutorialState.s11_RightRoll)
			{
				if (aerobaticType == AerobaticType.RollRight && !IsDelayingComplete(curFTState))
				{
					CompleteStateDelay(curFTState, 5f);
				}
			}
			else if (curFTState == FightTutorialState.s17_DownRoll && aerobaticType == AerobaticType.FlipFlop && !IsDelayingComplete(curFTState))
			{
				CompleteStateDelay(curFTState, 5f);
			}
		}

		private void OnRecalibate()
		{
			if (curFTState == FightTutorialState.s02_Calibrate)
			{
				CompleteStateDelay(curFTState, 1f);
			}
			// The popup is hidden on every recalibration, but only s02 counts it as progress.
			PageMgr.Hide("PopPage_Calibrate");
		}

		private void MissionStart()
		{
			CreatePlayerPlane();
			FightTimeMgr.Inst.Timing();
		}

		private void InitUI()
		{
			// The HUDPage lookup is cached after the first success, so later calls only walk its
			// children.
			if (HudPage == null && PageMgr.UIParent != null)
			{
				HudPage = PageMgr.UIParent.Find("HUDPage");
			}
			if (HudPage != null)
			{
				foreach (Transform item in HudPage)
				{
					// Only "Center" stays visible among HUDPage's direct children. Deeper children
					// keep their own active flags and reappear when VisibleUI re-enables their
					// parent.
					if (item.name != "Center")
					{
						item.gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Shows or hides the HUD part at path under root; a shown part also shows the parents that
		/// InitUI hid.
		/// </summary>
		private void VisibleUI(Transform root, string path, bool visible)
		{
			Transform trans = root != null ? root.Find(path) : null;
			if (trans == null)
			{
				return;
			}
			trans.gameObject.SetActive(visible);
			EnsureParentVisible(trans);
		}

		private void EnsureParentVisible(Transform trans)
		{
			// Stops for a hidden node, so hiding a part never activates its parents.
			if (trans == null || !trans.gameObject.activeSelf || trans.parent == null)
			{
				return;
			}
			if (trans.parent.gameObject.activeInHierarchy)
			{
				return;
			}
			// Walks upward until a parent is already active in the hierarchy. For
			// "TopRight/PosAdapter/Map" after InitUI, it activates PosAdapter and then TopRight,
			// and stops at HUDPage.
			trans.parent.gameObject.SetActive(true);
			EnsureParentVisible(trans.parent);
		}

		private void CreatePlayerPlane()
		{
			int tutorialPlane = MonoSingletonAC<TutorialMgr>.Inst.GetTutorialPlane();
			GameObjectCreator.CreateLocalPlayerPlaneInOfflineMode(tutorialPlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Vector3.zero, 1);
		}

		private void CreateNPC()
		{
			NpcUnitCreateInfo npcUnitCreateInfo = new NpcUnitCreateInfo();
			npcUnitCreateInfo.hashCode = HashCodeMgr.GetHashCode();
			npcUnitCreateInfo.unitType = UnitType.Plane;
			npcUnitCreateInfo.aiID = MonoSingletonAC<TutorialMgr>.Inst.GetNPCLevel();
			AIPlaneAttr aIPlaneAttr = CfgDataCollection.GetAIPlaneAttrCfgData(true).GetAIPlaneAttr(npcUnitCreateInfo.aiID);
			npcUnitCreateInfo.unitId = aIPlaneAttr.GetPlaneId();
			npcUnitCreateInfo.camp = Camp.Red;
			// The enemy spawns at the birth point found for the player's position, shifted by a
			// random 0 to 300 on x and z, and is turned to face the player.
			npcUnitCreateInfo.position = NpcBirthPointMgr.GetClosetPostion(BattleContext.PlayerPosition, 2000f) + new Vector3(Random.value * 300f, 0f, Random.value * 300f);
			npcUnitCreateInfo.rotation = Quaternion.LookRotation(BattleContext.PlayerPosition - npcUnitCreateInfo.position);
			GameObjectCreator.CreateOfflineNpcUnit(npcUnitCreateInfo);
		}
	}
}
