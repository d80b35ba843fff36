/*
 * Runs the end-of-battle sequence. FinishGame snapshots the plane-unlock state and starts two
 * coroutines side by side: one pauses game time after three real seconds, and the other hides the
 * HUD and pop pages, fades the music and shows a result banner. That second coroutine then shows
 * the game-over page for the current mode, posts the result or requests the profile, waits for the
 * page animation, and finally waits on plane-unlock and level-up pages. Every wait uses real time
 * or frame yields, so the sequence keeps running after time is paused. IsWaitingPageFinish marks
 * the final waiting window, and hasPlaneUnlock is polled until it is cleared.
 */
using UnityEngine;
using System.Collections;

namespace Dravinix
{

	public class FightFinishPageController : MonoSingletonAC<FightFinishPageController>
	{
		/// <summary>
		/// Only this class sets this. It is false before ShowOverPage reaches its page-choosing
		/// stage and false again after the level-up wait ends.
		/// </summary>
		public bool IsWaitingPageFinish { get; private set; }

		public bool hasPlaneUnlock;

		public FightFinishPageController()
		{
			IsWaitingPageFinish = false;
		}

		protected override void Construct()
		{
		}

		public override void Release()
		{
		}

		public void FinishGame()
		{
			// The snapshot is taken at the very start, before PostGameResult or the profile
			// request later in ShowOverPage.
			VelviVo.PopPage_PlaneUnlock.TakeSnapshot();

			// Both coroutines run concurrently. Time is paused at about 3 s, while ShowOverPage is
			// past its 2 s wait by then, which is why it never uses scaled-time waits.
			StartCoroutine(PauseTimeDelay());
			StartCoroutine(ShowOverPage());
		}

		private IEnumerator PauseTimeDelay()
		{
			yield return Yielders.GetWaitForSecondsRealtime(3f);
			TimeEx.PauseTime();
		}

		private void ShowGameResultBanner()
		{
			// txt stays null, and no banner is shown, when offline play has a battle status that
			// is not BattleStatus_Offline. Survival always says game over; other offline modes
			// pick a win or fail text.
			string txt = null;
			if (!BattleContext.IsOnlineMode)
			{
				BattleStatus_Offline openStatus = BattleStatusMgr.BattleStatus as BattleStatus_Offline;
				if (openStatus != null)
				{
					bool playerWin = (openStatus.gameResult == GameResult.Win);
					if (BattleContext.GameMode == GameMode.SURVIVAL)
					{
						txt = LanguageManager.GetValue("GAMEOVER");
					}
					else if (BattleContext.GameMode == GameMode.LABS_NAVAL_BATTLE)
					{
						txt = playerWin ? LanguageManager.GetValue("Result_MissionComplete") : LanguageManager.GetValue("Result_MissionFailed");
					}
					else
					{
						txt = playerWin ? LanguageManager.GetValue("Result_CareerComplete") : LanguageManager.GetValue("Result_CareerFailed");
					}
				}
			}
			else
			{
				txt = LanguageManager.GetValue("MatchFinished");
			}
			if (txt != null)
			{
				var animPage = PageMgr.ShowPopPage("PopPage_GameOverAnimPage", PageParam.Hash("txt", txt)) as VelviVo.PopPage_GameOverAnimPage;
				// The banner closes itself after 1 real second, but only if it is still shown.
				MonoSingletonAC<Invoker>.Inst.InvokeDelayRealTime(() => {
					if (animPage != null && animPage.Shown)
					{
						animPage.OnTapClose();
					}
				}, 1f, 0);
			}	
		}

		private void StopScreenRecord()
		{
			if (Everyplay.IsRecording())
			{
				Everyplay.StopRecording();
			}
		}

		private IEnumerator ShowOverPage()
		{
			MonoSingleton<BattleUIAgent>.Inst.GameOver();
			BattleUIAgent.BringOutHUD();
			PageMgr.HideAllPopPage();
			BGMController.Inst.FadeOut();

			Messenger<bool>.Broadcast("TurnInGameAudio", false);
			ShowGameResultBanner();

			// Delay for show game over txt
			yield return Yielders.GetWaitForSecondsRealtime(2f);

			StopScreenRecord();
			FadeControl.Inst.SetToTransparent();
			// SetOverPageReady runs 1 real second after the screen fade is cleared.
			RealTimeInvoker.InvokeDelay(this.SetOverPageReady, 1f);

			// Stays true from here until the result posting, the unlock pages and the level-up
			// page have all finished.
			IsWaitingPageFinish = true;

			GameMode gameMode = BattleContext.GameMode;
			VelviVo.GameOver_Base gameOverPage = null;
			// Modes not listed leave gameOverPage null. The animation wait is then skipped and
			// only the fixed halt below applies.
			switch (gameMode)
			{
			case GameMode.PHOTON_VER_1V1:
			case GameMode.PHOTON_VER_2V2:
			case GameMode.PHOTON_VER_3V3:
			case GameMode.PHOTON_VER_4V4:
			case GameMode.PHOTON_VER_5V5:
			case GameMode.PHOTON_PRACTICE_1V1:
			case GameMode.PHOTON_PRACTICE_2V2:
				gameOverPage = VelviVo.PageHepler.ShowGameOverPage("GameOver_PvP");
				break;
			case GameMode.PHOTON_ACT_CFB:
				gameOverPage = VelviVo.PageHepler.ShowGameOverPage("GameOver_ActCFB");
				break;
			case GameMode.PHOTON_ACT_BDB:
				gameOverPage = VelviVo.PageHepler.ShowGameOverPage("GameOver_ActBDB");
				break;
			case GameMode.PHOTON_ACT_SC:
			case GameMode.PHOTON_ACT_MELEE:
				gameOverPage = VelviVo.PageHepler.ShowGameOverPage("GameOver_ActSC");
				break;
			case GameMode.PHOTON_ACT_TSC:
				gameOverPage = VelviVo.PageHepler.ShowGameOverPage("GameOver_ActTSC");
				break;
			case GameMode.PHOTON_FREE_FLIGHT:
				gameOverPage = VelviVo.PageHepler.ShowGameOverPage("GameOver_FreeFight");
				break;
			case GameMode.SURVIVAL:
				gameOverPage = VelviVo.PageHepler.ShowGameOverPage("GameOver_Survive");
				break;
			case GameMode.BOSS:
			case GameMode.DUEL:
			case GameMode.CANNON_ONLY:
			case GameMode.SCUFFLE:
				gameOverPage = VelviVo.PageHepler.ShowGameOverPage("GameOver_Career");
				break;
			case GameMode.LEVEL_RACE:
			case GameMode.LEVEL_RACE_X2:
				gameOverPage = VelviVo.PageHepler.ShowGameOverPage("GameOver_LevelRace");
				break;
			case GameMode.LABS_NAVAL_BATTLE:
				gameOverPage = VelviVo.PageHepler.ShowGameOverPage("GameOver_NavalBattle");
				break;

			}
			// The result goes to the server (offline) or the settled profile is asked for (online) once the result
			// shows: the answer's new planes and level are in before they are checked below.
			if (BattleContext.IsOnlineMode)
			{
				GameWatchdog.SeekEvent_RequestUpdateUserProfile();
			}
			else
			{
				MonoSingleton<BattleManager>.Inst.PostGameResult();
			}

			// After this 0.2 s pause, the next steps make sure at least 0.5 s passes before the
			// unlock checks. If the animation takes 0.3 s, haltTime waits another 0.2 s; if it
			// takes 0.8 s, haltTime is negative and there is no extra wait.
			yield return Yielders.GetWaitForSecondsRealtime(0.2f);
			float delayStart = Time.realtimeSinceStartup;
			if (gameOverPage != null)
			{
				while (!gameOverPage.IsAnimationFinished)
				{
					yield return null;
				}
			}
			float timeCost = Time.realtimeSinceStartup - delayStart;
			float haltTime = 0.5f - timeCost;
			if (haltTime > 0f)
			{
				yield return Yielders.GetWaitForSecondsRealtime(haltTime);
			}

			// Plane unlocks are handled fully before the level-up check starts, so the two kinds
			// of page never overlap.
			yield return StartCoroutine(CheckNewPlane());
			yield return StartCoroutine(CheckLevelUpPage());

			IsWaitingPageFinish = false;
		}

		private IEnumerator CheckLevelUpPage()
		{
			GameWatchdog.SeekEvent_PlayerUpgrade();
			// If no page named LevelUpPage exists, the coroutine ends at once.
			AbstractPage lvPage = PageMgr.GetPage("LevelUpPage");
			if (lvPage != null)
			{
				while (lvPage.Shown)
				{
					yield return null;
				}
			}
		}

		private IEnumerator CheckNewPlane()
		{
			// One frame passes before the unlock statistics are read.
			yield return null;
			// StatisticsNewPlane shows the first new plane; hasPlaneUnlock is cleared once the last one is closed.
			VelviVo.PopPage_PlaneUnlock.StatisticsNewPlane();
			while (hasPlaneUnlock)
			{
				yield return null;
			}
		}

		private void SetOverPageReady()
		{
			BattleManager.Inst.SetOverPageReady(true);
		}
	}
}
