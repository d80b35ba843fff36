/*
 * In-game controls settings popup that shows the control mode and Y-axis inversion from the local
 * user profile. It writes each change straight back to the profile and broadcasts RefreshSetting.
 * Showing the page turns in-game audio off; dismissing it resumes time and turns audio back on,
 * unless two flags say otherwise. The commands, key position and help buttons set both flags
 * before hiding, so the game stays paused and silent while the next popup is up. Closing directly
 * clears the pause flag so time resumes.
 */
using UnityEngine;
using UIBinding;

namespace VelviVo
{
    public class PopPage_InGameSetting : AbstractPage
    {

        private readonly UIBinding.Property<string> _privateTitleProperty;

        public string Title
        {
            get { return this._privateTitleProperty.GetValue();  }
            set
            {
                this._privateTitleProperty.SetValue(value, false);
            }
        }
    
        private readonly UIBinding.BoolProperty _privateIsControlPadProperty;

        public bool IsControlPad
        {
            get { return this._privateIsControlPadProperty.GetValue();  }
            set
            {
                this._privateIsControlPadProperty.SetValue(value, false);
            } 
        }
    
        private readonly UIBinding.BoolProperty _privateIsRevertYProperty;

        public bool IsRevertY
        {
            get { return this._privateIsRevertYProperty.GetValue();  }
            set
            {
                this._privateIsRevertYProperty.SetValue(value, false);
            } 
        }


        public PopPage_InGameSetting()
        {
            this._privateTitleProperty = new UIBinding.Property<string>();
            this._privateIsControlPadProperty = new UIBinding.BoolProperty();
            this._privateIsRevertYProperty = new UIBinding.BoolProperty();
        }


        #region HotFix Code
        #endregion

        /// <summary>
        /// When true, OnDismiss leaves time paused. It is set by the taps that hand over to another
        /// popup and cleared only by OnTapClose.
        /// </summary>
        bool keepPause;
        /// <summary>
        /// When true, OnDismiss skips turning audio back on. It is reset on each OnBringIn.
        /// </summary>
        bool donotTurnOnAudioWhenDismiss;
        public override void OnCreate()
        {
            #region HotFix Code
            #endregion
        }

        public override void OnBringIn()
        {
            Title = LanguageManager.GetValue("Contols");
            this.IsControlPad =  Dravinix.ProfileMgr.LocalUserProfile.IsControlPad;
            this.IsRevertY =  Dravinix.ProfileMgr.LocalUserProfile.IsRevertY;
            PopPage_Pause.TurnOffInGameAudio();
            donotTurnOnAudioWhenDismiss = false;
        }

        public override void OnDismiss()
        {
            #region HotFix Code
            #endregion

            // Time is resumed only outside IgnorePauseMode and only when no follow-up popup needs
            // the pause kept.
            if(!Dravinix.BattleContext.IgnorePauseMode && !keepPause)
                Dravinix.TimeEx.ResumeTime();
            base.OnDismiss();
            if(!donotTurnOnAudioWhenDismiss)
                PopPage_Pause.TurnOnInGameAudio();
        }

        /// <summary>
        /// Switches from control pad to gravity steering, and only plays the sound when gravity is
        /// already selected. Switching into gravity mode also calls
        /// FlightAcceleration.setNeutralVector before the profile is saved.
        /// </summary>
        public void OnTapGravity()
        {
            #region HotFix Code
            #endregion

            if(this.IsControlPad)
            {
                this.IsControlPad = false;
                FlightAcceleration.setNeutralVector();
                Dravinix.ProfileMgr.LocalUserProfile.IsControlPad = this.IsControlPad;
                Messenger.Broadcast("RefreshSetting");
            }
            CustomButton.PlayDefaultButtonSound();
        }

        public void OnTapControlPad()
        {
            #region HotFix Code
            #endregion

            if(!this.IsControlPad)
            {
                this.IsControlPad = true;
                Dravinix.ProfileMgr.LocalUserProfile.IsControlPad = this.IsControlPad;
                Messenger.Broadcast("RefreshSetting");
            }
            CustomButton.PlayDefaultButtonSound();
        }

        /// <summary>
        /// Unlike the two mode buttons, this is a plain toggle: each tap flips IsRevertY, saves it
        /// and broadcasts.
        /// </summary>
        public void OnTapRevertY()
        {
            #region HotFix Code
            #endregion

            this.IsRevertY = !this.IsRevertY;
            Dravinix.ProfileMgr.LocalUserProfile.IsRevertY = this.IsRevertY;
            Messenger.Broadcast("RefreshSetting");
            CustomButton.PlayDefaultButtonSound();
        }

        public void OnTapCommand()
        {
            #region HotFix Code
            #endregion

            donotTurnOnAudioWhenDismiss = true;
            keepPause = true;
            this.Hide();
            PageMgr.ShowPopPage("PopPage_Instructions");
            CustomButton.PlayDefaultButtonSound();
        }

        public void OnTapKeyPos()
        {
            #region HotFix Code
            #endregion

            // Before this page hides and the key position page opens, the HUD is brought out if
            // the battle UI agent exists.
            keepPause = true;
            donotTurnOnAudioWhenDismiss = true;
            if(Dravinix.BattleUIAgent.Exist())
                Dravinix.BattleUIAgent.BringOutHUD();
            this.Hide();
            PageMgr.ShowPopPage("KeyPositionSettingPage");
            CustomButton.PlayDefaultButtonSound();
        }

        public void OnTapHelp()
        {
            #region HotFix Code
            #endregion

            keepPause = true;
            donotTurnOnAudioWhenDismiss = true;
            this.Hide();
            PageMgr.ShowPopPage("PopPage_InGameHelp");
            CustomButton.PlayDefaultButtonSound();
        }

        public void OnTapClose()
        {
            #region HotFix Code
            #endregion

            // keepPause is not reset in OnBringIn, so this is where a value left over from an
            // earlier handover is cleared, letting OnDismiss resume time.
            keepPause = false;
            this.Hide();
        }

        private void fda()
        {
            base.OnDismiss();
        }
    }
}
