/*
 * Routes the game's menu screens through one singleton that finds or loads page objects by name
 * and stacks them by depth. Most Show… wrappers only pick a page name and pack their arguments
 * into a Hashtable, then end in ShowBasePage, ShowPopPage or HidePage; the dialog wrappers go to
 * ConfirmDialogPage instead. A base page sits at depth 0 and replaces the previous one. Pop pages
 * go above it in steps of depthInterval, and masks at TopDepth sit over everything and are left
 * out of that stacking. Pages are resolved through pageMap, then the scene, then a Resources
 * prefab, and currentPages is read to decide depths, activity and what to dismiss.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Debug = MyDebug.Debug;

public class PageController : MonoSingleton<PageController> {
    /// <summary>
    /// Tween group ids passed to pages under the "childrenTweenGroup" key; the wrappers here that
    /// tween children pass SeperateChild_tweenGroup.
    /// </summary>
    public const int Default_tweenGroup = 0;
    public const int SeperateChild_tweenGroup = 1;

    /// <summary>
    /// Depth of the top mask. NextDepth, DismissAllPopPage and ClickMask all skip pages at or above
    /// this value, so a page here is never stacked over or dismissed with ordinary pop pages.
    /// </summary>
    public const int TopDepth= 1000;
    /// <summary>
    /// Gap between consecutive pop levels: the first pop page gets 10, the next 20, and
    /// ClickMask(n) cuts at n times this value.
    /// </summary>
    public const int depthInterval= 10;
    /// <summary>
    /// Resources folder prefix; CreateMenuGameObject appends the page name, so "ShopPage" loads
    /// "Prefabs/MenuPrefabs_HD/ShopPage".
    /// </summary>
    public const string resourcePath = "Prefabs/MenuPrefabs_HD/";

    /// <summary>
    /// Read-only through WDBIPC; the shown code never writes it, so it stays 0 here.
    /// </summary>
    private int waitingDelayBringInPageCnt = 0;

    /// <summary>
    /// 是否处于等待延时出现的页面.(想要进入新的页面需要等他出现后才进入新的页面)
    /// </summary>
    /// <value><c>true</c> if 是waiting delay bring in page; otherwise, <c>false</c>.</value>
    public int WDBIPC
    {
        get
        {
            return waitingDelayBringInPageCnt;
        }
    }

    /// <summary>
    /// True only when no pop page counts as open (see HasPopPage) and the recorded base page is
    /// MainPage.
    /// </summary>
    public bool IsMainPageActive
    {
        get
        {
            if (HasPopPage)
                return false; // popPage has higher resp
            return CurrentBasePage == "MainPage";
        }
    }

    public bool IsCloseUpPageActive
    {
        get
        {
            if (HasPopPage)
                return false; // popPage has higher resp
            return CurrentBasePage == "CloseUpPage";
        }
    }

    /// <summary>
    /// The ContextMenu entries let these parameterless wrappers be triggered from the component's
    /// menu in the Unity editor.
    /// </summary>
    [ContextMenu("ShowWeapon")]
    public void ShowWeaponPage()
    {
        ShowPopPage("WeaponPage");
    }

    [ContextMenu("ShowEquip")]
    public void ShowEquipPage()
    {
        // The two tween keys ask the page to tween its children as a separate group.
        ShowPopPage("EquipPage", UIDataUtils.HashArgs("tweenIncludeChildren", true, "childrenTweenGroup", SeperateChild_tweenGroup));
    }

    public void ShowEquipConfirmPage(string equipCode)
    {
        ShowPopPage("EquipConfirmPage", UIDataUtils.HashArgs("equipCode", equipCode));
    }
    [ContextMenu("ShowGameModePage")]
    public void ShowGameModePage()
    {
        ShowPopPage("GameModePage", UIDataUtils.HashArgs("tweenIncludeChildren", true, "childrenTweenGroup", SeperateChild_tweenGroup));
    }

    [ContextMenu("ShowCareerPage")]
    public void ShowCareerPage()
    {
        ShowPopPage("CareerPage", UIDataUtils.HashArgs("tweenIncludeChildren", true, "childrenTweenGroup", SeperateChild_tweenGroup));
    }

    [ContextMenu("ShowLevelRacePage")]
    public void ShowLevelRacePage()
    {
        ShowPopPage("LevelRacePage", UIDataUtils.HashArgs("tweenIncludeChildren", true, "childrenTweenGroup", SeperateChild_tweenGroup));
    }

    [ContextMenu("ShowSingleModePage")]
    public void ShowSingleModePage()
    {
        // Goes through the singleton instance rather than this; the call is the same ShowPopPage.
        PageController.inst.ShowPopPage("SingleModePage", UIDataUtils.HashArgs("tweenIncludeChildren", true, "childrenTweenGroup", SeperateChild_tweenGroup));
    }

    public void ShowLevelRaceBonusPage(GameModes levelRaceMode, LevelRaceType raceType, int level)
    {
        ShowPopPage("LevelRaceBonusPage", UIDataUtils.HashArgs("levelRaceMode", levelRaceMode, "raceType", raceType, "level", level));
    }

    public void ShowGeneralIntroPage(string title, string intro, string hint)
    {
        ShowPopPage("GeneralIntroPage", UIDataUtils.HashArgs("title", title, "intro", intro, "hint", hint));
    }

    public void ShowLeveRaceChoosePlanePage(GameModes levelRaceMode, LevelRaceType raceType)
    {
        ShowPopPage("LeveRaceChoosePlanePage", UIDataUtils.HashArgs("levelRaceMode", levelRaceMode, "raceType", raceType));
    }
    [ContextMenu("ShowLeaderboardPage")]
    public void ShowLeaderboardPage()
    {
        // Built with iTween.Hash rather than UIDataUtils.HashArgs; the page reads the "SubPage"
        // entry from the same Hashtable.
        ShowPopPage("LeaderboardPage", iTween.Hash("SubPage", 2));
    }

    public void ShowTechnologyPage(string planeName)
    {
        ShowPopPage("TechnologyPage", UIDataUtils.HashArgs("planeName", planeName, "tweenIncludeChildren", true, "childrenTweenGroup", SeperateChild_tweenGroup));
    }

    public void ShowTechUpgradePage()
    {
        ShowPopPage("TechUpgradePage", null);
    }
    public void ShowTechLevFullPage()
    {
        ShowPopPage("TechLevFullPage", null);
    }
    [ContextMenu("ShowTechIntroPage")]
    public void ShowTechIntroPage()
    {
        ShowPopPage("TechIntroPage",null);
    }

    [ContextMenu("ShowCrystalIntroPage")]
    public void ShowCrystalIntroPage()
    {
        ShowPopPage("CrystalIntroPage", null);
    }
    public void ShowCrystalExchangePage(ExchangeRateID exchangeRateID,bool _exchangeInShop,int chunk = 1)
    {
        ShowPopPage("CrystalExchangePage", UIDataUtils.HashArgs("exchangeRateID", exchangeRateID, "exchangeInShop", _exchangeInShop, "chunk", chunk));
    }
    [ContextMenu("ShowWeaponIntroPage")]
    public void ShowWeaponIntroPage()
    {
        ShowPopPage("WeaponIntroPage",null);
    }

    public void ShowPlaneDetailPage(string _planeName)
    {
        ShowPopPage("PlaneDetailPage", UIDataUtils.HashArgs("planeName", _planeName));
    }

    [ContextMenu("ShowShopPage")]
    public void ShowShopPage()
    {
        ShowPopPage("ShopPage");
    }

    /// <summary>
    /// Dismisses the open pop pages first, so the shop opens on its own instead of being stacked on
    /// top of them.
    /// </summary>
    public void ExitCurPagesThanGotoShop()
    {
        DismissAllPopPage();
        ShowShopPage();
    }

    public void ShowNeedMoreMoneyPage(CostType _costType, int _missingVal, Action _callBack)
    {
        // ShowPopPage returns the page's GameObject, so the callback is attached only after the
        // page has been shown with its data.
        var page = ShowPopPage("NeedMoreMoneyPage", UIDataUtils.HashArgs("costType", _costType, "missingValue", _missingVal));
        page.GetComponent<NeedMoreMoneyPage>().SetCallback(_callBack);
    }

    public void ShowNeedMoreMoneyPage(Cost _missingCost, Action _callBack = null)
    {
        // Unpacks the Cost into its type and value and forwards to the overload above; the
        // callback defaults to null.
        ShowNeedMoreMoneyPage(_missingCost.CostType, _missingCost.CostValue, _callBack);
    }

    public void ShowWarnMoreMoneyPage(Cost _missingCost)
    {
        ShowPopPage("WarnMoreMoneyPage", UIDataUtils.HashArgs("costType", _missingCost.CostType, "missingValue", _missingCost.CostValue));
    }

    [ContextMenu("ShowAchievementPage")]
    public void ShowAchievementPage()
    {
        ShowPopPage("AchievementPage");
    }
    public void ShowReceiveAwardPage(string title, string message, string award, string awardIcon)
    {
        ShowPopPage("ReceiveAwardPage", UIDataUtils.HashArgs("title", title, "message", message, "award", award, "awardIcon", awardIcon));
    }

    public void ShowPremiumPage()
    {
        ShowPopPage("PremiumPage", UIDataUtils.HashArgs("tweenIncludeChildren", true, "childrenTweenGroup", SeperateChild_tweenGroup));
    }
    public void ShowPremiumConfirmPage(Premium _dataItem,int _waresID)
    {
        ShowPopPage("PremiumConfirmPage", UIDataUtils.HashArgs("dataItem", _dataItem, "waresID", _waresID));
    }
    public void ShowAccountPage()
    {
        ShowPopPage("AccountPage", null);
    }

    public void ShowWeaponConfirmPage(string _weaponName, int _waresID)
    {
        ShowPopPage("WeaponConfirmPage", UIDataUtils.HashArgs("weaponName", _weaponName, "waresID", _waresID));
    }

    public void ShowPurchaseSuccess()
    {
        // Uses the same string for title and message, with the background not frozen and the text
        // not localized.
        ShowConfirmDialogPage("PurchaseSuccess", "PurchaseSuccess", "OK", null, false);
    }

    public void ShowPurchaseFailed()
    {
        ShowConfirmDialogPage("PurchaseFailed", "PurchaseFailed", "OK", null, false);
    }
    /// <summary>
    /// 显示提示对话框Page
    /// </summary>
    /// <param name="_title">标题</param>
    /// <param name="_message">内容</param>
    /// <param name="_centerBtnTxt">按钮文本</param>
    /// <param name="_btnEvtHandle">按钮事件</param>
    public GameObject ShowConfirmDialogPage(string _title, string _message, string _centerBtnTxt, Action _btnEvtHandle, bool _freezeBg = true, bool _localized = false, bool _exitPage = true)
    {
        // The wrapper's parameter order differs from ConfirmDialogPage.Show: localized goes before
        // an extra null, then exitPage, and freezeBg goes last. Keep this mapping if either
        // signature changes.
        return ConfirmDialogPage.Show(_title, _message, _centerBtnTxt, _btnEvtHandle, _localized, null, _exitPage, _freezeBg);
    }

    public void ShowConfirmDialogTutorialPage(string _title, string _message, string _centerBtnTxt, Action _btnEvtHandle, bool _freezeBg = true, bool _localized = false, bool _exitPage = true)
    {
        ConfirmDialogPage.ShowTutorial(_title, _message, _centerBtnTxt, _btnEvtHandle, _localized, null, _exitPage, _freezeBg);
    }

    /// <summary>
    /// 显示提示对话框Page
    /// </summary>
    /// <param name="_title">标题</param>
    /// <param name="_message">内容</param>
    /// <param name="_leftBtnTxt">左按钮文本</param>
    /// <param name="_leftBtnEvtHandle">左按钮事件</param>
    /// <param name="_rightBtnTxt">右按钮文本</param>
    /// <param name="_rightBtnEvtHandle">右按钮事件</param>
    public void ShowConfirmDialogPage(string _title, string _message, string _leftBtnTxt, Action _leftBtnEvtHandle, string _rightBtnTxt, Action _rightBtnEvtHandle, bool _freezeBg = true, bool _localized = false, bool _exitPage = true)
    {
        // Two-button form; same argument reordering as the single-button overload above.
        ConfirmDialogPage.Show(_title, _message, _leftBtnTxt, _leftBtnEvtHandle, _rightBtnTxt, _rightBtnEvtHandle, _localized, null, _exitPage, _freezeBg);
    }

    public void ShowConfirmDialogTutorialPage(string _title, string _message, string _leftBtnTxt, Action _leftBtnEvtHandle, string _rightBtnTxt, Action _rightBtnEvtHandle, bool _freezeBg = true, bool _localized = false, bool _exitPage = true)
    {
        ConfirmDialogPage.ShowTutorial(_title, _message, _leftBtnTxt, _leftBtnEvtHandle, _rightBtnTxt, _rightBtnEvtHandle, _localized, null, _exitPage, _freezeBg);
    }

    public void ShowGuideRewardPage(string _message, int _gold, int _diamond)
    {
        ShowPopPage("GuideRewardPage", UIDataUtils.HashArgs("message", _message, "gold", _gold, "diamond", _diamond));
    }
    public void ShowGuideRewardPage(string _message, int _powerFragment)
    {
        ShowPopPage("GuideRewardPage", UIDataUtils.HashArgs("message", _message, "powerFragment", _powerFragment));
    }
    [ContextMenu("ShowSurvivalRewardPage")]
    public void ShowSurvivalRewardPage()
    {
        // The reward pages block input behind them; "alpha" is passed through to the page
        // unchanged.
        ShowPopPage("SurvivalRewardPage", UIDataUtils.HashArgs("block", true, "alpha", 0.5f));
    }

    public void ShowNavalBattleRewardPage()
    {
        ShowPopPage("NavalBattleRewardPage", UIDataUtils.HashArgs("block", true, "alpha", 0.5f));
    }

    [ContextMenu("ShowCareerRewardPage")]
    public void ShowCareerRewardPage()
    {
        ShowPopPage("CareerRewardPage", UIDataUtils.HashArgs("block", true, "alpha", 0.5f));
    }

    [ContextMenu("ShowLevelRaceRewardPage")]
    public void ShowLevelRaceRewardPage()
    {
        ShowPopPage("LevelRaceRewardPage", UIDataUtils.HashArgs("block", true, "alpha", 0.5f));
    }
    public void ShowPvpRewardPage()
    {
        ShowPopPage("PvpRewardPage", UIDataUtils.HashArgs("block", true, "alpha", 0.5f));
    }
    [ContextMenu("ShowSurvivalExtraBonusPage")]
    public void ShowSurvivalExtraBonusPage()
    {
        ShowPopPage("SurvivalExtraBonusPage", UIDataUtils.HashArgs("block", true));
    }
    public void ShowFightTutorialPage(bool _show)
    {
        // Passing true shows the page blocking with alpha 0; passing false hides it by name, which
        // does nothing if it was never created.
        if (_show)
        {
            ShowPopPage("FightTutorialPage", UIDataUtils.HashArgs("block", true, "alpha", 0));
        }
        else
        {
            HidePage("FightTutorialPage");
        }
    }

    public void ShowCalibratePage(bool _show)
    {
        if (_show)
        {
            ShowPopPage("CalibratePage", UIDataUtils.HashArgs("block", true, "alpha", 0));
        }
        else
        {
            HidePage("CalibratePage");
        }
    }

    public bool IsCalibrating()
    {
        // Stays false unless the calibrate page is already cached and sits above depth 0; GetPage
        // is called with createIfNot false, so checking never loads the prefab.
        bool calibratePage = false;
        var page = GetPage("CalibratePage", false);
        if (page != null && page.depth > 0)
        {
            // The cast assumes the BasePage registered as "CalibratePage" is a CalibratePage
            // component.
            calibratePage = ((CalibratePage)page).IsCalibrating;
        }
        return calibratePage;
    }

    public void CancelCalibrating()
    {
        // Same guard as IsCalibrating: nothing is created, and Cancel runs only on a page that is
        // currently stacked above depth 0.
        var page = GetPage("CalibratePage", false);
        if (page != null && page.depth > 0)
        {
            ((CalibratePage)page).Cancel();
        }
    }

    public void ShowFightScorePage(bool isBlock = false)
    {
        ShowPopPage("FightScorePage", UIDataUtils.HashArgs("block", isBlock, "alpha", 0.453f));
    }

    public void ShowPlaneUnlockedPage(string _planeCode)
    {
        ShowPopPage("PlaneUnlockedPage", UIDataUtils.HashArgs("planeName", _planeCode));
    }

    public void ShowLevelUpPage()
    {
        ShowPopPage("LevelUpPage", null);
    }

    public void ShowWaitOpponentPage(bool bringIn)
    {
        // true shows a blocking wait page and false hides it, so callers toggle it with one
        // method.
        if (bringIn)
        {
            ShowPopPage("WaitOpponentPage", UIDataUtils.HashArgs("block", true));
        }
        else
        {
            HidePage("WaitOpponentPage");
        }
    }

    /// <summary>
    /// 展示警告信息 页面.
    /// </summary>
    /// <param name="msg">消息.</param>
    /// <param name="autoHide">If set to <c>true</c>.在一定时间后是否自动注销</param>
    public void ShowWarningTextPage(string msg, bool autoHide = false, float sustain = 3)
    {
        // autoHide and sustain are passed through as data; sustain defaults to 3.
        ShowPopPage("WarningTextPage", UIDataUtils.HashArgs("msg", msg, "autoHide", autoHide,
                "sustain", sustain));
    }

    public void HideWarningTextPage()
    {
        HidePage("WarningTextPage");
    }

    public void ShowVersusPage()
    {
        // A base page, so it replaces the current base page instead of stacking over it.
        ShowBasePage("VersusPage", UIDataUtils.HashArgs("tweenIncludeChildren", true, "childrenTweenGroup", SeperateChild_tweenGroup));
    }

    public void HideVersusPage()
    {
        // Hiding is done by switching the base page back to MainPage, which also records
        // VersusPage as LastBasePage.
        ShowBasePage("MainPage");
    }

    public void ShowTestPlanePage()
    {
        ShowPopPage("TestPlanePage");
    }

    public void ShowMonthlyRewardPage()
    {
        ShowPopPage("MonthlyRewardPage");
    }

    public void ShowPlanePurchasePage()
    {
        ShowPopPage("PlanePurchasePage");
    }

    public void ShowPushPlanePurchasePage(float delay = 0f)
    {
        // With a positive delay, a blocking MaskPage at TopDepth covers the screen until the page
        // appears. With 0 or a negative delay, the page shows at once with no mask.
        if (delay > 0)
        {
            MonoSingleton<PageController>.inst.ShowPopPage("MaskPage", UIDataUtils.Hash("depth", TopDepth, "block", true));
            // Invoke looks the method up by its name string, so renaming
            // ShowPushPlanePurchasePageDelay silently breaks the delayed path.
            Invoke("ShowPushPlanePurchasePageDelay", delay);
        }
        else
        {
            ShowPopPage("PushPlanePurchasePage");
        }
    }

    public void ShowPushPlanePurchasePageDelay()
    {
        // Removes the mask raised by the delayed call before showing the page, so the new page is
        // not left under it.
        MonoSingleton<PageController>.inst.HidePage("MaskPage");
        ShowPopPage("PushPlanePurchasePage");
    }

    public void ShowHirePlanePurchasePage(float delay = 0f)
    {
        if (delay > 0)
        {
            // Same mask-then-Invoke pattern as ShowPushPlanePurchasePage; the Invoke string must
            // match the method name below.
            MonoSingleton<PageController>.inst.ShowPopPage("MaskPage", UIDataUtils.Hash("depth", TopDepth, "block", true));
            Invoke("ShowHirePlanePurchasePageDelay", delay);
        }
        else
        {
            ShowPopPage("HirePlanePurchasePage");
        }
    }

    public void ShowHirePlanePurchasePageDelay()
    {
        MonoSingleton<PageController>.inst.HidePage("MaskPage");
        ShowPopPage("HirePlanePurchasePage");
    }

    public void ShowPlanePurchaseSuccessPage()
    {
        ShowPopPage("PlanePurchaseSuccessPage");
    }

    public void ShowPushPackPurchasePage(float delay = 0f)
    {
        if (delay > 0)
        {
            // Same mask-then-Invoke pattern; ShowPushPackPurchasePageDelay takes the mask away
            // again.
            MonoSingleton<PageController>.inst.ShowPopPage("MaskPage", UIDataUtils.Hash("depth", TopDepth, "block", true));
            Invoke("ShowPushPackPurchasePageDelay", delay);
        }
        else
        {
            ShowPopPage("PushPackPurchasePage");
        }
    }

    public void ShowPushPackPurchasePageDelay()
    {
        MonoSingleton<PageController>.inst.HidePage("MaskPage");
        ShowPopPage("PushPackPurchasePage");
    }

    public void ShowSpecialPushPackPurchasePage(float delay = 0f)
    {
        if (delay > 0)
        {
            // No mask is raised on this delayed path, unlike the other push pages.
            Invoke("ShowSpecialPushPackPurchasePageDelay", delay);
        }
        else
        {
            ShowPopPage("SpecialPushPackPurchasePage");
        }
    }

    public void ShowSpecialPushPackPurchasePageDelay()
    {
        // The delayed path shows the page blocking, while the immediate path passes no data.
        ShowPopPage("SpecialPushPackPurchasePage", UIDataUtils.HashArgs("block", true));
    }

    public void ShowAnniversaryBoundsPage()
    {
        ShowPopPage("AnniversaryBoundsPage", UIDataUtils.HashArgs("block", true));
    }

    public void ShowChoosePlanePage()
    {
        ShowPopPage("ChoosePlanePage");
    }

    public void ShowPausePage(bool _show)
    {
        if (_show)
        {
            // Shown with block false; passing false to the method hides the page instead.
            ShowPopPage("PausePage", UIDataUtils.HashArgs("block", false));
        }
        else
        {
            HidePage("PausePage");
        }
    }

    public void ShowUpgradeInfoPage()
    {
        ShowPopPage("UpgradeInfoPage", UIDataUtils.HashArgs("block", true));
    }

    public void ShowAnnouncementPage()
    {
        ShowPopPage("AnnouncementPage", UIDataUtils.HashArgs("block", true));
    }

    [ContextMenu("ShowRoomListAndChatPage")]
    public void ShowRoomListAndChatPage()
    {
        Debug.Log("ShowRoomListAndChatPage");
        // Opens with the "SubPage" and "SubInnerPage" entries the page reads from its data.
        ShowPopPage("RoomListAndChatPage", iTween.Hash("SubPage", 1, "SubInnerPage", 1));
    }

    [ContextMenu("ShowWarnSwitchPlanePage")]
    public void ShowWarnSwitchPlanePage()
    {
        ShowPopPage("WarnSwitchPlanePage", UIDataUtils.HashArgs("block", true, "alpha", 0.345f));
    }


    [ContextMenu("ShowDailyBonusPage")]
    public void ShowDailyBonusPage(float delay)
    {
        // Unity's Invoke calls a parameterless method by name, so this reaches the overload below
        // after delay seconds.
        Invoke("ShowDailyBonusPage", delay);
    }

    public void ShowDailyBonusPage()
    {
        ShowPopPage("DailyBonusPage");
    }

    [ContextMenu("ShowIapBonusPage")]
    public void ShowIapBonusPage()
    {
        ShowPopPage("IapBonusPage", UIDataUtils.HashArgs("block", true));
    }

    public void ShowSpecialDailyBonusPage()
    {
        ShowPopPage("SpecialDailyBonusPage", UIDataUtils.HashArgs("block", true));
    }

    public void ShowPvpBonusPackagePage()
    {
        ShowPopPage("PvpBonusPackagePage", UIDataUtils.HashArgs("block", true));
    }
    public void ShowAntiWarshipModePage()
    {
        ShowPopPage("AntiWarshipModePage", UIDataUtils.HashArgs("tweenIncludeChildren", true, "childrenTweenGroup", SeperateChild_tweenGroup));
    }

    [ContextMenu("ShowAntiWarshipChoosePlanePage")]
    public void ShowAntiWarshipChoosePlanePage(int missionID)
    {
        ShowPopPage("AntiWarshipChoosePlanePage", UIDataUtils.HashArgs("missionID", missionID));
    }

    public void ShowWingmanChoosePlanePage(int missionID, PlaneCategory canChooseCategory, int canChooseCnt)
    {
        ShowPopPage("WingmanChoosePlanePage", UIDataUtils.HashArgs("missionID", missionID, "canChooseCategory", canChooseCategory, "canChooseCnt", canChooseCnt));
    }

    public void ShowAntiWarshipPreparePage(int missionID)
    {
        // A base page that also carries the mission id and child-tween settings in its data.
        ShowBasePage("AntiWarshipPreparePage", UIDataUtils.HashArgs("block", true, "missionID", missionID, "tweenIncludeChildren", true, "childrenTweenGroup", SeperateChild_tweenGroup));
    }

    public void HideAntiWarshipPreparePage()
    {
        // Leaving the prepare page means switching the base page back to MainPage.
        ShowBasePage("MainPage");
    }

    public void ShowProfilePage()
    {
        ShowPopPage("ProfilePage");
    }

    public void ShowSettingPage()
    {
        ShowPopPage("SettingPage");
    }

    public void ShowEditTeamPage()
    {
        ShowPopPage("EditTeamPage");
    }

    public void ShowSearchTeamPage()
    {
        ShowPopPage("SearchTeamPage");
    }

    public void ShowTeamLeaderboardPage()
    {
        ShowPopPage("TeamLeaderboardPage");
    }

    public void ShowUpgradeTeamScaleConfirmPage()
    {
        ShowPopPage("UpgradeTeamScaleConfirmPage");
    }

    public void ShowOtherTeamInfoPage()
    {
        ShowPopPage("OtherTeamInfoPage");
    }

    public void ShowTeamMemberProfilePage()
    {
        ShowPopPage("TeamMemberProfilePage");
    }

    public void ShowWeaponRefundPage(string activeWeaponName, string wantPurchaseWeapon, int waresID)
    {
        // RefreshPage runs on the page component after ShowPopPage has shown it with empty data.
        ShowPopPage("WeaponRefundPage").GetComponent<WeaponRefundPageLogic>().RefreshPage(activeWeaponName, wantPurchaseWeapon, waresID);
    }

    /// <summary>
    /// A MaskPage at TopDepth over everything; ClickTopMask takes it away.
    /// </summary>
    public void BringInTopMask(bool block, bool circle = false)
    {
        // Because NextDepth ignores depths of TopDepth and above, later pop pages still stack
        // below this mask. With a pop page at 10 and the mask at 1000, the next pop page gets 20.
        ShowPopPage("MaskPage", UIDataUtils.HashArgs("depth", TopDepth, "block", block, "circle", circle));
    }

    public void ClickTopMask()
    {
        // Hides the single MaskPage by name, including one raised by the delayed purchase
        // wrappers.
        HidePage("MaskPage");
    }

    // Clicking the mask of the n-th pop level closes the pages of that level and of those above it.
    public void ClickFirstMask() { ClickMask(1); }
    public void ClickSecondMask() { ClickMask(2); }
    public void ClickThirdMask() { ClickMask(3); }

    void ClickMask(int level)
    {
        // Iterates a copy, so changes to currentPages made while pages are hidden cannot break the
        // loop.
        foreach (var page in currentPages.ToArray())
        {
            // Level 2 cuts at depth 20: pages at 20 and 30 are hidden, a page at 10 stays, and the
            // TopDepth mask and the base page at 0 are never touched.
            if (page.depth >= level * depthInterval && page.depth < TopDepth)
            {
                HidePage(page.pageName);
            }
        }
    }

    public override void Release()
    {

    }

    /// <summary>
    /// The pages that depth, activity and dismissal checks read. NextDepth, HasPopPage and the mask
    /// and dismiss methods all scan it.
    /// </summary>
    public HashSet<BasePage> currentPages = new HashSet<BasePage>();
    /// <summary>
    /// Name of the base page last passed to ShowBasePage; comparing against it lets ShowBasePage
    /// ignore repeats.
    /// </summary>
    public string CurrentBasePage;
    /// <summary>
    /// The base page that was current before the last switch.
    /// </summary>
    public string LastBasePage;

    /// <summary>
    /// Cache from page name to component, filled by GetPage. Entries are only added, once per name,
    /// and are not removed in this class.
    /// </summary>
    private Dictionary<string, BasePage> pageMap = new Dictionary<string, BasePage>();

    public bool HasPopPage
    {
        get
        {
            // Any page above depth 0 counts, including one at TopDepth, except PromptMsgPage,
            // which never makes this true.
            foreach (var page in currentPages)
            {
                if (page.pageName != "PromptMsgPage" &&
                    page.depth > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool IsPageActive(string pageName)
    {
        // Unlike GetActivePage, a matching page only counts when it sits above depth 0.
        foreach (var page in currentPages)
        {
            if (page.pageName == pageName &&
                page.depth > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 在指定深度展示一个页面
    /// </summary>
    /// <param name="pageName">Page name.</param>
    /// <param name="depth">Depth.</param>
    /// <param name="data">Data.</param>
    private BasePage Show(string pageName, int depth, Hashtable data)
    {
        // Creates the page on demand. If it is neither cached, in the scene, nor loadable from
        // resourcePath, GetPage returns null and the call below fails.
        var page = GetPage(pageName);
        page.Show(pageName, depth, data);
        return page;
    }

    /// <summary>
    /// 隐藏一个pag 从当前 pages[] 中
    /// </summary>
    /// <param name="pageName">Page name.</param>
    /// <param name="data">Data.</param>
    private BasePage Hide(string pageName, Hashtable data)
    {
        // Looks up without creating, so hiding a page that was never shown loads nothing and
        // returns null.
        BasePage page = GetPage(pageName, false);
        if (page != null)
        {
            page.Hide(pageName, data);
        }
        return page;
    }

    /// <summary>
    /// 注销当前所有弹出页
    /// </summary>
    public void DismissAllPopPage()
    {
        // Works on a copy of the set, so hiding pages during the loop does not disturb iteration.
        BasePage[] _t_pages = currentPages.ToArray();

        for (int i = 0; i < _t_pages.Length; i++)
        {
            // Keeps the base page at depth 0 and any TopDepth mask; only pages between them are
            // hidden.
            if (_t_pages[i].depth > 0 && _t_pages[i].depth < TopDepth)
            {
                HidePage(_t_pages[i].pageName);
            }
        }
    }

    /// <summary>
    /// 根据名称获得一个页面, 如果收集字典中不存在 且可创建就从工程中创建一个.
    /// </summary>
    /// <param name="pageName">Page name.</param>
    /// <param name="createIfNot">If set to <c>true</c>没有找到对应页面是否从工程获取.</param>
    private BasePage GetPage(string pageName, bool createIfNot = true)
    {
        // Cached pages win. A null or empty name skips the cache and goes straight to the create
        // path when creation is allowed.
        if (!string.IsNullOrEmpty(pageName) && pageMap.ContainsKey(pageName))
        {
            return pageMap[pageName];
        }
        else if (createIfNot)
        {
            // An object already in the scene with this exact name is used before a prefab is
            // loaded.
            GameObject gameObject = FindOrCreateMenuGameObject(pageName);
            if (gameObject != null)
            {
                BasePage page = gameObject.GetComponent<BasePage>();
                if (page != null)
                {
                    // Registered only once a BasePage component is found. An object without one is
                    // not cached and null is returned.
                    pageMap.Add(pageName, page);
                    return pageMap[pageName];
                }
            }
        }

        return null;
    }

    private int NextDepth
    {
        get
        {
            // Takes the highest depth below TopDepth and adds depthInterval. With pages at 0, 10
            // and 20 plus a mask at 1000, the result is 30; with nothing stacked, 10.
            int nowDepth = 0;
            foreach (var page in currentPages)
            {
                if (page.depth > nowDepth && page.depth < TopDepth)
                {
                    nowDepth = page.depth;
                }
            }
            return nowDepth + depthInterval;
        }
    }




    /// <summary>
    /// 初始化 && 显示 一个新的basePage
    /// </summary>
    /// <param name="pageName">Page name.</param>
    /// <param name="data">Data.</param>
    public void ShowBasePage(string pageName, Hashtable data = null)
    {
        // Re-showing the current base page does nothing, not even a data refresh.
        if (pageName == CurrentBasePage)
        {
            // be ignored
            return;
        }

        // The old base page is hidden first. A null or empty CurrentBasePage, as on the first
        // call, is ignored by HidePage.
        HidePage(CurrentBasePage);

        if (data == null)
        {
            data = new Hashtable();
        }

        // Base pages default to depth 0 unless the data sets "depth"; Convert accepts any numeric
        // boxed value.
        int depth = 0;
        if (data.ContainsKey("depth"))
        {
            depth = Convert.ToInt32(data["depth"]);
        }

        // LastBasePage must be set before CurrentBasePage is overwritten, or it would record the
        // new name.
        LastBasePage = CurrentBasePage;
        CurrentBasePage = pageName;
        Show(pageName, depth, data);
    }


    /// <summary>
    /// 默认出现在最上层.
    /// </summary>
    /// <param name="pageName">Page name.</param>
    /// <param name="data">Data.</param>
    public GameObject ShowPopPage(string pageName, Hashtable data = null)
    {
        if (data == null)
        {
            data = new Hashtable();
        }

        // Depth resolution happens in three steps, each overriding the last: the next free level,
        // then the existing depth of a page with the same name, then an explicit "depth" entry.
        int nextDepth = NextDepth;
        bool keepDepthIfExist = true;
        if (data.ContainsKey("keepDepthIfExist"))
        {
            // Unboxed directly, so the value must be a bool; passing false stacks a re-shown page
            // on top instead of keeping its old level.
            keepDepthIfExist = (bool)data["keepDepthIfExist"];
        }
        if (keepDepthIfExist)
        {
            foreach (var page in currentPages)
            {
                if (page.pageName == pageName)
                {
                    // Re-showing an open page keeps its level: a page at 10 shown again while
                    // another sits at 20 stays at 10.
                    nextDepth = page.depth;
                    break;
                }
            }
        }
        if (data.ContainsKey("depth"))
        {
            nextDepth = Convert.ToInt32(data["depth"]);
        }

        // Returns the GameObject so callers can fetch page components, as ShowNeedMoreMoneyPage
        // and ShowWeaponRefundPage do.
        return Show(pageName, nextDepth, data).gameObject;
    }

    /// <summary>
    /// 隐藏当前页face
    /// </summary>
    /// <param name="pageName">Page name.</param>
    /// <param name="data">Data.</param>
    public void HidePage(string pageName, Hashtable data = null)
    {
        // A null or empty name is ignored, which ShowBasePage relies on before any base page
        // exists.
        if (!string.IsNullOrEmpty(pageName))
        {
            if (data == null)
            {
                // Pages always receive a non-null Hashtable, even when the caller passes none.
                data = new Hashtable();
            }

            Hide(pageName, data);
        }
    }

    // we will didn't suggest to create via resources folder
    private GameObject FindOrCreateMenuGameObject(string name)
    {
        // GameObject.Find only finds active objects, so an inactive page object in the scene leads
        // to a new prefab instance.
        GameObject gameObject = GameObject.Find(name);
        if (gameObject == null)
        {
            gameObject = CreateMenuGameObject(name);
        }
        return gameObject;
    }
    private GameObject CreateMenuGameObject(string name)
    {
        UnityEngine.Object prefab = Resources.Load(resourcePath + name);
        // A missing prefab or one that is not a GameObject both yield null and log an error.
        GameObject newObj = prefab != null ? Instantiate(prefab) as GameObject : null;
        if (newObj == null)
        {
            Debug.LogError(string.Format("{0} not exit in project", name));
            return null;
        }
        // The page is parented under the camera that renders the GUI layer, then its local scale
        // is reset to one.
        newObj.transform.parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("GUI")).transform;
        newObj.transform.localScale = Vector3.one;
        // Instantiate appends "(Clone)" to the name; renaming to the page name lets later
        // GameObject.Find calls match it.
        newObj.name = name;

        return newObj;
    }

    public GameObject GetActivePage(string pageName)
    {
        // Returns the first page with this name whatever its depth, so a page at depth 0 is
        // returned too.
        foreach (var page in currentPages)
        {
            if (page != null && page.pageName == pageName)
            {
                return page.gameObject;
            }
        }
        return null;
    }
}
