/*
 * Drives a seasonal event screen with three tabs (reward, task, rank), a panel offering two
 * diamond-priced tickets, and a countdown to the season's close. Each value the view shows sits in
 * a UIBinding property, and the public wrapper properties read and write it. OnCreate fills the
 * resource bar and tab buttons and subscribes to profile updates, and OnDestroy removes that
 * subscription. OnBringIn picks a tab and hooks tab selection, OnFinishBringIn starts the
 * repeating timers, and OnDismiss cancels them and unhooks. The static helmetExpire flag is
 * recomputed every second and on profile updates, and both purchase handlers also recheck the
 * season before and after confirmation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    public class GoldenHelmetPage : AbstractPage  
    {
        /// <summary>
        /// Backing stores for the bound values; each is created in the constructor and reached only
        /// through the public property of the matching name below.
        /// </summary>
        private readonly UIBinding.IntProperty _privateActiveIndexProperty;
        private readonly UIBinding.BoolProperty _privateShowAdvanceProperty;
        private readonly UIBinding.IntProperty _privateGoldValProperty;
        private readonly UIBinding.IntProperty _privateGoldPackValProperty;
        private readonly UIBinding.Property<string> _privateLeftTimeProperty;
        private readonly UIBinding.Property<string> _privateAvatarBoxNameProperty;
        private readonly UIBinding.Property<string> _privateCoatNameProperty;
        private readonly UIBinding.IntProperty _privateSaleLevelProperty;
        private readonly UIBinding.Property<string> _privateTip4Property;
        private readonly UIBinding.Property<string> _privateOffStrProperty;
        /// <summary>
        /// Affordability code set in ShowAdvancePage: 0 when diamonds cover both tickets, 2 when
        /// only the pack is too expensive, 1 when the single ticket is too expensive (this
        /// overrides 2).
        /// </summary>
        private readonly UIBinding.IntProperty _privateIsEnoughProperty;
        private readonly UIBinding.Collection<ResContext> _privateResList;
        private readonly UIBinding.Collection<CommonTabBtnContext> _privateBtnList;
        /// <summary>
        /// Indexed by ActiveIndex, which comes from a tab button's PositionIndex, so its order must
        /// match btnTags and the button positions, and a PositionIndex outside 0..2 would throw
        /// here.
        /// </summary>
        private readonly List<string> _tabPage = new List<string>
    {
      "Helmet_RewardPage",
      "Helmet_TaskPage",
      "Helmet_RankPage"
    };
        private readonly List<string> btnTags = new List<string>
    {
      "RewardLabel",
      "TaskLabel",
      "RankLabel"
    };
        /// <summary>
        /// Kept so the previously highlighted tab can be switched off when another is chosen.
        /// </summary>
        private CommonTabBtnContext lastSelectedBtn;
        /// <summary>
        /// Coat id recorded by RecordGotCoat; 0 means nothing pending, and OnTapReturn resets it to
        /// 0 after use.
        /// </summary>
        private int gotCoatId;
        /// <summary>
        /// Static, so shared by every instance; this class only clears these three, in OnDismiss.
        /// </summary>
        public static bool globalRequested;
        public static bool friendRequested;
        public static bool teamRequested;

        public GoldenHelmetPage()
        {
            _privateActiveIndexProperty = new UIBinding.IntProperty();
            _privateShowAdvanceProperty = new UIBinding.BoolProperty();
            _privateGoldValProperty = new UIBinding.IntProperty();
            _privateGoldPackValProperty = new UIBinding.IntProperty();
            _privateLeftTimeProperty = new UIBinding.Property<string>();
            _privateAvatarBoxNameProperty = new UIBinding.Property<string>();
            _privateCoatNameProperty = new UIBinding.Property<string>();
            _privateSaleLevelProperty = new UIBinding.IntProperty();
            _privateTip4Property = new UIBinding.Property<string>();
            _privateOffStrProperty = new UIBinding.Property<string>();
            _privateIsEnoughProperty = new UIBinding.IntProperty();
            _privateResList = new UIBinding.Collection<ResContext>();
            _privateBtnList = new UIBinding.Collection<CommonTabBtnContext>();
        }

        public int ActiveIndex
        {
            get { return _privateActiveIndexProperty.GetValue(); }
            set { _privateActiveIndexProperty.SetValue(value, false); }
        }

        public bool ShowAdvance
        {
            get { return _privateShowAdvanceProperty.GetValue(); }
            set { _privateShowAdvanceProperty.SetValue(value, false); }
        }

        public int GoldVal
        {
            get { return _privateGoldValProperty.GetValue(); }
            set { _privateGoldValProperty.SetValue(value, false); }
        }

        public int GoldPackVal
        {
            get { return _privateGoldPackValProperty.GetValue(); }
            set { _privateGoldPackValProperty.SetValue(value, false); }
        }

        public string LeftTime
        {
            get { return _privateLeftTimeProperty.GetValue(); }
            set { _privateLeftTimeProperty.SetValue(value, false); }
        }

        public string AvatarBoxName
        {
            get { return _privateAvatarBoxNameProperty.GetValue(); }
            set { _privateAvatarBoxNameProperty.SetValue(value, false); }
        }

        public string CoatName
        {
            get { return _privateCoatNameProperty.GetValue(); }
            set { _privateCoatNameProperty.SetValue(value, false); }
        }

        public int SaleLevel
        {
            get { return _privateSaleLevelProperty.GetValue(); }
            set { _privateSaleLevelProperty.SetValue(value, false); }
        }

        public string Tip4
        {
            get { return _privateTip4Property.GetValue(); }
            set { _privateTip4Property.SetValue(value, false); }
        }

        public string OffStr
        {
            get { return _privateOffStrProperty.GetValue(); }
            set { _privateOffStrProperty.SetValue(value, false); }
        }

        public int IsEnough
        {
            get { return _privateIsEnoughProperty.GetValue(); }
            set { _privateIsEnoughProperty.SetValue(value, false); }
        }

        public UIBinding.Collection<ResContext> ResList
        {
            get { return _privateResList; }
        }

        public UIBinding.Collection<CommonTabBtnContext> BtnList
        {
            get { return _privateBtnList; }
        }

        /// <summary>
        /// True when no configured season contains the current server time or its close time has
        /// already passed; written only by CheckIfExpired.
        /// </summary>
        public static bool helmetExpire { get; private set; }

        public override void OnCreate()
        {
            // Resources are set up before the tab buttons; neither depends on the other.
            InitResList();
            InitBtnList();
            Messenger.AddListener("UserProfileUpdated", new Messegers.Callback(OnUserProfileUpdate));
        }

        public override void OnBringIn()
        {
            CheckIfExpired();
            ShowAdvance = false;
            // Uses an explicit "Index" parameter when the caller supplies one (it must be a boxed
            // int or the cast throws), otherwise reopens the last active tab, since ActiveIndex
            // survives dismissal while Param is cleared.
            int index = Param.ContainsKey("Index") ? (int)Param["Index"] : ActiveIndex;
            // Calls the handler directly to show the starting tab; the subscription that follows
            // is removed in OnDismiss, so each bring-in adds exactly one handler.
            BtnList_OnItemSelect(BtnList.GetItem(index));
            BtnList.OnItemSelect += BtnList_OnItemSelect;
            RefreshMark();
        }

        public override void OnFinishBringIn()
        {
            PageHepler.ActiveCamera3D(false);
            base.OnFinishBringIn();
            // Both timers are started by method name, so renaming RefreshSeasonRepeating or
            // CheckIfExpired silently stops them; first runs come after 1 second, then every 2 and
            // every 1 second.
            InvokeRepeating("RefreshSeasonRepeating", 1f, 2f);
            InvokeRepeating("CheckIfExpired", 1f, 1f);
        }

        private void RefreshSeasonRepeating()
        {
            ProfileMgr.GoldenHelmetProfile.TryRefreshSeason();
        }

        public override void OnDismiss()
        {
            PageHepler.ActiveCamera3D(true);
            // The argument-less call cancels every pending invoke on this component, including
            // RefreshPerSec from the advance panel.
            CancelInvoke();
            // Cleared so a later bring-in without a new "Index" falls back to ActiveIndex.
            Param.Clear();
            BtnList.OnItemSelect -= BtnList_OnItemSelect;
            base.OnDismiss();
            globalRequested = false;
            friendRequested = false;
            teamRequested = false;
            CancelInvoke("RefreshSeasonRepeating");
        }

        public override void OnDestroy()
        {
            Messenger.RemoveListener("UserProfileUpdated", new Messegers.Callback(OnUserProfileUpdate));
            base.OnDestroy();
        }

        private void CheckIfExpired()
        {
            helmetExpire = !IsInActiveSeason();
        }

        private void BtnList_OnItemSelect(UIBinding.ItemContext itemContext)
        {
            // The collection only holds CommonTabBtnContext items (see InitBtnList), so the cast
            // is expected to succeed.
            CommonTabBtnContext btn = itemContext as CommonTabBtnContext;
            if (lastSelectedBtn != null)
            {
                lastSelectedBtn.BtnActive = false;
            }
            btn.BtnActive = true;
            ActiveIndex = btn.PositionIndex;
            lastSelectedBtn = btn;
            // Opens the child page whose name sits at the chosen position, e.g. PositionIndex 1
            // shows "Helmet_TaskPage".
            ShowTabPage(_tabPage[ActiveIndex], null);
            // The highlight is tracked through BtnActive and lastSelectedBtn, so the collection's
            // own selection is cleared after each pick.
            BtnList.SelectedItem = null;
        }

        private void RefreshMark()
        {
            for (int i = 0, count = BtnList.Count; i < count; i++)
            {
                CommonTabBtnContext btn = BtnList.GetItem(i);
                // Only the reward (0) and task (1) tabs carry a mark; the rank tab at position 2
                // is left unchanged.
                switch (btn.PositionIndex)
                {
                    case 0:
                        btn.MarkVisible = MonoSingleton<UIMark.MarkManager>.Inst.MarkVisible_HelmetReward();
                        break;
                    case 1:
                        btn.MarkVisible = MonoSingleton<UIMark.MarkManager>.Inst.MarkVisible_HelmetTask();
                        break;
                }
            }
        }

        public void ShowAdvancePage()
        {
            ShowAdvance = true;
            // Prices and labels are filled lazily on the first call and then kept, because the
            // fields stay above zero afterwards.
            if (GoldVal <= 0)
            {
                GoldenHelmetCfgTicket ticket = CfgDataCollection.GetGoldenHelmetCfgData(true).GetTicket(1);
                GoldVal = ticket.price;
                GoldenHelmetSeason season = CfgDataCollection.GetGoldenHelmetCfgData(true).GetSeasonAtGivenTime(MonoSingleton<TimeManager>.Inst.ServerTimestamp);
                // Shows the number of the season covering the current server time, or "0" when
                // none does.
                AvatarBoxName = season != null ? season.number.ToString() : "0";
            }
            if (GoldPackVal <= 0)
            {
                GoldenHelmetCfgTicket packTicket = CfgDataCollection.GetGoldenHelmetCfgData(true).GetTicket(2);
                GoldPackVal = packTicket.price;
                string reward = CfgDataCollection.GetGoldenHelmetCfgData(true).GetGoldenRwd(25);
                // Takes the text before the first ':' and then the second '_'-separated part as
                // the coat id; for example "a_12:1" gives "12", which must parse as an int or
                // int.Parse throws.
                string coatId = reward.Split(':')[0].Split('_')[1];
                int plane = CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfo(int.Parse(coatId)).plane;
                CoatName = LocalizeUtils.GetPlaneCode(plane);
                SaleLevel = packTicket.addLevel;
                // The tip gets the bonus levels and their diamond value, e.g. 10 levels with
                // DiamondPerLev 100 gives 10 and 1000.
                Tip4 = LanguageManager.GetValue("GoldVersion_Reward4", SaleLevel, SaleLevel * CfgDataCollection.GetGoldenHelmetCfgData(true).DiamondPerLev);
                OffStr = LocalizeUtils.GetDiscount(packTicket.scale);
            }
            int diamonds = ResHelper.GetResAmount("diamond");
            IsEnough = 0;
            // Example: with GoldVal 300 and GoldPackVal 800, holding 500 diamonds gives 2, and
            // holding 200 gives 1 because the second check runs last.
            if (diamonds < GoldPackVal)
            {
                IsEnough = 2;
            }
            if (diamonds < GoldVal)
            {
                IsEnough = 1;
            }
            // Starts the countdown immediately and repeats it each second until OnTapReturn,
            // OnDismiss or the season's end cancels it.
            InvokeRepeating("RefreshPerSec", 0f, 1f);
        }

        private void OnUserProfileUpdate()
        {
            // Expiry is refreshed first, then the resource counters and tab marks are redrawn from
            // the updated profile.
            CheckIfExpired();
            for (int i = 0, count = ResList.Count; i < count; i++)
            {
                ResContext res = ResList.GetItem(i);
                res.Refresh();
            }
            RefreshMark();
        }

        private void InitBtnList()
        {
            for (int count = btnTags.Count, i = 0; i < count; i++)
            {
                // Fetches the item at position i from BtnList; only the label is set here, one per
                // entry in btnTags.
                CommonTabBtnContext btn = UIBinding.UIBindingHelper.GetItem<CommonTabBtnContext>(i, BtnList);
                btn.BtnName = LanguageManager.GetValue(btnTags[i]);
            }
        }

        private void InitResList()
        {
            List<string> resNames = new List<string> { "diamond", "gold" };
            for (int count = resNames.Count, i = 0; i < count; i++)
            {
                ResContext res = UIBinding.UIBindingHelper.GetItem<ResContext>(i, ResList);
                res.Init(resNames[i], true);
                res.Active = true;
                // Tags each counter with this page's name; Refresh then fills in the current
                // amount.
                res.fromBasePage = "GoldenHelmetPage";
                res.Refresh();
            }
        }

        private void RefreshPerSec()
        {
            // Once expired the text is left at its last value rather than being cleared.
            if (helmetExpire)
            {
                return;
            }
            double now = MonoSingleton<TimeManager>.Inst.ServerTimestamp;
            GoldenHelmetSeason season = CfgDataCollection.GetGoldenHelmetCfgData(true).GetSeasonAtGivenTime(now);
            if (season != null)
            {
                DateTime nowTime = TimeManager.TimestampToLocalTime(now);
                DateTime closeTime = TimeManager.TimestampToLocalTime(season.closeTimestamp);
                // Both timestamps are converted to local time before subtracting, so the remaining
                // span is the difference of the two converted times.
                TimeSpan left = closeTime - nowTime;
                double seconds = left.TotalSeconds;
                if (seconds <= 0d)
                {
                    // This argument-less cancel also stops the season refresh and expiry timers
                    // started in OnFinishBringIn, not just this countdown.
                    CancelInvoke();
                    LeftTime = LanguageManager.GetValue("ActivityEnds");
                }
                else
                {
                    // Prefix text followed by the remaining time, formatted by TimeFormatter with
                    // unit type t3 and wrapped in a color tag.
                    LeftTime = LanguageManager.GetAddColonValue("LeftIn", AppendPos.Rear) + "<color=#93BFF4FF>" + TimeFormatter.FormatTime(seconds, TimeFormatter.TimeUnitType.t3) + "</color>";
                }
            }
            else
            {
                CancelInvoke();
                LeftTime = LanguageManager.GetValue("ActivityEnds");
            }
        }

        /// <summary>
        /// Same season lookup as RefreshPerSec: true only when a season covers the current time and
        /// its close time is strictly later.
        /// </summary>
        private bool IsInActiveSeason()
        {
            double now = MonoSingleton<TimeManager>.Inst.ServerTimestamp;
            GoldenHelmetSeason season = CfgDataCollection.GetGoldenHelmetCfgData(true).GetSeasonAtGivenTime(now);
            if (season != null)
            {
                DateTime nowTime = TimeManager.TimestampToLocalTime(now);
                DateTime closeTime = TimeManager.TimestampToLocalTime(season.closeTimestamp);
                TimeSpan left = closeTime - nowTime;
                if (left.TotalSeconds > 0d)
                {
                    return true;
                }
            }
            return false;
        }

        public void OnTapReturn()
        {
            // Taps before the bring-in has finished are ignored.
            if (!IsFinishedBringIn)
            {
                return;
            }
            // Back works in two steps: first it closes the advance panel and stops its countdown,
            // and a second tap leaves the page.
            if (ShowAdvance)
            {
                CancelInvoke("RefreshPerSec");
                ShowAdvance = false;
            }
            else
            {
                Hide();
                // After hiding, the player is sent to page 1001, and a coat recorded during this
                // visit is then focused with its effect played.
                PageHepler.RedircetToPage(1001);
                if (gotCoatId > 0)
                {
                    CoatEtcInfo coatInfo = CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfo(gotCoatId);
                    if (coatInfo != null)
                    {
                        MonoSingleton<Han>.Inst.FocusPlane(coatInfo.plane, gotCoatId);
                        Singleton<ParticleControllerUtil>.Inst.Play("NewCoat", 0);
                    }
                    gotCoatId = 0;
                }
            }
        }

        public void OnTapInfo()
        {
            PageMgr.ShowPopPage("PopPage_InfoWithPoints", PageParam.Hash(new object[] { "title", LanguageManager.GetValue("TopGun_Intro"), "msg", LanguageManager.GetValue("TopGun_Rules") }));
        }

        public void OnTapGold()
        {
            // Checks both the cached flag and a fresh season lookup, since the cached flag can
            // trail the clock by up to a second.
            if (helmetExpire || !IsInActiveSeason())
            {
                MonoSingleton<TipsMar>.Inst.Create("EventClosed_Tip2", TipsType.Warning);
                return;
            }
            PurchaseConfirmPage.Show("Advanced", LanguageManager.GetValue("PurchaseGoldVersionConfirmMsg", LanguageManager.GetValue("GoldVersion")), new Action(() =>
            {
                // Checked again inside the confirm callback because the season may close while the
                // dialog is open.
                if (IsInActiveSeason())
                {
                    // Ticket 1 is the single ticket whose price ShowAdvancePage loaded into
                    // GoldVal; the panel is closed once the purchase is requested.
                    ProfileMgr.GoldenHelmetProfile.PurchaseGoldenHelmetTicket(1);
                    ShowAdvance = false;
                }
                else
                {
                    MonoSingleton<TipsMar>.Inst.Create("EventClosed_Tip2", TipsType.Warning);
                }
            }), "diamond", GoldVal, null);
        }

        public void OnTapGoldPack()
        {
            if (helmetExpire || !IsInActiveSeason())
            {
                MonoSingleton<TipsMar>.Inst.Create("EventClosed_Tip2", TipsType.Warning);
                return;
            }
            PurchaseConfirmPage.Show("Advanced", LanguageManager.GetValue("PurchaseGoldVersionConfirmMsg", LanguageManager.GetValue("GoldVersionPackage")), new Action(() =>
            {
                if (IsInActiveSeason())
                {
                    // Ticket 2 is the pack; its price and bonus levels come from the same ticket
                    // entry read in ShowAdvancePage.
                    ProfileMgr.GoldenHelmetProfile.PurchaseGoldenHelmetTicket(2);
                    ShowAdvance = false;
                }
                else
                {
                    MonoSingleton<TipsMar>.Inst.Create("EventClosed_Tip2", TipsType.Warning);
                }
            }), "diamond", GoldPackVal, null);
        }

        public void RecordGotCoat(int coatId)
        {
            // Stored until the next return tap leaves the page, where the coat is focused and the
            // value reset.
            gotCoatId = coatId;
        }
    }
}
