/*
 * Drives one event mode cell. ItemBinding fills the display values for a mode and its weekdays:
 * name, info, background, level lock and whether it is open today. SetTimeLable then shows the
 * time left in the day. Click checks, in order, that the mode is unlocked, that a plane is ready
 * and that reputation allows battle. Only then does it snapshot the profile and start group
 * matchmaking, opening the matching page when that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dravinix;
using Photon;

namespace VelviVo
{
    /// <summary>
    /// One event mode cell: open today or not, the time left of the day, the level lock, starting matchmaking.
    /// </summary>
    public class PHOTON_ACTItem : UIBinding.ItemContext
    {
        /// <summary>
        /// Set only by ItemBinding; Click reads it.
        /// </summary>
        private GameMode mMode;

        private readonly UIBinding.Property<string> _privateActiveNameProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateActiveInfoProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateChangeBgProperty = new UIBinding.Property<string>();
        private readonly UIBinding.BoolProperty _privateIsOpenProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Property<string> _privateTimeLableProperty = new UIBinding.Property<string>();
        private readonly UIBinding.BoolProperty _privateLockActiveProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Property<string> _privateLockInfoProperty = new UIBinding.Property<string>();
        private readonly UIBinding.BoolProperty _privateHasNewPlaneProperty = new UIBinding.BoolProperty();

        public string ActiveName
        {
            get { return _privateActiveNameProperty.GetValue(); }
            set { _privateActiveNameProperty.SetValue(value, false); }
        }

        public string ActiveInfo
        {
            get { return _privateActiveInfoProperty.GetValue(); }
            set { _privateActiveInfoProperty.SetValue(value, false); }
        }

        public string ChangeBg
        {
            get { return _privateChangeBgProperty.GetValue(); }
            set { _privateChangeBgProperty.SetValue(value, false); }
        }

        public bool IsOpen
        {
            get { return _privateIsOpenProperty.GetValue(); }
            set { _privateIsOpenProperty.SetValue(value, false); }
        }

        public string TimeLable
        {
            get { return _privateTimeLableProperty.GetValue(); }
            set { _privateTimeLableProperty.SetValue(value, false); }
        }

        public bool LockActive
        {
            get { return _privateLockActiveProperty.GetValue(); }
            set { _privateLockActiveProperty.SetValue(value, false); }
        }

        public string LockInfo
        {
            get { return _privateLockInfoProperty.GetValue(); }
            set { _privateLockInfoProperty.SetValue(value, false); }
        }

        public bool HasNewPlane
        {
            get { return _privateHasNewPlaneProperty.GetValue(); }
            set { _privateHasNewPlaneProperty.SetValue(value, false); }
        }

        /// <summary>
        /// Binds one mode and the weekdays it is open on; it must run before Click.
        /// </summary>
        public void ItemBinding(GameMode mode, List<DayOfWeek> openDays)
        {
            mMode = mode;
            ChangeBg = Dravinix.UIDataUtils.GetGameModeBKG(mode);
            ActiveName = Dravinix.LocalizeUtils.GetGameModeName(mode);
            // The mode's configured game time, formatted as text, fills the placeholder in the
            // localized mode info.
            ActiveInfo = string.Format(Dravinix.LocalizeUtils.GetGameModeInfo(mode), Dravinix.TimeFormatter.FormatTime(CfgDataCollection.GetGameModeTimeCfgData().GetGameTime(mode),
                Dravinix.TimeFormatter.TimeUnitType.t3));
            int limitLevel = GameFuncMgr.GetActLevelLimite(mode);
            // For example, with limitLevel 10, a level 9 player sees the lock and a level 10
            // player does not.
            LockActive = Singleton<UserProfile>.Inst.Level < limitLevel;
            // The lock text is built even when the mode is unlocked; Click only shows it when
            // LockActive is true.
            LockInfo = LanguageManager.GetValue("LevelLimite", limitLevel);
            // Uses the device's local weekday, so an empty openDays list leaves the mode closed
            // every day.
            IsOpen = openDays.Contains(DateTime.Now.DayOfWeek);
            HasNewPlane = UIMark.MarkManager.Inst.HasNewCanChoosePlane(PlaneCategory.None);
        }

        /// <summary>
        /// An open mode shows how long it stays open today.
        /// </summary>
        public void SetTimeLable(int secondsToNextDay)
        {
            // Since this reads IsOpen, it must run after ItemBinding; a closed mode shows an empty
            // label.
            TimeLable = IsOpen ? Dravinix.TimeFormatter.FormatTime(secondsToNextDay, Dravinix.TimeFormatter.TimeUnitType.t3) : string.Empty;
        }

        /// <summary>
        /// The same order as a ranked mode cell: the lock, plane readiness, reputation, then
        /// matchmaking.
        /// </summary>
        public override void Click()
        {
            int reason;
            if (!GameFuncMgr.IsGameModeUnlocked(mMode, out reason))
            {
                // If the mode is not unlocked but the player meets the level, the tip falls back
                // to the localized "EventClosedChooseModeAgain" text.
                MonoSingleton<TipsMar>.Inst.Create(LockActive ? LockInfo : LanguageManager.GetValue("EventClosedChooseModeAgain"), TipsType.Common);
                return;
            }
            if (!ProfileMgr.PlaneProfile.ReadyForActMode())
            {
                // The new plane mark is cleared before the plane selection page opens, and that
                // page receives the mode under "Mode".
                HasNewPlane = false;
                PageMgr.ShowPopPage("SelectPlanePage", PageParam.Hash(new object[] { "Mode", mMode }));
                return;
            }
            if (!ProfileMgr.ReputationProfile.CanBattle())
            {
                MonoSingleton<TipsMar>.Inst.Create("PvpMatchFailedTip", TipsType.Common);
                return;
            }
            // The profile snapshot is taken only after every check has passed, right before
            // matchmaking begins.
            Singleton<UserProfile>.Inst.TakeSnapshot();
            // The continuation runs on the synchronization context of the thread that called
            // Click, so the page calls happen there rather than on a pool thread.
            PhotonHelper.GroupAutoMatch(mMode, 0, null, 0, true).ContinueWith(t =>
            {
                if (!t.Result.Success)
                    PageHepler.ShowDisconnectPage();
                else if (!PageMgr.IsPageActice("PopPage_MatchingPage"))
                    PageMgr.ShowPopPage("PopPage_MatchingPage", PageParam.Hash(new object[] { "AutoStart", true }));
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
