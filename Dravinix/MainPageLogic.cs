/*
 * Drives the main hangar page by keeping a MainModel in step with game singletons. The view is
 * bound to that model, so every field set here updates the UI. Awake binds the model, seeds
 * ownership snapshots and subscribes to messenger events, and OnDestroy removes the same
 * subscriptions. Update polls frequently changing values every frame and runs slower refreshes
 * once per second. Events such as profile, pack, push-plane and premium updates all rebuild page
 * state through InitPage, while plane changes go through SetPlaneAndCategoryAndState, which also
 * rebuilds the page-index dots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CYBEVIO;
using EZData;

public class MainPageLogic : BasePage
{
    public UIGrid grid;
    public UIGrid dotGrid;
    public UIGrid classGrid;
    /// <summary>
    /// Created in Awake and set as the view context, so it must exist before any handler or Update
    /// runs.
    /// </summary>
    private MainModel mainModel;

    public SwitchPlaneClassCtl switchPlaneClassCtl;

    /// <summary>
    /// Owned-plane names already known to this page; UserProfileUpdated compares against it to find
    /// newly acquired planes.
    /// </summary>
    private List<string> lastOwnPlanes = new List<string>();
    /// <summary>
    /// Planes acquired since Awake that have not been selected yet; they drive the per-category
    /// new-plane flags in RefreshNewPlaneFlag.
    /// </summary>
    private List<string> newOwnPlanes = new List<string>();
    /// <summary>
    /// Seconds between the periodic grid reposition and badge refreshes in Update.
    /// </summary>
    private float updateGridinterval = 1f;
    /// <summary>
    /// Countdown toward the next periodic refresh; it starts at 0, so the first Update runs the
    /// refresh at once.
    /// </summary>
    private float interval;
    /// <summary>
    /// True once category 4 has owned planes, so the new-plane badge for that category is raised at
    /// most once per page lifetime.
    /// </summary>
    private bool hasNewAir;
    private bool hasNewArmy;
    private bool hasNewNavy;

    private void Awake()
    {
        mainModel = new MainModel(UserProfile.inst);
        View.SetContext(mainModel);

        Messenger<string>.AddListener("ChangePlane", this.OnChangePlane);
        Messenger.AddListener("PushPlaneUpdate", this.PushPlaneUpdate);
        Messenger.AddListener("UserProfileUpdated", this.UserProfileUpdated);
        Messenger.AddListener("PushPackUpdate", this.PushPackUpdate);
        Messenger.AddListener("SpecialPushPackUpdate", this.PushPackUpdate);
        Messenger.AddListener("TutorialMgrStopWork", this.TutorialMgrStopWork);
        Messenger.AddListener("ReceivedLevelRaceReward", this.OnReceivedLevelRaceReward);
        Messenger.AddListener("PremiumUpdate", this.PremiumUpdate);

        TutorialMgr.Inst.EnterHangar();
        LevelRaceRecordMgr.Inst.CheckoutThisWeek();

        // The room badge is read here only from level 6 upward; after that, Update keeps it
        // current only while it is still set.
        if (UserProfile.inst.Level >= 6)
        {
            RefreshNewInRoom();
        }

        MonoSingleton<PushPackManager>.inst.UpdateStarterPackData();

        RefreshVsPoint();

        // Seeds the three category flags from planes already owned, so InitPage treats only later
        // acquisitions in categories 4 to 6 as new.
        for (int i = 4; i <= 6; i++)
        {
            List<string> planes = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneList((PlaneCategory)i);
            List<string> result1 = planes.Intersect(Singleton<PlaneRecordMgr>.inst.OwnerPlanes).ToList();
            if (result1.Count > 0)
            {
                if (i == 4)
                {
                    hasNewAir = true;
                }
                else if (i == 6)
                {
                    hasNewNavy = true;
                }
                else if (i == 5)
                {
                    hasNewArmy = true;
                }
            }
        }

        // Snapshot of current ownership, so planes owned at load are never reported as new.
        foreach (var p in Singleton<PlaneRecordMgr>.inst.OwnerPlanes)
        {
            lastOwnPlanes.Add(p);
        }
    }

    private void Start()
    {
        // Restores the previously shown plane when the model has none yet; it runs after Awake, so
        // the listeners are already in place.
        if (Han.Exist())
        {
            string planeName = Han.inst.currentPlaneName;
            if (string.IsNullOrEmpty(mainModel.CurrentPlane) && !string.IsNullOrEmpty(planeName))
            {
                OnChangePlane(planeName);
            }
        }
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        InitPage();
    }

    /// <summary>
    /// The chat badge is shown only when the room badge is off and there are unread team messages;
    /// a room badge always hides it.
    /// </summary>
    private void UpdateChatMsgNotify()
    {
        if (!mainModel.NewInRoom)
        {
            if (AVChatMessageHandler.inst.UnreadTeamMessageCount > 0)
            {
                mainModel.ChatAndRoomNotifyVisible = true;
            }
            else
            {
                mainModel.ChatAndRoomNotifyVisible = false;
            }
        }
        else
        {
            mainModel.ChatAndRoomNotifyVisible = false;
        }
    }

    private void ResetGridPosition()
    {
        grid.repositionNow = true;
        dotGrid.repositionNow = true;
        classGrid.repositionNow = true;
    }

    /// <summary>
    /// Cheap visibility flags are copied every frame; grid repositioning and the mode and room
    /// badges wait for the one-second interval.
    /// </summary>
    void Update()
    {
        mainModel.VideoADVisible = VideoAd.inst.VideoAvailable;
        mainModel.AchievementBadge = AchievementManager.inst.AchievementBadge;
        // Gift buttons stay hidden while the tutorial is running.
        mainModel.GiftVisibleA = !TutorialMgr.Inst.IsWork && DataMgrSingleton<GiftDataManager>.Inst.GiftAVisible;
        mainModel.GiftVisibleB = !TutorialMgr.Inst.IsWork && DataMgrSingleton<GiftDataManager>.Inst.GiftBVisible;
        mainModel.SpecialPushPackButtonVisible = MonoSingleton<SpecialPushPackManager>.inst.Visible;

        interval -= Time.deltaTime;
        if (interval <= 0f)
        {
            ResetGridPosition();
            interval = updateGridinterval;
            if (mainModel.HasNewModeOpen)
                RefresgNewMode();
            if (mainModel.NewInRoom)
            {
                RefreshNewInRoom();
            }
        }

        // Hire countdown: remaining = Duration minus seconds since the hire time. For example,
        // Duration 3600, hired at 1000 and server time 4000 gives 600.
        if (Singleton<PlaneRecordMgr>.inst.HirePlanes.ContainsKey(mainModel.CurrentPlane))
        {
            int remainSeconds = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(mainModel.CurrentPlane).Duration - ((int)MonoBehaviourSingleton<TimeManager>.inst.ServerTime - Singleton<PlaneRecordMgr>.inst.HirePlanes[mainModel.CurrentPlane]);
            // When the hire has run out and the state index is still 1, the page is rebuilt and
            // the plane's state is recomputed; the countdown text then stops updating.
            if (remainSeconds <= 0)
            {
                if (mainModel.PlaneStateIndex == 1)
                {
                    InitPage();
                    SetPlaneAndCategoryAndState(mainModel.CurrentPlane);
                }
            }
            else
            {
                mainModel.ExpirePlaneTime = TimeFormatter.ConvertToTime(remainSeconds);
            }
        }

        UpdateChatMsgNotify();

        // The push-plane expiry text is refreshed only while a push plane is active.
        if (!string.IsNullOrEmpty(MonoSingleton<PushPlaneManager>.inst.pushPlaneName))
        {
            mainModel.ExpireTime = TimeFormatter.ConvertToTime((float)MonoSingleton<PushPlaneManager>.inst.leftSeconds);
        }
    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("ChangePlane", this.OnChangePlane);
        Messenger.RemoveListener("PushPlaneUpdate", this.PushPlaneUpdate);
        Messenger.RemoveListener("PushPackUpdate", this.PushPackUpdate);
        Messenger.RemoveListener("SpecialPushPackUpdate", this.PushPackUpdate);
        Messenger.RemoveListener("UserProfileUpdated", this.UserProfileUpdated);
        Messenger.RemoveListener("TutorialMgrStopWork", this.TutorialMgrStopWork);
        Messenger.RemoveListener("ReceivedLevelRaceReward", this.OnReceivedLevelRaceReward);
        Messenger.RemoveListener("PremiumUpdate", this.PremiumUpdate);
    }

    /// <summary>
    /// Rebuilds all badge and button state from the singletons; it is called on bring-in and by
    /// every update event, so it must be safe to run repeatedly.
    /// </summary>
    private void InitPage()
    {
        mainModel.DailyBounsVisible = BonusRecordMgr.Inst.GenerateDailyBonus();
        mainModel.SpecialDailyBounsVisible = BonusRecordMgr.Inst.GenerateSpecialDailyBonus();
        bool status = BonusRecordMgr.Inst.GenerateIapBonus();
        // A failed IAP bonus generation shows 0 rather than a stale amount.
        mainModel.IAPBonusAmount = status ? BonusRecordMgr.Inst.IapBonusAmount : 0;
        mainModel.HasNewModeOpen = MonoSingleton<LocalUserProfileManager>.inst.AnyNewMode;
        if (mainModel.SpecialDailyBounsVisible)
        {
            SpecialDailyBonus dailyBonus = BonusRecordMgr.Inst.SpecialDailyBonus;
            if (dailyBonus != null)
            {
                // Tags other than the three listed keep type 0; if no bonus object exists, the
                // previous value is left unchanged.
                mainModel.SpecialDateType = 0;
                switch (dailyBonus.tag)
                {
                    case "DBN_Christmas":
                        mainModel.SpecialDateType = 1;
                        break;
                    case "DBN_NewYear":
                        mainModel.SpecialDateType = 2;
                        break;
                    case "DBN_NewYearCN":
                        mainModel.SpecialDateType = 3;
                        break;
                }
            }
        }

        // The four push-plane flags are cleared first so that a category no longer displayable
        // loses its button.
        mainModel.HasPushPlane = false;
        mainModel.HasPushPlane2 = false;
        mainModel.HasPushPlane3 = false;
        mainModel.HasPushPlane4 = false;
        // Covers categories 7 through 10; only those equal to X, X2, X3 or X4 set a flag.
        for (int i = 7; i <= 10; i++)
        {
            PlaneCategory category = (PlaneCategory)i;
            bool hasPushPlane = HasPlaneToDisplay(category);
            var pushPlanes = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneList(category);
            if (hasPushPlane)
            {
                if (category == PlaneCategory.X)
                {
                    mainModel.HasPushPlane = true;
                }
                else if (category == PlaneCategory.X2)
                {
                    mainModel.HasPushPlane2 = true;
                }
                else if (category == PlaneCategory.X3)
                {
                    mainModel.HasPushPlane3 = true;
                }
                else if (category == PlaneCategory.X4)
                {
                    mainModel.HasPushPlane4 = true;
                }
            }
            // The new-push-plane tip is set only before RunOnlyOnce.NewPushPlane is set, and only
            // for the category that contains the current push plane.
            if (!RunOnlyOnce.NewPushPlane && !string.IsNullOrEmpty(MonoSingleton<PushPlaneManager>.inst.pushPlaneName) && pushPlanes.Contains(MonoSingleton<PushPlaneManager>.inst.pushPlaneName))
            {
                SetNewPushPlaneTip(category);
            }
        }
        // Set after the loop, so every category is checked in the same pass before the tip is
        // locked out.
        if (!RunOnlyOnce.NewPushPlane && !string.IsNullOrEmpty(MonoSingleton<PushPlaneManager>.inst.pushPlaneName))
        {
            RunOnlyOnce.NewPushPlane = true;
        }

        // Raises a category's new badge only on the first pass where it has owned planes and Awake
        // did not already see ownership there; the presence flag is set on every such pass.
        for (int i = 4; i <= 6; i++)
        {
            List<string> planes = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneList((PlaneCategory)i);
            List<string> result1 = planes.Intersect(Singleton<PlaneRecordMgr>.inst.OwnerPlanes).ToList();
            if (result1.Count > 0)
            {
                if (i == 4)
                {
                    if (!hasNewAir)
                    {
                        mainModel.HasNewAirPushPlane = true;
                        hasNewAir = true;
                    }
                    mainModel.HasAirPushPlane = true;
                }
                else if (i == 5)
                {
                    if (!hasNewArmy)
                    {
                        mainModel.HasNewArmyPushPlane = true;
                        hasNewArmy = true;
                    }
                    mainModel.HasArmyPushPlane = true;
                }
                else if (i == 6)
                {
                    if (!hasNewNavy)
                    {
                        mainModel.HasNewNavyPushPlane = true;
                        hasNewNavy = true;
                    }
                    mainModel.HasNavyPushPlane = true;
                }
            }
        }

        // With no active push plane, any remaining new-push-plane tip is cleared.
        if (string.IsNullOrEmpty(MonoSingleton<PushPlaneManager>.inst.pushPlaneName))
        {
            DisableNewPushPlaneTip();
        }

        mainModel.HasXPPremium = PremiumRecordMgr.Inst.IsActive(PremiumType.Exp);
        mainModel.HasGoldPremium = PremiumRecordMgr.Inst.IsActive(PremiumType.Gold);
        mainModel.HasArmorPremium = PremiumRecordMgr.Inst.IsActive(PremiumType.Armor);
        mainModel.HasAttackPremium = PremiumRecordMgr.Inst.IsActive(PremiumType.Attack);
        // The aggregate premium flag is true if any of the four premium types is active.
        mainModel.HasPremium = mainModel.HasAttackPremium || mainModel.HasArmorPremium || mainModel.HasGoldPremium || mainModel.HasXPPremium;

        mainModel.PushPackButtonVisible = !string.IsNullOrEmpty(MonoSingleton<PushPackManager>.inst.pushPackName);
        mainModel.SpecialPushPackButtonVisible = MonoSingleton<SpecialPushPackManager>.inst.Visible;

        mainModel.SpecialPushPackSprite = UIDataUtils.GetSpecialPackSprite(MonoSingleton<SpecialPushPackManager>.inst.specialPushPackName);
        mainModel.SpecialPushName = LocalizeUtils.GetSpecialPackShortName(MonoSingleton<SpecialPushPackManager>.inst.specialPushPackName);
        mainModel.SpecialPushSprite = UIDataUtils.GetSpecialSprite(MonoSingleton<SpecialPushPackManager>.inst.specialPushPackName);

        // Equipment is shown as locked whenever the profile cannot create equipment.
        mainModel.IsEquipmentLocked = !UserProfile.inst.CanCreateEquipment();

        mainModel.PvpBounsVisible = false;

        grid.repositionNow = true;
        classGrid.repositionNow = true;

        RefreshPlaneClassBtns();

        OnReceivedLevelRaceReward();

        RefreshNewInShop();
    }

    /// <summary>
    /// A category is displayable if the player owns a plane in it, if it holds the active push
    /// plane, or if any of its planes was ever hired; these are checked in that order, and the
    /// first hit ends the checks.
    /// </summary>
    private bool HasPlaneToDisplay(PlaneCategory curCat)
    {
        var planeNames = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneList(curCat);
        int ownerCount = Singleton<PlaneRecordMgr>.inst.GetOwnedPlaneCount(curCat);
        bool hasPlane = false;
        if (ownerCount > 0)
        {
            hasPlane = true;
        }
        if (!hasPlane && !string.IsNullOrEmpty(MonoSingleton<PushPlaneManager>.inst.pushPlaneName) && planeNames.Contains(MonoSingleton<PushPlaneManager>.inst.pushPlaneName))
        {
            hasPlane = true;
        }

        if (!hasPlane)
        {
            hasPlane = WasRentAnyoneEver(planeNames);
        }

        return hasPlane;
    }

    /// <summary>
    /// Scans the hire records for any key in the given list; a null or empty list returns false,
    /// and empty keys are skipped.
    /// </summary>
    private bool WasRentAnyoneEver(List<string> planes)
    {
        if (planes == null || planes.Count <= 0)
            return false;
        var hirePlanes = Singleton<PlaneRecordMgr>.inst.HirePlanes;
        foreach (var i in hirePlanes)
        {
            if (!string.IsNullOrEmpty(i.Key) && planes.Contains(i.Key))
                return true;
        }
        return false;
    }

    /// <summary>
    /// The shop badge needs an open push period, a non-empty current push plane and a stored day
    /// different from today's local date. Both dates are "yyyy-MM-dd" strings, so any other stored
    /// value counts as not today.
    /// </summary>
    private void RefreshNewInShop()
    {
        bool flag = false;
        if (StorePushPlaneRecordMgr.Inst.GetOpenSustainSeconds() > 0)
        {
            string NewInShopDay = MonoSingleton<LocalUserProfileManager>.inst.GetString("LastNewInShopDay", string.Empty);
            string TodayStr = System.DateTime.Now.ToString("yyyy-MM-dd");
            if (NewInShopDay != TodayStr)
            {
                string PlaneName = StorePushPlaneRecordMgr.Inst.GetCurrentPushPlane();
                if (!string.IsNullOrEmpty(PlaneName))
                {
                    flag = true;
                }
            }
        }
        mainModel.NewInShop = flag;
    }

    private void RefreshNewInRoom()
    {
        // The room badge is set if either the chat room or the PVP room is flagged as new.
        mainModel.NewInRoom = MonoSingleton<LocalUserProfileManager>.inst.ChatRoomNew || MonoSingleton<LocalUserProfileManager>.inst.PvpRoomNew;
    }

    private void RefresgNewMode()
    {
        mainModel.HasNewModeOpen = MonoSingleton<LocalUserProfileManager>.inst.AnyNewMode;
    }

    /// <summary>
    /// Runs only after the BuyMissile stage is complete; it re-reads gift A visibility, since
    /// Update gates gifts on the tutorial state.
    /// </summary>
    private void TutorialMgrStopWork()
    {
        if (TutorialMgr.Inst.IsComplete(TutorialStage.BuyMissile))
        {
            mainModel.GiftVisibleA = !TutorialMgr.Inst.IsWork && DataMgrSingleton<GiftDataManager>.Inst.GiftAVisible;
            grid.repositionNow = true;
            classGrid.repositionNow = true;

            RefreshPlaneClassBtns();
        }
    }

    private void RefreshPlaneClassBtns()
    {
        switchPlaneClassCtl.Refresh();
    }

    /// <summary>
    /// Clears all four tips; SetNewPushPlaneTip calls this first, so at most one tip is set at a
    /// time.
    /// </summary>
    private void DisableNewPushPlaneTip()
    {
        mainModel.HasNewPushPlane = false;
        mainModel.HasNewPushPlane2 = false;
        mainModel.HasNewPushPlane3 = false;
        mainModel.HasNewPushPlane4 = false;
    }

    private void SetNewPushPlaneTip(PlaneCategory category)
    {
        DisableNewPushPlaneTip();
        if (category == PlaneCategory.X)
        {
            mainModel.HasNewPushPlane = true;
        }
        else if (category == PlaneCategory.X2)
        {
            mainModel.HasNewPushPlane2 = true;
        }
        else if (category == PlaneCategory.X3)
        {
            mainModel.HasNewPushPlane3 = true;
        }
        else if (category == PlaneCategory.X4)
        {
            mainModel.HasNewPushPlane4 = true;
        }
    }

    /// <summary>
    /// Makes planeName the page's current plane and fills its name, category, state, cost, unlock
    /// text, index dots and hire info.
    /// </summary>
    private void SetPlaneAndCategoryAndState(string planeName)
    {
        if (string.IsNullOrEmpty(MonoSingleton<PushPlaneManager>.inst.pushPlaneName))
        {
            DisableNewPushPlaneTip();
        }
        // Selecting the active push plane itself also dismisses its tip.
        if (planeName == MonoSingleton<PushPlaneManager>.inst.pushPlaneName)
        {
            DisableNewPushPlaneTip();
        }

        var planeInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planeName);
        mainModel.CurrentPlane = planeName;
        mainModel.CurrentPlaneName = LocalizeUtils.GetPlaneName(planeName);

        var category = planeInfo.Category;
        var parameter = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        mainModel.PlaneNatSprite = UIDataUtils.GetPlaneNatureIcon(parameter.Nature);
        mainModel.CurrentCategoryIndex = (int)category;
        // Builds the owned-count text from the localized category name and the owned count for
        // that category.
        mainModel.CategoryPlaneInfo = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("OwnedPlaneCount", MonoBehaviourSingleton<LanguageManager>.inst.GetValue(category.ToString()), Singleton<PlaneRecordMgr>.inst.GetOwnedPlaneCount(category));
        // GetPlaneState can also set IsFirstHirePlane on the model as a side effect.
        var state = GetPlaneState(planeName);
        mainModel.PlaneStateIndex = (int)state;

        // The record's current plane changes only for owned planes, or for the active push plane
        // when it can be test-flown; other planes are only previewed.
        if (Singleton<PlaneRecordMgr>.inst.ContainsPlane(planeName) || (Singleton<PlaneRecordMgr>.inst.PlaneCanTestFly(planeName) && MonoSingleton<PushPlaneManager>.inst.pushPlaneName == planeName))
        {
            Singleton<PlaneRecordMgr>.inst.CurrentPlane = planeName;
        }

        // Unlock text is written only for Locked and BuyEarly states; for other states UnlockCond
        // keeps its previous value.
        if (state == PlaneState.Locked || state == PlaneState.BuyEarly)
        {
            if (planeInfo.UnlockType == PlaneUnlockType.level)
            {
                mainModel.UnlockCond = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LevelLock", planeInfo.UnlockArg);
            }
            else if (planeInfo.UnlockType == PlaneUnlockType.starNum)
            {
                mainModel.UnlockCond = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("StarLock", planeInfo.UnlockArg);
            }
            else if (planeInfo.UnlockType == PlaneUnlockType.medal)
            {
                mainModel.UnlockCond = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MedalLock", planeInfo.UnlockArg);
            }
        }
        if (state == PlaneState.PushBuy)
        {
            // Two named planes get their own button text; every other push plane uses the generic
            // text.
            if (planeName == "YF-23")
            {
                mainModel.PushPlaneButtonTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AcePlane");
            }
            else if (planeName == "FA-Y37")
            {
                mainModel.PushPlaneButtonTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("HirePlane");
            }
            else
            {
                mainModel.PushPlaneButtonTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("FeaturedPlane");
            }
        }

        mainModel.CostVal = planeInfo.Cost.CostValue;
        mainModel.CostIcon = UIDataUtils.GetCostSprite(planeInfo.Cost.CostType);

        var planeNames = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneList(category);

        // Pruning makes the list match the planes actually shown, so the index and size below
        // count visible planes only.
        Han.PruneSpecialTagPlane(planeNames);
        Han.PruneXCategoryPlane(category, planeNames);
        MonoSingleton<Han>.inst.RemoveCashPackPlaneIfNotOwn(planeNames);

        // PlaneIndex is 1-based and PlaneSize is the count plus one. For example, the list [a, b,
        // c] with b selected gives index 2 and size 4; a plane pruned out gives index 0.
        mainModel.PlaneIndex = planeNames.IndexOf(planeName) + 1;
        mainModel.PlaneSize = planeNames.Count + 1;

        RefreshDots();
        dotGrid.repositionNow = true;

        // Categories X2 to X4 count as hire planes only when their Duration is non-zero; the tech
        // text shows the progress as a percentage, so 0.456 becomes ": 46%".
        if (category == PlaneCategory.X2 && DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planeName).Duration != 0)
        {
            mainModel.IsHirePlane = true;
            mainModel.HirePlaneTech = $": {Utils.CaclTechProgress(mainModel.CurrentPlane) * 100:F0}%";
        }
        else if (category == PlaneCategory.X3 && DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planeName).Duration != 0)
        {
            mainModel.IsHirePlane = true;
            mainModel.HirePlaneTech = $": {Utils.CaclTechProgress(mainModel.CurrentPlane) * 100:F0}%";
        }
        else if (category == PlaneCategory.X4 && DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planeName).Duration != 0)
        {
            mainModel.IsHirePlane = true;
            mainModel.HirePlaneTech = $": {Utils.CaclTechProgress(mainModel.CurrentPlane) * 100:F0}%";
        }
        else
        {
            mainModel.IsHirePlane = false;
        }

        RefreshPlaneClassBtns();
    }

    /// <summary>
    /// States are checked in priority order: owned, then an existing hire record, then push-plane
    /// states, then unlocked, then buy early, with locked as the fallback.
    /// </summary>
    private PlaneState GetPlaneState(string planeName)
    {
        if (Singleton<PlaneRecordMgr>.inst.ContainsPlane(planeName))
        {
            return PlaneState.Owner;
        }

        if (Singleton<PlaneRecordMgr>.inst.HirePlanes.ContainsKey(planeName))
        {
            // An existing hire record means the hire was used before, so the page is told this is
            // not a first hire.
            mainModel.IsFirstHirePlane = false;
            return PlaneState.Expired;
        }

        if (DataMgrSingleton<PlaneEtcInfoMgr>.Inst.IsPushPlane(planeName))
        {
            if (Singleton<PlaneRecordMgr>.inst.PlaneCanTestFly(planeName))
            {
                return PlaneState.TestFly;
            }

            // A push plane that can be hired but has no record is reported as Expired with
            // IsFirstHirePlane set.
            if (Singleton<PlaneRecordMgr>.inst.IsHirePlane(planeName))
            {
                mainModel.IsFirstHirePlane = true;
                return PlaneState.Expired;
            }

            return PlaneState.PushBuy;
        }

        if (DataMgrSingleton<PlaneEtcInfoMgr>.Inst.IsPlaneUnlocked(planeName))
        {
            return PlaneState.Unlocked;
        }

        if (DataMgrSingleton<PlaneEtcInfoMgr>.Inst.CanAdvanceBuy(planeName))
        {
            return PlaneState.BuyEarly;
        }

        return PlaneState.Locked;
    }

    /// <summary>
    /// Turns the pending new planes into one flag per category; a category is flagged if at least
    /// one of its new planes is still unselected.
    /// </summary>
    private void RefreshNewPlaneFlag()
    {
        Dictionary<PlaneCategory, bool> newOwnPlaneDict = new Dictionary<PlaneCategory, bool>();
        foreach (var p in newOwnPlanes)
        {
            var category = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneCategory(p);
            newOwnPlaneDict[category] = true;
        }

        // The two lists are paired by position, so an entry added to one needs its match at the
        // same position in the other.
        var categoryList = new List<PlaneCategory>() { PlaneCategory.B, PlaneCategory.A, PlaneCategory.S, PlaneCategory.X, PlaneCategory.X2, PlaneCategory.X3, PlaneCategory.X4, PlaneCategory.Air, PlaneCategory.Army, PlaneCategory.Navy };
        var propList = new List<EZData.Property<bool>>() { mainModel.NewPlane.BProperty, mainModel.NewPlane.AProperty, mainModel.NewPlane.SProperty, mainModel.NewPlane.XProperty, mainModel.NewPlane.X2Property, mainModel.NewPlane.X3Property, mainModel.NewPlane.X4Property, mainModel.NewPlane.AirProperty, mainModel.NewPlane.ArmyProperty, mainModel.NewPlane.NavyProperty };

        for (int i = 0; i < categoryList.Count; i++)
        {
            var contain = newOwnPlaneDict.ContainsKey(categoryList[i]);
            propList[i].SetValue(contain);
        }
    }

    private void OnChangePlane(string planeName)
    {
        SetPlaneAndCategoryAndState(planeName);
        // Viewing a plane clears its new mark, and the category flags are then recomputed.
        newOwnPlanes.Remove(mainModel.CurrentPlane);
        RefreshNewPlaneFlag();
    }

    /// <summary>
    /// Re-applies the current plane before InitPage so that state and cost reflect the updated
    /// profile, then broadcasts the plane for any "BuyPlane" listeners.
    /// </summary>
    private void UserProfileUpdated()
    {
        SetPlaneAndCategoryAndState(mainModel.CurrentPlane);
        InitPage();
        Messenger<string>.Broadcast("BuyPlane", mainModel.CurrentPlane);

        // Any owned plane not seen before is added to both lists; the lastOwnPlanes entry keeps it
        // from being reported twice.
        foreach (var p in Singleton<PlaneRecordMgr>.inst.OwnerPlanes)
        {
            if (!lastOwnPlanes.Contains(p) && !newOwnPlanes.Contains(p))
            {
                lastOwnPlanes.Add(p);
                newOwnPlanes.Add(p);
            }
        }
        newOwnPlanes.Remove(mainModel.CurrentPlane);
        RefreshNewPlaneFlag();

        RefreshVsPoint();
    }

    private void RefreshVsPoint()
    {
        // A negative season value shows the new-season marker and falls back to the overall point
        // total. For example, season -1 and total 1200 show 1200.
        mainModel.NewSeasonVisible = UserProfile.inst.SeasonVSPoint < 0;
        mainModel.VSPoint = UserProfile.inst.SeasonVSPoint < 0 ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint;
    }

    private void PushPlaneUpdate()
    {
        InitPage();
    }

    void PushPackUpdate()
    {
        InitPage();
    }

    void PremiumUpdate()
    {
        InitPage();
    }

    private void OnReceivedLevelRaceReward()
    {
        // The out value is not used; only the return value decides whether the reward window is
        // open.
        var flag = 0;
        var v = LevelRaceRecordMgr.Inst.CalcOpenTimeOffset(out flag);
        if (v)
        {
            // The reward badge is suppressed while the new-mode badge is set, and is false
            // whenever the window is closed.
            if (!mainModel.HasNewModeOpen)
            {
                mainModel.HasLevelRaceReward = LevelRaceRecordMgr.Inst.HasAnyReward();
            }
            else
            {
                mainModel.HasLevelRaceReward = false;
            }
        }
        else
        {
            mainModel.HasLevelRaceReward = false;
        }
    }

    /// <summary>
    /// Shows one dot per visible plane (PlaneSize - 1); the dot at PlaneIndex - 1 is marked
    /// selected and animated, and the others are reset to normal size.
    /// </summary>
    private void RefreshDots()
    {
        int idx = 0;
        int checkedIdx = mainModel.PlaneIndex - 1;
        int j = mainModel.PlaneSize - 1;

        // Stops any earlier scale animation by name; this works only because the animation is
        // started by the same string.
        base.StopCoroutine("ScaleDotAnim");
        for (; idx < j; idx++)
        {
            UIPageIdxDotModel dot = GetDoItem(idx);

            if (idx == checkedIdx)
            {
                dot.Selected = true;
                // The coroutine is started only when the object is active, because Unity cannot
                // start coroutines on an inactive object.
                if (base.gameObject.activeInHierarchy)
                {
                    StartCoroutine("ScaleDotAnim", dot);
                }
            }
            else
            {
                dot.Selected = false;
                dot.Size = UIPageIdxDotModel.DotSize;
            }
            dot.Color = dot.Selected ? UIPageIdxDotModel.SELECTED : UIPageIdxDotModel.NOT_SELECTED;

            dot.Idx = idx;
        }

        // Drops surplus dots left over from a category with more planes than this one.
        while (idx < mainModel.PageIdxDots.Count)
        {
            mainModel.PageIdxDots.Remove(idx);
        }
    }

    /// <summary>
    /// Scales the dot from DotSize toward DotChoseSize over one second with an elastic ease-out. It
    /// uses real time, so Time.timeScale does not affect it, and the final frame uses interp
    /// clamped to 1.
    /// </summary>
    private IEnumerator ScaleDotAnim(UIPageIdxDotModel dot)
    {
        dot.Size = UIPageIdxDotModel.DotSize;
        float duration = 1f;
        float timeStart = Time.realtimeSinceStartup;
        Vector3 kIncrease = UIPageIdxDotModel.DotChoseSize - UIPageIdxDotModel.DotSize;
        while (true)
        {
            yield return null;
            float timeCurrent = Time.realtimeSinceStartup;
            float timeDelta = timeCurrent - timeStart;
            float interp = Mathf.Clamp((timeDelta / duration), 0f, 1f);
            float result = EasingCurvesUtil.easeOutElastic(0f, 1f, interp);
            dot.Size = UIPageIdxDotModel.DotSize + kIncrease * result;
            if (timeDelta >= duration)
            {
                break;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Returns the existing dot at idx or appends a new one wired to ClickDot. Because RefreshDots
    /// asks for indices in ascending order, an appended dot lands at that index.
    /// </summary>
    private UIPageIdxDotModel GetDoItem(int idx)
    {
        UIPageIdxDotModel dot = null;

        for (int i = 0; i < mainModel.PageIdxDots.Count; ++i)
        {
            if (i == idx)
            {
                dot = mainModel.PageIdxDots.GetItem(i);
                break;
            }
        }

        if (dot == null)
        {
            dot = new UIPageIdxDotModel();
            dot.TapPageIdxEvt = ClickDot;
            mainModel.PageIdxDots.Add(dot);
        }
        return dot;
    }

    public void ClickDot(int index)
    {
        // Converts the 0-based dot index to the 1-based plane index; the switch sound plays only
        // when the plane actually changes, but the broadcast is always sent.
        int toSetPlaneIdx = index + 1;
        if (mainModel.PlaneIndex != toSetPlaneIdx)
        {
            Han.PlaySwitchClip();
        }
        Messenger<int>.Broadcast("ClickDotToChangePlane", toSetPlaneIdx);
    }
}
