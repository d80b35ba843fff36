/*
 * Runs the settings popup, where each bound property drives one UI element and the tap handlers
 * flip or route settings. OnBringIn loads the music, sound, picture and FPS choices from
 * ProfileMgr.LocalSettings, registers a refresh listener and the FPS change handler, and resets
 * the hidden tap counters. OnDismiss removes both registrations and saves the picture and FPS
 * choices. Music and sound are saved at tap time instead.
 */
#region Using Directives
using Common;
using GA;
using GameFramework;
using UnityEngine;
using UnityEngine.UI;
#endregion

namespace VelviVo
{
    using Dravinix;
    public class PopPage_Setting : AbstractPage
    {
        private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();

        public string Title
        {
            set => this._privateTitleProperty.SetValue(value);
            get => this._privateTitleProperty.GetValue();
        }

        private readonly UIBinding.BoolProperty _privateIsMusicOpenProperty = new UIBinding.BoolProperty();

        public bool IsMusicOpen
        {
            set => this._privateIsMusicOpenProperty.SetValue(value);
            get => this._privateIsMusicOpenProperty.GetValue();
        }

        private readonly UIBinding.BoolProperty _privateIsSoundOpenProperty = new UIBinding.BoolProperty();

        public bool IsSoundOpen
        {
            set => this._privateIsSoundOpenProperty.SetValue(value);
            get => this._privateIsSoundOpenProperty.GetValue();
        }

        private readonly UIBinding.Property<string> _privateLanguageSettingProperty = new UIBinding.Property<string>();

        public string LanguageSetting
        {
            set => this._privateLanguageSettingProperty.SetValue(value);
            get => this._privateLanguageSettingProperty.GetValue();
        }

        private readonly UIBinding.Property<string> _privateLikeDeviceProperty = new UIBinding.Property<string>();

        public string LikeDevice
        {
            set => this._privateLikeDeviceProperty.SetValue(value);
            get => this._privateLikeDeviceProperty.GetValue();
        }

        private readonly UIBinding.BoolProperty _privateAccountVisibleProperty = new UIBinding.BoolProperty();

        public bool AccountVisible
        {
            set => this._privateAccountVisibleProperty.SetValue(value);
            get => this._privateAccountVisibleProperty.GetValue();
        }

        private readonly UIBinding.IntProperty _privatePictrueGroupProperty = new UIBinding.IntProperty();

        public int PictrueGroup
        {
            set => this._privatePictrueGroupProperty.SetValue(value);
            get => this._privatePictrueGroupProperty.GetValue();
        }

        private readonly UIBinding.IntProperty _privateFPSGroupProperty = new UIBinding.IntProperty();

        /// <summary>
        /// Exposed so its change event can be subscribed; OnBringIn attaches ConfirmFunc here.
        /// </summary>
        public UIBinding.IntProperty FPSGroupProperty => this._privateFPSGroupProperty;

        public int FPSGroup
        {
            set => this._privateFPSGroupProperty.SetValue(value);
            get => this._privateFPSGroupProperty.GetValue();
        }

        private readonly UIBinding.BoolProperty _privateIsShowLangugeBtnProperty = new UIBinding.BoolProperty();

        public bool IsShowLangugeBtn
        {
            set => this._privateIsShowLangugeBtnProperty.SetValue(value);
            get => this._privateIsShowLangugeBtnProperty.GetValue();
        }


        /// <summary>
        /// Toggles music and also finishes a hidden sequence, counting music taps only while
        /// exactly five sound taps are on record. Example: five sound taps leave tapSoundCnt 5 and
        /// tapMusicCnt 0, and the fifth music tap then makes tapMusicCnt 5, stores the scene-scoped
        /// "#SettingDebug" flag and hides the page. More music taps push the count past 5 and do
        /// nothing.
        /// </summary>
        public void OnTapMusic()
        {
            ProfileMgr.LocalSettings.MusicOn = !ProfileMgr.LocalSettings.MusicOn;
            this.IsMusicOpen = ProfileMgr.LocalSettings.MusicOn;
            //Debug Page
            if (tapSoundCnt == 5)
            {
                tapMusicCnt++;
                if (tapMusicCnt == 5)
                {
                    SGData.Put("#SettingDebug", true, SGData.DataScope.Scene);
                    Hide();
                }
            }
        }

        /// <summary>
        /// Each sound tap clears the music count, so the five music taps must come in a row. A
        /// sixth sound tap leaves tapSoundCnt at 6, which blocks the sequence until OnBringIn
        /// resets both counters.
        /// </summary>
        public void OnTapSound()
        {
            ProfileMgr.LocalSettings.SoundOn = !ProfileMgr.LocalSettings.SoundOn;
            this.IsSoundOpen = ProfileMgr.LocalSettings.SoundOn;
            //Debug Page
            tapSoundCnt++;
            tapMusicCnt = 0;
        }

        public void OnTapLanguage()
        {
            PageMgr.ShowPopPage("PopPage_LanguageSetting");
        }

        public void OnTapTutorial()
        {
            ConfirmPage.Show(LanguageManager.GetValue("Tip"), LanguageManager.GetValue("EnterTutorialConfirmMsg"),
                LanguageManager.GetValue("Cancel"),
                delegate
                {
                    PageMgr.Hide("ConfirmPage");
                }, LanguageManager.GetValue("Ok"), delegate
                {
                    // Without a connection the tutorial is not entered. Otherwise the Photon
                    // session is dropped before TutorialMgr starts the tutorial.
                    if (!Common.Utility.InternetReachabe)
                    {
                        PageHepler.ShowDisconnectPage();
                    }
                    else
                    {
                        PhotonNetwork.Disconnect();
                        TutorialMgr.Inst.LearnHowToFight();
                        GameAnalysis.GA_TapTutorial();
                    }
                });
        }

        public void OnTapKeyPosition()
        {
            PageMgr.ShowPopPage("KeyPositionSettingPage");
            // Unlike the language and instructions popups, this one replaces the settings page.
            Hide();
        }

        public void OnTapInstructions()
        {
            PageMgr.ShowPopPage("PopPage_Instructions");
        }

        public void OnTapBackLoad()
        {
            Identifys.UserId = null;
            Utils.LoadToLevel1();
        }

        /// <summary>
        /// Uses the same platform split as RefreshPage. Android opens account binding, the iOS
        /// variants and Android_vzdsw open device link, and any other platform opens nothing.
        /// </summary>
        public void OnTapLinkDevice()
        {
            if (GameConfig.Platform == Platform.Android)
            {
                PageMgr.ShowPopPage("PopPage_AccountBinding");
            }
            else if (GameConfig.Platform == Platform.iOS || GameConfig.Platform == Platform.iOSTalkingDataAdmob ||
                     GameConfig.Platform == Platform.Android_vzdsw)
            {
                PageMgr.ShowPopPage("PopPage_DeviceLink");
            }
        }

        /// <summary>
        /// Runs on each FPS group change while the page is shown, and returns at once when passed
        /// true. Otherwise, choosing group 1 shows a confirm whose Cancel hides the dialog and
        /// reverts to 0. Ok has no callback, so group 1 stays. After the revert FPSGroup is 0, so
        /// another pass here shows no dialog.
        /// </summary>
        private void ConfirmFunc(bool forceChange)
        {
            if (forceChange) return;
            if (FPSGroup == 1)
            {
                ConfirmPage.Show(LanguageManager.GetValue("Tip"), LanguageManager.GetValue("SwitchFPSMsg"),
                    LanguageManager.GetValue("Cancel"), delegate()
                {
                    PageMgr.Hide("ConfirmPage");
                    FPSGroup = 0;
                }, LanguageManager.GetValue("Ok"), null, false, false);
            }
        }

        public void OnTapClose()
        {
            PageMgr.HideAllPopPage();
        }

        public override void OnCreate()
        {
            RefreshPage();
            IsShowLangugeBtn = CfgDataCollection.GetAppCfgData(true).EnableLanguageSetting;
        }
        
        private void RefreshPage()
        {
            if (GameConfig.Platform == Platform.Android)
            {
                // On Android only a PlayerPrefs "SignType" of "Guest" gets the binding button.
                // Android_vzdsw is a separate value and takes the branch that uses the "Account"
                // label.
                if (PlayerPrefs.GetString("SignType") == "Guest")
                {
                    this.AccountVisible = true;
                    this.LikeDevice = LanguageManager.GetValue("BindingAccount");
                }
                else
                {
                    this.AccountVisible = false;
                }
            }
            else if (GameConfig.Platform == Platform.iOS || GameConfig.Platform == Platform.iOSTalkingDataAdmob ||
                     GameConfig.Platform == Platform.Android_vzdsw)
            {
                this.AccountVisible = true;
                this.LikeDevice = LanguageManager.GetValue("Account");
            }
            else
            {
                this.AccountVisible = false;
            }
        }

        public override void OnBringIn()
        {
            Messenger.AddListener("UpdateSettingPage", this.RefreshPage);

            // Indexes SupportedLanguages by CurrentLanguage to get the text for the language row.
            LanguageSetting = LanguageManager.SupportedLanguages[LanguageManager.CurrentLanguage];
            PictrueGroup = ProfileMgr.LocalSettings.PictrueQuality;
            FPSGroup = ProfileMgr.LocalSettings.FPSQuality;
            Title = LanguageManager.GetValue("Setting");
            IsMusicOpen = ProfileMgr.LocalSettings.MusicOn;
            IsSoundOpen = ProfileMgr.LocalSettings.SoundOn;

            // Subscribed only after FPSGroup is loaded, so loading the stored value does not call
            // ConfirmFunc and open its dialog.
            FPSGroupProperty.OnChange += ConfirmFunc;

            tapMusicCnt = 0;
            tapSoundCnt = 0;
        }

        public override void OnDismiss()
        {
            // Both handlers are added on every showing, so they must be removed here or they would
            // pile up as duplicates.
            Messenger.RemoveListener("UpdateSettingPage", this.RefreshPage);
            // Picture and FPS choices are saved only on dismiss.
            ProfileMgr.LocalSettings.PictrueQuality = PictrueGroup;
            ProfileMgr.LocalSettings.FPSQuality = FPSGroup;
            FPSGroupProperty.OnChange -= ConfirmFunc;
        }

        private int tapMusicCnt;
        private int tapSoundCnt;
        
    }
}
