/*
 * Runs the level race page while it is shown. Bringing the page in starts a once-per-second
 * countdown that writes the model's TimeLabel, refreshes the model, and subscribes to the
 * plane-selection-finished message so the rows refresh again after a choice. Dismissing the page
 * stops the countdown and drops the subscription. Every method first defers to an XLua hotfix
 * bridge when one is registered.
 */
using GameFramework;
using UIBinding;
using Messegers;

namespace VelviVo
{
    using Dravinix;
    public class LEVEL_RACEPage : AbstractPage<LEVEL_RACEModel>
    {
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_OnCreate;
        private static XLua.DelegateBridge __Hotfix0_OnBringIn;
        private static XLua.DelegateBridge __Hotfix0_OnDismiss;
        private static XLua.DelegateBridge __Hotfix0_CheckTime;
        private static XLua.DelegateBridge __Hotfix0_OnLevelRaceChoosePlaneFinish;

        public LEVEL_RACEPage()
        {
            XLua.DelegateBridge _hotfix = _c__Hotfix0_ctor;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
            }
        }

        #region Overrides
        /// <summary>
        /// With no hotfix registered, creation does nothing. All setup lives in OnBringIn, so it
        /// runs again each time the page is shown.
        /// </summary>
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
            // The countdown updates immediately and then once per second, until OnDismiss cancels
            // it.
            InvokeRepeating(nameof(CheckTime), 0.0f, 1.0f);
            StandardModel.RefreshPage();
            // The listener is added on every bring-in and removed on dismiss; the two calls must
            // stay paired to avoid duplicate refreshes.
            Messenger.AddListener("LevelRaceChoosePlaneFinish", OnLevelRaceChoosePlaneFinish);
        }

        public override void OnDismiss()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_OnDismiss;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // Cancelling by name stops every CheckTime invocation started on bring-in, so the
            // label is no longer written while the page is hidden. Without this, each later
            // bring-in would add another repeating call.
            CancelInvoke(nameof(CheckTime));
            Messenger.RemoveListener("LevelRaceChoosePlaneFinish", OnLevelRaceChoosePlaneFinish);
        }
        #endregion

        private void CheckTime()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_CheckTime;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // The offset is only used when the helper reports the race open. It reads the shared
            // LevelRaceProfileHelper rather than the X1 or X2 profile.
            int offset = 0;
            // A closed race shows "0s" instead of a countdown.
            if (LevelRaceProfileHelper.CalcOpenTimeOffset(out offset))
            {
                // The label is the colon-suffixed localized lead text followed by the offset,
                // formatted with the t3 unit type.
                StandardModel.TimeLabel = LanguageManager.GetAddColonValue("LevelRaceWillEndIn") + TimeFormatter.FormatTimeForPvpBounds(offset, TimeFormatter.TimeUnitType.t3);
            }
            else
            {
                StandardModel.TimeLabel = "0s";
            }
        }

        private void OnLevelRaceChoosePlaneFinish()
        {
            XLua.DelegateBridge _hotfix = __Hotfix0_OnLevelRaceChoosePlaneFinish;
            if (_hotfix != null)
            {
                _hotfix.__Gen_Delegate_Imp70(this);
                return;
            }
            // Rebinding after plane selection changes the tap result of each row from opening
            // selection to starting the match.
            StandardModel.RefreshPage();
        }
    }
}
