/*
 * Shows a level-up popup whose content and follow-ups depend on the isLevelUp page parameter.
 * OnBringIn reads the parameters into bound properties. OnFinishBringIn plays a matching sound
 * once the show transition ends. OnFinishDismiss may open a native rating dialog and, for a helmet
 * level-up, triggers the unlock animation on the helmet reward page. IsLevelUp is set on bring-in
 * and read by every later step, so bring-in must run first. Only one of Level and
 * GoldenHelmetLevel is written per showing; the other is left untouched.
 */
using GameFramework;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Popup for either a player level-up or a golden helmet level-up, chosen by the isLevelUp
    /// parameter.
    /// </summary>
    public class LevelUpPage : AbstractPage
    {
        /// <summary>
        /// Backs IsLevelUp, which selects the displayed variant, the sound, whether the rate check
        /// applies and whether the unlock animation runs.
        /// </summary>
        private readonly IProperty<bool> _privateIsLevelUpProperty = new BoolProperty();
        /// <summary>
        /// Backs Level, which is written only on a player level-up and is read by CheckRatePage.
        /// </summary>
        private readonly IProperty<int> _privateLevelProperty = new IntProperty();
        /// <summary>
        /// Backs GoldenHelmetLevel, which is written only on a helmet level-up.
        /// </summary>
        private readonly IProperty<int> _privateGoldenHelmetLevelProperty = new IntProperty();

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_get_IsLevelUp;
        private static XLua.DelegateBridge __Hotfix0_set_IsLevelUp;
        private static XLua.DelegateBridge __Hotfix0_get_Level;
        private static XLua.DelegateBridge __Hotfix0_set_Level;
        private static XLua.DelegateBridge __Hotfix0_get_GoldenHelmetLevel;
        private static XLua.DelegateBridge __Hotfix0_set_GoldenHelmetLevel;
        private static XLua.DelegateBridge __Hotfix0_OnCreate;
        private static XLua.DelegateBridge __Hotfix0_OnBringIn;
        private static XLua.DelegateBridge __Hotfix0_OnFinishBringIn;
        private static XLua.DelegateBridge __Hotfix0_OnFinishDismiss;
        private static XLua.DelegateBridge __Hotfix0_GoldHelUnlockAni;
        private static XLua.DelegateBridge __Hotfix0_OnTapQuit;
        private static XLua.DelegateBridge __Hotfix0_CheckRatePage;
        private static XLua.DelegateBridge __Hotfix0_ShowRatePage;

        public LevelUpPage()
        {
            XLua.DelegateBridge _hotfix = _c__Hotfix0_ctor;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
            }
        }

        #region Properties

        
        public bool IsLevelUp
        {
            get
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_get_IsLevelUp;
                if (_hotfix != null)
                {
                    return _hotfix.__Gen_Delegate_Imp67(this);
                }
                return _privateIsLevelUpProperty.GetValue();
            }
            set
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_set_IsLevelUp;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                _privateIsLevelUpProperty.SetValue(value, false);
            }
        }

        
        public int Level
        {
            get
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_get_Level;
                if (_hotfix != null)
                {
                    return _hotfix.__Gen_Delegate_Imp57(this);
                }
                return _privateLevelProperty.GetValue();
            }
            set
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_set_Level;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                _privateLevelProperty.SetValue(value, false);
            }
        }

        
        public int GoldenHelmetLevel
        {
            get
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_get_GoldenHelmetLevel;
                if (_hotfix != null)
                {
                    return _hotfix.__Gen_Delegate_Imp57(this);
                }
                return _privateGoldenHelmetLevelProperty.GetValue();
            }
            set
            {
                XLua.DelegateBridge _hotfix = __Hotfix0_set_GoldenHelmetLevel;
                if (_hotfix != null)
                {
                    _hotfix.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                _privateGoldenHelmetLevelProperty.SetValue(value, false);
            }
        }

        #endregion
        public override void OnCreate()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_OnCreate;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
        }

        public override void OnBringIn()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_OnBringIn;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // isLevelUp must be present and boolean; level is optional, and 0 or absent falls back
            // to the profile level.
            IsLevelUp = (bool)Param["isLevelUp"];
            var level = Param.ContainsKey("level") ? (int)Param["level"] : 0;
            if (IsLevelUp)
            {
                // For example, a missing level or a 0 shows the profile's current level, and a
                // passed 7 shows 7 whatever the profile holds.
                Level = level == 0 ? Singleton<UserProfile>.Inst.Level : level;
                // A game-scope flag is recorded so that other code can see a level-up happened
                // during this session.
                SGData.Put("LevelUp", true, SGData.DataScope.Game);
            }
            else
            {
                // The helmet level is not taken from the parameters. It is looked up in the helmet
                // config from the current score at bring-in time.
                GoldenHelmetLevel = CfgDataCollection.GetGoldenHelmetCfgData().GetLevel(ProfileMgr.GoldenHelmetProfile.GetCurrentScore());
            }
        }

        public override void OnFinishBringIn()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_OnFinishBringIn;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // The base bring-in completion runs before the sound plays.
            base.OnFinishBringIn();

            if (IsLevelUp)
            {
                // The clip names are lookup keys for the audio helper, so they must match the
                // registered clips exactly.
                UnitsAudioHelper.PlayeUIClip("PlayeraLevelUp");
            }
            else
            {
                UnitsAudioHelper.PlayeUIClip("GoldHelmetLevelUp");
            }

        }

        public override void OnFinishDismiss()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_OnFinishDismiss;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // Base dismissal handling runs first, then the follow-ups for this popup.
            base.OnFinishDismiss();
            // The rate check runs after dismissal so the rating dialog never overlaps this popup.
            CheckRatePage();
            if (!IsLevelUp)
            {
                // The unlock animation only plays if the helmet reward page is currently shown.
                GoldHelUnlockAni();
            }
        }

        private void GoldHelUnlockAni()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_GoldHelUnlockAni;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // If the lookup yields anything that is not a Helmet_RewardPage, the as cast gives
            // null and no animation plays.
            var helmetReward = PageMgr.GetPage("Helmet_RewardPage") as Helmet_RewardPage;
            if (helmetReward != null && helmetReward.Shown)
            {
                // The reward page is handed its own GoldUnlock value as the target of the
                // animation.
                helmetReward.OnPlayUnlockAni(helmetReward.GoldUnlock);
            }
        }

        public void OnTapQuit()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_OnTapQuit;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // The quit button only hides the page. The rate check and unlock animation are left to
            // the dismiss callbacks.
            Hide();
        }

        private void CheckRatePage()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_CheckRatePage;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // Level is not set on the helmet path, so a helmet level-up never reaches the level
            // test.
            if(!IsLevelUp)
                return;
            // The rating prompt fires at level 5 and then every third level: 5, 8, 11, and so on.
            if (Level >= 5 && (Level - 5) % 3 == 0)
            {
                // For example, level 8 gives (8 - 5) % 3 = 0 and prompts, while level 7 gives 2
                // and does not. Levels below 5 never prompt.
                ShowRatePage();
            }
        }

        /// <summary>
        /// 弹出评分
        /// </summary>
        private void ShowRatePage()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_ShowRatePage;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // The dialog title depends on the configured channel id, and the other strings are
            // localized keys.
            var title = LocalizeUtils.GetRateTitle(GameConfig.ChannelId);
            var preg = LanguageManager.GetValue("RateHint");
            var agree = LanguageManager.GetValue("RateReview");
            var disagree = LanguageManager.GetValue("RateLater");
            // The URL is read into a local before the dialog opens, so the callback uses the value
            // read at this point.
            string url = ServerConfig.RateUrl;
            // The callback may arrive off the Unity main thread, so the URL is opened via the
            // main-thread dispatcher. Only the result -2 opens the store page.
            Android.ShowDialog(title, preg, disagree, agree, false, (int i) =>
            {
                // Every result code is logged. Results other than -2 do nothing further.
                Debug.Log("Android ShowDialog : " + i);
                if (i == -2)
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        Application.OpenURL(url);
                    }, false, true);
                }
            }); 
        }
    }
}
