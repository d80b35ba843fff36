/*
 * Pauses battle time and mutes in-game audio while a pause popup is open, then restores both when
 * it closes, unless a button hands control to another popup. OnBringIn sets button visibility from
 * tutorial state and game mode, pauses time and audio unless pause mode is ignored, and subscribes
 * to "GameOver" so a game over closes the popup. The tap handlers set two flags, keepPause and
 * donotTurnOnAudioWhenDismiss, before calling Hide, and OnDismiss reads these flags to decide what
 * to restore. Each member first checks its static XLua bridge and, when that bridge is set, hands
 * the call to it instead of running the C# body.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UIBinding;

namespace VelviVo
{
	public class PopPage_Pause : AbstractPage
	{
		private readonly Property<string> _privateTitleProperty = new Property<string>();
		private readonly BoolProperty _privateShowSettingProperty = new BoolProperty();
		private readonly BoolProperty _privateShowExitProperty = new BoolProperty();
		private readonly Property<string> _privateExitLabelProperty = new Property<string>();
		/// <summary>
		/// When true, OnDismiss leaves time paused so the next popup opens with the game still
		/// stopped; the Setting and ReCalibrate taps set it, and only OnTapClose clears it.
		/// </summary>
		private bool keepPause;
		/// <summary>
		/// When true, OnDismiss leaves audio muted for the next popup; OnBringIn resets it to false
		/// each time the popup is shown.
		/// </summary>
		private bool donotTurnOnAudioWhenDismiss;

		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_get_Title;
		private static XLua.DelegateBridge __Hotfix0_set_Title;
		private static XLua.DelegateBridge __Hotfix0_get_ShowSetting;
		private static XLua.DelegateBridge __Hotfix0_set_ShowSetting;
		private static XLua.DelegateBridge __Hotfix0_get_ShowExit;
		private static XLua.DelegateBridge __Hotfix0_set_ShowExit;
		private static XLua.DelegateBridge __Hotfix0_get_ExitLabel;
		private static XLua.DelegateBridge __Hotfix0_set_ExitLabel;
		private static XLua.DelegateBridge __Hotfix0_OnCreate;
		private static XLua.DelegateBridge __Hotfix0_OnBringIn;
		private static XLua.DelegateBridge __Hotfix0_OnDismiss;
		private static XLua.DelegateBridge __Hotfix0_RefreshBtnVisible;
		private static XLua.DelegateBridge __Hotfix0_OnTapReCalibrate;
		private static XLua.DelegateBridge __Hotfix0_OnTapSurrender;
		private static XLua.DelegateBridge __Hotfix0_OnTapSetting;
		private static XLua.DelegateBridge __Hotfix0_OnTapClose;
		private static XLua.DelegateBridge __Hotfix0_TurnOffInGameAudio;
		private static XLua.DelegateBridge __Hotfix0_TurnOnInGameAudio;

		/// <summary>
		/// The constructor does nothing beyond offering the bridge a chance to run.
		/// </summary>
		public PopPage_Pause() { XLua.DelegateBridge hotfix; if (null != (hotfix = _c__Hotfix0_ctor)) { hotfix.__Gen_Delegate_Imp70(this); return; } }


		public string Title
		{
			get { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_get_Title)) { return hotfix.__Gen_Delegate_Imp59(this); } return _privateTitleProperty.GetValue(); }
			set { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_set_Title)) { hotfix.__Gen_Delegate_Imp60(this, value); return; } _privateTitleProperty.SetValue(value, false); }
		}

		public bool ShowSetting
		{
			get { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_get_ShowSetting)) { return hotfix.__Gen_Delegate_Imp67(this); } return _privateShowSettingProperty.GetValue(); }
			set { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_set_ShowSetting)) { hotfix.__Gen_Delegate_Imp76(this, value); return; } _privateShowSettingProperty.SetValue(value, false); }
		}

		public bool ShowExit
		{
			get { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_get_ShowExit)) { return hotfix.__Gen_Delegate_Imp67(this); } return _privateShowExitProperty.GetValue(); }
			set { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_set_ShowExit)) { hotfix.__Gen_Delegate_Imp76(this, value); return; } _privateShowExitProperty.SetValue(value, false); }
		}

		public string ExitLabel
		{
			get { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_get_ExitLabel)) { return hotfix.__Gen_Delegate_Imp59(this); } return _privateExitLabelProperty.GetValue(); }
			set { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_set_ExitLabel)) { hotfix.__Gen_Delegate_Imp60(this, value); return; } _privateExitLabelProperty.SetValue(value, false); }
		}

		public override void OnCreate()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnCreate)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			// The title is localized once at creation, not on every show.
			Title = LanguageManager.GetValue("Menu");
		}

		public override void OnBringIn()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnBringIn)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			// Visibility is refreshed on every show because tutorial progress and game mode can
			// change between pauses.
			RefreshBtnVisible();
			if (!Dravinix.BattleContext.IgnorePauseMode)
				Dravinix.TimeEx.PauseTime();
			TurnOffInGameAudio();

			donotTurnOnAudioWhenDismiss = false;
			// This subscription is added on every show and removed in OnDismiss, so each shown
			// popup holds exactly one "GameOver" listener.
			Messenger.AddListener("GameOver", OnTapClose);
		}

		public override void OnDismiss()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnDismiss)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			Messenger.RemoveListener("GameOver", OnTapClose);
			// Time resumes only if this popup paused it, meaning pause mode is not ignored, and no
			// follow-up popup needs it to stay paused.
			if (!Dravinix.BattleContext.IgnorePauseMode && !keepPause)
				Dravinix.TimeEx.ResumeTime();

			if (!donotTurnOnAudioWhenDismiss)
				TurnOnInGameAudio();

			// The base dismiss runs after time and audio are restored, and only on the C# path.
			base.OnDismiss();
		}

		private void RefreshBtnVisible()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_RefreshBtnVisible)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			// The settings button is hidden while a tutorial is running.
			ShowSetting = !MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork;
			// Exit needs both a game mode that allows exiting and a completed LearnFight stage.
			// For example, an exitable mode with LearnFight unfinished still hides the button.
			ShowExit = Dravinix.GameModeHelper.CanExitMode(Dravinix.BattleContext.GameMode)
					&& MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsComplete(Dravinix.TutorialStage.LearnFight);
			// The same button reads "Quit" while a tutorial runs and "SURRENDER" otherwise.
			ExitLabel = MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork ? LanguageManager.GetValue("Quit") : LanguageManager.GetValue("SURRENDER");
		}

		public void OnTapReCalibrate()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnTapReCalibrate)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			// Audio and time stay off because the calibrate popup replaces this one while play is
			// still suspended.
			donotTurnOnAudioWhenDismiss = true;
			keepPause = true;
			Hide();
			PageMgr.ShowPopPage("PopPage_Calibrate");
		}

		public void OnTapSurrender()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnTapSurrender)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			// The tutorial is stopped before closing so it is no longer running when the
			// "Surrender" broadcast goes out.
			if (MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork)
				MonoSingletonAC<Dravinix.TutorialMgr>.Inst.StopWork();
			// OnTapClose clears keepPause, so the dismiss path is allowed to resume time.
			OnTapClose();
			Messenger.Broadcast("Surrender");
		}

		public void OnTapSetting()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnTapSetting)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			// Same hand-off as ReCalibrate: the settings popup opens with time paused and audio
			// muted.
			donotTurnOnAudioWhenDismiss = true;
			keepPause = true;
			Hide();
			PageMgr.ShowPopPage("PopPage_InGameSetting");
		}

		public void OnTapClose()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnTapClose)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			// keepPause is cleared here in case an earlier Setting or ReCalibrate tap left it set.
			keepPause = false;
			Hide();
		}


		/// <summary>
		/// This is static so other code can mute audio too; it does nothing when pause mode is
		/// ignored, which matches the time check in OnBringIn.
		/// </summary>
		public static void TurnOffInGameAudio()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_TurnOffInGameAudio)) { hotfix.__Gen_Delegate_Imp4(); return; }

			if (!Dravinix.BattleContext.IgnorePauseMode)
				Messenger<bool>.Broadcast("TurnInGameAudio", false);
		}

		/// <summary>
		/// This mirrors TurnOffInGameAudio and follows the same IgnorePauseMode rule.
		/// </summary>
		public static void TurnOnInGameAudio()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_TurnOnInGameAudio)) { hotfix.__Gen_Delegate_Imp4(); return; }

			if (!Dravinix.BattleContext.IgnorePauseMode)
				Messenger<bool>.Broadcast("TurnInGameAudio", true);
		}
	}
}
