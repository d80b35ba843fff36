/*
 * Drives the hangar tutorial as a state machine over HangarGuideState values, in three runs (Sa,
 * Sb, Sc). EnterState sets up each state. It shows or rewrites the reward dialog, moves the
 * tutorial page's clickable area onto the button the player must press, or skips ahead when
 * TutorialMgr or the profile shows the step is already done. Clicks on the highlighted object
 * arrive through OnActiveUIObjClick, which grants any reward and calls CompleteState; that logs an
 * analytics step and enters the next state. The init states advance on Invoke timers instead. Each
 * run ends by setting the state to None and stopping TutorialMgr, and server errors or locked
 * equipment abort it early.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Messegers;
using GA;
using GameFramework;

namespace Dravinix{
    public partial class HangarGuider : MonoSingletonAC<HangarGuider> {
        /// <summary>
        /// State the guide is in. EnterState sets it, and the ends of runs set it straight to None.
        /// </summary>
        HangarGuideState curHGState;
        /// <summary>
        /// Target of the pending timed call. CompleteStateDelay and EnterStateDelay both write it,
        /// so whichever scheduled last decides the state that either DoDelay callback acts on.
        /// </summary>
        HangarGuideState delayHGState;

        /// <summary>
        /// Overlay whose clickable area is moved onto the button to press. It is fetched by name on
        /// the first EnterState and fetched again while null; most steps check Shown before
        /// touching it.
        /// </summary>
        VelviVo.HangarTutorialPage guidePage;
		/// <summary>
		/// Dialog page that shows tutorial messages and rewards. It is fetched lazily like
		/// guidePage, and its text is refreshed in place when a state only changes the message.
		/// </summary>
		VelviVo.GuideRewardPage rewardPage;

        public HangarGuideState CurHGState { get { return curHGState; } }

        /// <summary>
        /// Subscribes to error and profile messages when the singleton is built; Release removes
        /// the same three listeners.
        /// </summary>
        protected override void Construct() {
            AddListener();
        }

		/// <summary>
		/// Removes exactly the listeners Construct added, keeping the pair balanced.
		/// </summary>
		public override void Release() {
            RemoveListener();
        }

		/// <summary>
		/// Sets up one state. Several cases call EnterState again to skip a finished step, so one
		/// call may pass through a few states in a row. Others schedule a later step with
		/// EnterStateDelay or CompleteStateDelay. None and any unlisted state fall to default and
		/// only update curHGState.
		/// </summary>
		public void EnterState(HangarGuideState _state) {
            // The broadcast goes out before curHGState changes, so a listener that reads
            // CurHGState during it still sees the previous state.
            Messenger<HangarGuideState>.Broadcast("HGEnterState", _state);

            curHGState = _state;

            // Pages are looked up by name, and the as cast gives null if the page is not the
            // expected type. The lookup repeats on later calls until a page is found.
            if (guidePage == null) 
                guidePage = PageMgr.GetPage("HangarTutorialPage") as VelviVo.HangarTutorialPage;
            
            if (rewardPage == null)
                rewardPage = PageMgr.GetPage("GuideRewardPage") as VelviVo.GuideRewardPage;

            switch (_state) {
            // No dialog here: the state completes itself on a timer, at once (0 s) if the BuyPlane
            // stage is done and after 2 s otherwise, and CompleteState then enters Sa01.
            case HangarGuideState.Sa00_InitGuideStage1:
                //初始引导阶段1
                CompleteStateDelay(curHGState, MonoSingletonAC<TutorialMgr>.Inst.IsComplete(TutorialStage.BuyPlane) ? 0.0f : 2.0f);
                break;
            // With BuyPlane done, the reward is skipped and Sa02 is entered directly. Otherwise
            // the dialog shows the welcome text with the gold and diamond amounts that the click
            // later grants.
            case HangarGuideState.Sa01_DialogGetGoldAndDiamond:
                //提示玩家领取金币和钻石
                if (MonoSingletonAC<TutorialMgr>.Inst.IsComplete(TutorialStage.BuyPlane))
                    EnterState(HangarGuideState.Sa02_WaitEnterPurchasePlanePage);
                else {
                    PageMgr.ShowPopPage(
                        "GuideRewardPage",
                        PageParam.Hash(
                            "message", LocalizeUtils.GetTutorialHint(TutorialHint.welcomeHangar),
                            "gold", CfgDataCollection.GetMiscCfgData().GuideGold,
                            "diamond", CfgDataCollection.GetMiscCfgData().GuideDiamond
                        )
                    );
                }
                break;
            // If the basic plane is already owned, the purchase steps are skipped: the clickable
            // area is cleared and Sa05 follows after 1 s. Otherwise the hangar focuses the basic
            // plane and the main page's fightBtn is highlighted.
            case HangarGuideState.Sa02_WaitEnterPurchasePlanePage:
                //等待玩家进入飞机购买界面
                if (ProfileMgr.PlaneProfile.ContainsPlane(CfgDataCollection.GetPlaneEtcInfoCfgData().GetBasicPlane())) {
                    EnterStateDelay(HangarGuideState.Sa05_DialogChangeName, 1.0f);
                    if (guidePage != null && guidePage.Shown)
                        guidePage.UpdateClickableArea(null, false);
                } else {
                    Han.Inst.FocusPlane(CfgDataCollection.GetPlaneEtcInfoCfgData().GetBasicPlane(), 0);

                    if (guidePage != null && guidePage.Shown) {
                        AbstractPage mainPage = PageMgr.GetPage("MainPage");
                        VelviVo.MainPage mainPageRef = mainPage as VelviVo.MainPage;
                        guidePage.UpdateClickableArea(mainPageRef.fightBtn, true);
                    }
                }
                break;
            // Opens the purchase popup for the basic plane and highlights its buy button. The
            // popup is opened only while the guide page is shown.
            case HangarGuideState.Sa03_WaitPurchasePlane:
                if (guidePage != null && guidePage.Shown) {
                    int residentPlaneId = CfgDataCollection.GetPlaneEtcInfoCfgData().GetBasicPlane();
                    VelviVo.Hypermarket_Plane_BuyPage page =
                        PageMgr.ShowPopPage(
                            "Hypermarket_Plane_BuyPage",
                            PageParam.Hash("planeId", residentPlaneId)
                        ) as VelviVo.Hypermarket_Plane_BuyPage;
                    guidePage.UpdateClickableArea(page.buyBtn, true);
                }
                break;
            // Clears the clickable area while the purchase finishes; the next click completes this
            // state after a 1 s delay.
            case HangarGuideState.Sa04_WaitPurchasePlaneComplete:
                if (guidePage != null && guidePage.Shown)
                    guidePage.UpdateClickableArea(null, false);
                break;
            // Skips to Sa07 when the Rename stage is already done; otherwise asks for a name in
            // the dialog.
            case HangarGuideState.Sa05_DialogChangeName:
                //输入游戏名
                if (MonoSingletonAC<TutorialMgr>.Inst.IsComplete(TutorialStage.Rename))
                    EnterState(HangarGuideState.Sa07_DialogToFight);
                else {
                    PageMgr.ShowPopPage(
                        "GuideRewardPage",
                        PageParam.Hash(
                            "message", LocalizeUtils.GetTutorialHint(TutorialHint.changeName)
                        )
                    );
                }
                break;
            // Empties the dialog text and points the clickable area at the dialog's background
            // rect. The next click completes this state and marks Rename done.
            case HangarGuideState.Sa06_WaitChangeName:
                //等待玩家确认输入游戏名
                if (rewardPage != null)
                    rewardPage.RefreshMsg(string.Empty);
                if (guidePage != null && guidePage.Shown)
                    guidePage.UpdateClickableArea(rewardPage.bgRect, false);
                break;
            // Reuses the dialog while it is still on screen, so only the message changes;
            // otherwise the page is opened fresh with that message.
            case HangarGuideState.Sa07_DialogToFight:
                //提示玩家熟悉战机
                if (rewardPage != null && rewardPage.Shown)
                    rewardPage.RefreshMsg(LocalizeUtils.GetTutorialHint(TutorialHint.useNewPlaneToFight));
                else {
                    PageMgr.ShowPopPage(
                        "GuideRewardPage",
                        PageParam.Hash(
                            "message", LocalizeUtils.GetTutorialHint(TutorialHint.useNewPlaneToFight)
                        )
                    );
                }
                break;
            // Hides the dialog, then highlights the main page's fightBtn.
            case HangarGuideState.Sa08_WaitTapFlyBtn:
                PageMgr.Hide("GuideRewardPage");
                if (guidePage != null && guidePage.Shown) {
                    VelviVo.MainPage mainPage = PageMgr.GetPage("MainPage") as VelviVo.MainPage;
                    guidePage.UpdateClickableArea(mainPage.fightBtn, true);
                }
                break;
            // Highlights the main page's singleBtn; the click leads to Sa10.
            case HangarGuideState.Sa09_WaitTapSingleBtn:
                if (guidePage != null && guidePage.Shown) {
                    VelviVo.MainPage mainPage = PageMgr.GetPage("MainPage") as VelviVo.MainPage;
                    guidePage.UpdateClickableArea(mainPage.singleBtn, true);
                }
                break;
            // The mode selection page is a child page looked up under SingleModePage's
            // ChildrenPageParent, and only while SingleModePage is shown. If it is not shown, the
            // clickable area is left as it was.
            case HangarGuideState.Sa10_WaitTapSurvivalBtn:
                if (guidePage != null && guidePage.Shown) {
                    AbstractPage singleModePage = PageMgr.GetPage("SingleModePage");
                    if (singleModePage != null && singleModePage.Shown) {
                        VelviVo.SinglePersonModeSelectionPage page
                            = PageMgr.GetPage("SinglePersonModeSelectionPage", singleModePage.ChildrenPageParent) as VelviVo.SinglePersonModeSelectionPage;
                        guidePage.UpdateClickableArea(page.surviveBtn, true);
                    }
                }
                break;

            // The second run starts on a timer, 1 s if BuyEngine is done and 2 s otherwise.
            // OnActiveUIObjClick ignores clicks in this state.
            case HangarGuideState.Sb01_InitGuideStage2:
                //初始引导阶段2
                CompleteStateDelay(curHGState, MonoSingletonAC<TutorialMgr>.Inst.IsComplete(TutorialStage.BuyEngine) ? 1.0f : 2.0f);
                break;
			// Shown with no completion check, unlike the first dialogs of the first run.
			case HangarGuideState.Sb02_DialogPurchaseMissile:
                //购买武器提示
                PageMgr.ShowPopPage(
                    "GuideRewardPage", 
                    PageParam.Hash(
                        "message",LocalizeUtils.GetTutorialHint(TutorialHint.rentSeniorWeapon)
                    )
                );
                break;
            // Hides the dialog and highlights the main page's missileBtn; the click completes the
            // state after 0.5 s.
            case HangarGuideState.Sb03_WaitEnterMissilePage:
                Debug.Log(123);
                PageMgr.Hide("GuideRewardPage");
                if (guidePage != null && guidePage.Shown) {
                    VelviVo.MainPage mainPage = PageMgr.GetPage("MainPage") as VelviVo.MainPage;
                    guidePage.UpdateClickableArea(mainPage.missileBtn, true);
                }
                break;
			// The purchase is skipped if the player already holds any of weapon 13 or cannot
			// afford its price: Sb06 is entered and BuyMissile is marked complete. Otherwise the
			// area is cleared and GuideToWeaponItem is invoked by name after 0.5 s.
			case HangarGuideState.Sb04_WaitPurchaseMissile:
                int missileId = 13;
                ResCost costGuishu = CfgDataCollection.GetWeaponPriceCfgData().GetWeaponWares(missileId).Price;
                if (ProfileMgr.WeaponProfile.GetAmount(missileId) > 0
                    || !ResHelper.IsResEnough(costGuishu, false))
                {
                    // EnterState runs first, so the Sb06 dialog is already open when the stage is
                    // recorded.
                    EnterState(HangarGuideState.Sb06_DialogPurchaseComplete1);
                    MonoSingletonAC<TutorialMgr>.Inst.CompleteStage(TutorialStage.BuyMissile, true);
                } else if (guidePage != null && guidePage.Shown) {
                    guidePage.UpdateClickableArea(null, false);
                    Invoke("GuideToWeaponItem", 0.5f);
                }
                break;
            // Highlights the buy button of the weapon popup, which is fetched by name.
            case HangarGuideState.Sb05_WaitConfirmPurchaseMissile:
                if (guidePage != null && guidePage.Shown) {
                    VelviVo.PopPage_BuyWeapon page = PageMgr.GetPage("PopPage_BuyWeapon") as VelviVo.PopPage_BuyWeapon;
                    guidePage.UpdateClickableArea(page.buyBtn, true);
                }
                break;
            // Completion dialog; its click enters Sb07, which rewrites the text only if the dialog
            // is still shown.
            case HangarGuideState.Sb06_DialogPurchaseComplete1:
                PageMgr.ShowPopPage(
                    "GuideRewardPage",
                    PageParam.Hash(
                        "message", LocalizeUtils.GetTutorialHint(TutorialHint.rentCompleted)
                    )
                );
                break;
            case HangarGuideState.Sb07_DialogPurchaseComplete2:
                // Logged here on entry, because Sb06's completion only enters this state and logs
                // nothing itself.
                GameAnalysis.GA_TutorialStep("成功购买提示框点击继续", 1);
                if (rewardPage != null && rewardPage.Shown)
                    rewardPage.RefreshMsg(LocalizeUtils.GetTutorialHint(TutorialHint.rentNoAmountLimit));
                break;

            // The third run's timer is 4 s if the game-scope key LevelUp exists and 2 s otherwise.
            // OnActiveUIObjClick also completes this state on a click.
            case HangarGuideState.Sc01_InitGuideStage3:
                //初始引导阶段3
                CompleteStateDelay(curHGState, SGData.HasKey("LevelUp", SGData.DataScope.Game) ? 4.0f : 2.0f);
                break;
            case HangarGuideState.Sc02_DialogUnlock:
                //提示解锁研发
                PageMgr.ShowPopPage(
                    "GuideRewardPage",
                    PageParam.Hash(
                        "message", LocalizeUtils.GetTutorialHint(TutorialHint.unlockEquipCreate)
                    )
                );
                break;
            // Hides the dialog and highlights the main page's refitBtn.
            case HangarGuideState.Sc03_WaitEnterEquipPage:
                PageMgr.Hide("GuideRewardPage");
                if (guidePage != null && guidePage.Shown) {
                    VelviVo.MainPage mainPage = PageMgr.GetPage("MainPage") as VelviVo.MainPage;
                    guidePage.UpdateClickableArea(mainPage.refitBtn, true);
                }
                break;
            // Shows the reward with GuidePowerFragment; the click adds that amount to the profile
            // and marks BuyEngine complete.
            case HangarGuideState.Sc04_WaitGetReward:
                PageMgr.ShowPopPage(
                    "GuideRewardPage",
                    PageParam.Hash(
                        "message", LocalizeUtils.GetTutorialHint(TutorialHint.crystalPresent),
                        "powerFragment", CfgDataCollection.GetMiscCfgData().GuidePowerFragment
                    )
                );
                break;
            case HangarGuideState.Sc05_DialogIntro:
                if (rewardPage != null && rewardPage.Shown)
                    rewardPage.RefreshMsg(LocalizeUtils.GetTutorialHint(TutorialHint.crystalIntro));
                break;
            // When IsFirstEngineOwned is true, the create steps are skipped and Sc08 follows after
            // 1 s. Otherwise the first child under the equip page's equipRoot is highlighted.
            case HangarGuideState.Sc06_WaitTapCreate:
                PageMgr.Hide("GuideRewardPage");
                if (IsFirstEngineOwned()) {
                    EnterStateDelay(HangarGuideState.Sc08_DialogCongratulate, 1.0f);
                    if (guidePage != null && guidePage.Shown)
                        guidePage.UpdateClickableArea(null, false);
                } else {
                    if (guidePage != null && guidePage.Shown) {
                        VelviVo.Refit_EquipPage equipPage = PageMgr.GetPage("Refit_EquipPage") as VelviVo.Refit_EquipPage;
                        guidePage.UpdateClickableArea(equipPage.equipRoot.GetChild(0).GetComponent<RectTransform>(), true);
                    }
                }
                break;
            // The upgrade popup is a child page of Refit_EquipPage, so it is looked up under that
            // page's ChildrenPageParent.
            case HangarGuideState.Sc07_WaitConfirmCreate:
                if (guidePage != null && guidePage.Shown) {
                    AbstractPage refitEquipPage = PageMgr.GetPage("Refit_EquipPage");
                    VelviVo.PopPage_UpgradeEquipment popPage = PageMgr.GetPage("PopPage_UpgradeEquipment", refitEquipPage.ChildrenPageParent) as VelviVo.PopPage_UpgradeEquipment;
                    guidePage.UpdateClickableArea(popPage.createBtn, true);
                }
                break;
            // Success dialog; its click enters Sc09, which rewrites the same dialog's text.
            case HangarGuideState.Sc08_DialogCongratulate:
                PageMgr.ShowPopPage(
                    "GuideRewardPage",
                    PageParam.Hash(
                        "message", LocalizeUtils.GetTutorialHint(TutorialHint.engineCreated)
                    )
                );
                break;
            // Text changes only if the dialog is still shown; the click ends the third run.
            case HangarGuideState.Sc09_DialogGetCrystal:
                if (rewardPage != null && rewardPage.Shown)
                    rewardPage.RefreshMsg(LocalizeUtils.GetTutorialHint(TutorialHint.getCrystal));
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Maps a finished state to its successor and logs the matching analytics step. It is
        /// called directly on clicks and through DoDelayCompleteState on timers. The last state of
        /// each run (Sa10, Sb07, Sc09) instead sets curHGState to None and stops TutorialMgr.
        /// </summary>
        void CompleteState(HangarGuideState _state) {
            switch (_state) {
            case HangarGuideState.Sa00_InitGuideStage1:
                EnterState(HangarGuideState.Sa01_DialogGetGoldAndDiamond);
                break;
            case HangarGuideState.Sa01_DialogGetGoldAndDiamond:
                GameAnalysis.GA_TutorialStep("点击领取注册奖励", 1);
                EnterState(HangarGuideState.Sa02_WaitEnterPurchasePlanePage);
                break;
            case HangarGuideState.Sa02_WaitEnterPurchasePlanePage:
                GameAnalysis.GA_TutorialStep("主界面点击购买飞机", 1);
                EnterState(HangarGuideState.Sa03_WaitPurchasePlane);
                break;
            case HangarGuideState.Sa03_WaitPurchasePlane:
                EnterState(HangarGuideState.Sa04_WaitPurchasePlaneComplete);
                break;
            case HangarGuideState.Sa04_WaitPurchasePlaneComplete:
                EnterState(HangarGuideState.Sa05_DialogChangeName);
                GameAnalysis.GA_TutorialStep("飞机弹框中点击购买", 1);
                break;
            case HangarGuideState.Sa05_DialogChangeName:
                EnterState(HangarGuideState.Sa06_WaitChangeName);
                GameAnalysis.GA_TutorialStep("提示取名点击继续", 1);
                break;
            case HangarGuideState.Sa06_WaitChangeName:
                EnterState(HangarGuideState.Sa07_DialogToFight);
                GameAnalysis.GA_TutorialStep("输入游戏名点击确认", 1);
                break;
            case HangarGuideState.Sa07_DialogToFight:
                GameAnalysis.GA_TutorialStep("熟悉战机提示框点击继续", 1);
                EnterState(HangarGuideState.Sa08_WaitTapFlyBtn);
                break;
            case HangarGuideState.Sa08_WaitTapFlyBtn:
                GameAnalysis.GA_TutorialStep("点击升空作战", 1);
                EnterState(HangarGuideState.Sa09_WaitTapSingleBtn);
                break;
            case HangarGuideState.Sa09_WaitTapSingleBtn:
                GameAnalysis.GA_TutorialStep("点击生存模式", 1);
                EnterState(HangarGuideState.Sa10_WaitTapSurvivalBtn);
                break;
            case HangarGuideState.Sa10_WaitTapSurvivalBtn:
                // Assigned directly rather than through EnterState, so no HGEnterState broadcast
                // is sent for None at the end of a run.
                curHGState = HangarGuideState.None;
                MonoSingletonAC<TutorialMgr>.Inst.StopWork();
                break;
            case HangarGuideState.Sb01_InitGuideStage2:
                EnterState(HangarGuideState.Sb02_DialogPurchaseMissile);
                GameAnalysis.GA_TutorialStep("武器引导提示", 1);
                break;
            case HangarGuideState.Sb02_DialogPurchaseMissile:
                GameAnalysis.GA_TutorialStep("购买武器提示框点击继续", 1);
                EnterState(HangarGuideState.Sb03_WaitEnterMissilePage);
                break;
            case HangarGuideState.Sb03_WaitEnterMissilePage:
                GameAnalysis.GA_TutorialStep("点击导弹按钮", 1);
                EnterState(HangarGuideState.Sb04_WaitPurchaseMissile);
                break;
            case HangarGuideState.Sb04_WaitPurchaseMissile:
                GameAnalysis.GA_TutorialStep("点击购买计算王导弹", 1);
                EnterState(HangarGuideState.Sb05_WaitConfirmPurchaseMissile);
                break;
            case HangarGuideState.Sb05_WaitConfirmPurchaseMissile:
                GameAnalysis.GA_TutorialStep("武器弹框中点击购买", 1);
                EnterState(HangarGuideState.Sb06_DialogPurchaseComplete1);
                break;
            case HangarGuideState.Sb06_DialogPurchaseComplete1:
                EnterState(HangarGuideState.Sb07_DialogPurchaseComplete2);
                break;
            case HangarGuideState.Sb07_DialogPurchaseComplete2:
                curHGState = HangarGuideState.None;
                MonoSingletonAC<TutorialMgr>.Inst.StopWork();
                GameAnalysis.GA_TutorialStep("数量限制提示框点击继续", 1);
                // Ending the second run also stores WarnSwitchPlane = 1 in the local user prefs.
                ProfileMgr.LocalUserProfile.Prefs.SetInt("WarnSwitchPlane", 1);
                break;
            case HangarGuideState.Sc01_InitGuideStage3:
                EnterState(HangarGuideState.Sc02_DialogUnlock);
                break;
            case HangarGuideState.Sc02_DialogUnlock:
                EnterState(HangarGuideState.Sc03_WaitEnterEquipPage);
                GameAnalysis.GA_TutorialStep("解锁研发提示框点击继续", 1);
                break;
            case HangarGuideState.Sc03_WaitEnterEquipPage:
                GameAnalysis.GA_TutorialStep("点击研发按钮", 1);
                EnterState(HangarGuideState.Sc04_WaitGetReward);
                break;
            case HangarGuideState.Sc04_WaitGetReward:
                EnterState(HangarGuideState.Sc05_DialogIntro);
                GameAnalysis.GA_TutorialStep("点击领取能量颗粒奖励", 1);
                break;
            case HangarGuideState.Sc05_DialogIntro:
                EnterState(HangarGuideState.Sc06_WaitTapCreate);
                GameAnalysis.GA_TutorialStep("制造高级装备提示框点击继续", 1);
                break;
            case HangarGuideState.Sc06_WaitTapCreate:
                EnterState(HangarGuideState.Sc07_WaitConfirmCreate);
                GameAnalysis.GA_TutorialStep("点击轻量化引擎图标", 1);
                break;
            case HangarGuideState.Sc07_WaitConfirmCreate:
                EnterState(HangarGuideState.Sc08_DialogCongratulate);
                GameAnalysis.GA_TutorialStep("引擎弹框点击制造按钮", 1);
                break;
            case HangarGuideState.Sc08_DialogCongratulate:
                EnterState(HangarGuideState.Sc09_DialogGetCrystal);
                GameAnalysis.GA_TutorialStep("制造成功弹框点击继续按钮", 1);
                break;
            case HangarGuideState.Sc09_DialogGetCrystal:
                GameAnalysis.GA_TutorialStep("击毁敌机将获得能量石奖励弹框点击继续", 1);
                curHGState = HangarGuideState.None;
                MonoSingletonAC<TutorialMgr>.Inst.StopWork();
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Schedules CompleteState for _state after _delay seconds. CancelInvoke drops any earlier
        /// pending completion, so only the newest runs; for example, two clicks on Sa04 within 1 s
        /// still complete it once.
        /// </summary>
        void CompleteStateDelay(HangarGuideState _state, float _delay) {
            delayHGState = _state;
            CancelInvoke("DoDelayCompleteState");
            Invoke("DoDelayCompleteState", _delay);
        }

        /// <summary>
        /// Reads delayHGState when the timer fires, not when it was scheduled.
        /// </summary>
        void DoDelayCompleteState() {
            CompleteState(delayHGState);
        }

        /// <summary>
        /// Schedules EnterState for _delayState after _delay seconds, replacing any pending delayed
        /// entry. It writes the same delayHGState field as CompleteStateDelay.
        /// </summary>
        public void EnterStateDelay(HangarGuideState _delayState, float _delay, HangarGuideState _fakeCurState = HangarGuideState.None) {
            delayHGState = _delayState;
            CancelInvoke("DoDelayEnterState");
            Invoke("DoDelayEnterState", _delay);
        }

        /// <summary>
        /// Reads delayHGState at fire time, like DoDelayCompleteState.
        /// </summary>
        void DoDelayEnterState() {
            EnterState(delayHGState);
        }

        /// <summary>
        /// True when the profile holds an equipment record for the basic plane in type 1 with a
        /// star above 0. A missing record or 0 stars counts as not owned.
        /// </summary>
        bool IsFirstEngineOwned() {
            int basicPlane = CfgDataCollection.GetPlaneEtcInfoCfgData().GetBasicPlane();
            const int eqTypeEngine = 1;
            EquipmentRecordItem equipmentRecordItem = ProfileMgr.EquipmentProfile.GetEquipmentRecordItem(basicPlane, eqTypeEngine);
            if (equipmentRecordItem != null && equipmentRecordItem.star > 0)
                return true;
            return false;
        }

		/// <summary>
		/// Called when the highlighted UI object is clicked, and acts on the current state. Sa00
		/// and Sb01 ignore clicks because they advance only on their timer, while Sc01 advances on
		/// either a click or its timer. The clicked object's tag is not needed for that.
		/// </summary>
		public void OnActiveUIObjClick(string uiTag = null) {
            // Sa00 and Sb01 are left alone here. None and any unlisted state fall to default and
            // do nothing.
            switch (curHGState) {
            case HangarGuideState.Sa00_InitGuideStage1: //初始引导阶段1
                break;
            case HangarGuideState.Sa01_DialogGetGoldAndDiamond: //提示玩家领取钻石
                // The reward is added on the click, not when the dialog is shown. BuyPlane is
                // marked done before moving on, so Sa00 and Sa01 skip this dialog on a later
                // start.
                Singleton<UserProfile>.Inst.Gold += CfgDataCollection.GetMiscCfgData().GuideGold;
                Singleton<UserProfile>.Inst.Diamond += CfgDataCollection.GetMiscCfgData().GuideDiamond;
                MonoSingletonAC<TutorialMgr>.Inst.CompleteStage(TutorialStage.BuyPlane, true);
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sa02_WaitEnterPurchasePlanePage: //等待玩家进入飞机购买界面
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sa03_WaitPurchasePlane: //等待玩家购买飞机
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sa04_WaitPurchasePlaneComplete: //等待飞机购买成功弹框结束
                // Completes after 1 s instead of at once, and the timer resets if clicked again
                // meanwhile.
                CompleteStateDelay(curHGState, 1.0f);
                break;
            case HangarGuideState.Sa05_DialogChangeName: //输入游戏名
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sa06_WaitChangeName: //等待玩家确认输入游戏名
                CompleteState(curHGState);
                // Rename is marked complete only after CompleteState has already entered Sa07.
                MonoSingletonAC<TutorialMgr>.Inst.CompleteStage(TutorialStage.Rename, false);
                break;
            case HangarGuideState.Sa07_DialogToFight: //提示玩家熟悉战机
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sa08_WaitTapFlyBtn: //等待玩家点击飞行按钮
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sa09_WaitTapSingleBtn: //等待玩家点击生存模式
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sa10_WaitTapSurvivalBtn:
                CompleteState(curHGState);
                break;

            case HangarGuideState.Sb01_InitGuideStage2: //初始引导阶段2
                break;
			case HangarGuideState.Sb02_DialogPurchaseMissile: //购买武器提示
                CompleteState(curHGState);
				break;
            case HangarGuideState.Sb03_WaitEnterMissilePage: //等待玩家进入导弹界面
                // Completes after 0.5 s; Sb04 then checks ownership and price.
                CompleteStateDelay(curHGState, 0.5f);
                break;
            case HangarGuideState.Sb04_WaitPurchaseMissile: //等待玩家购买导弹
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sb05_WaitConfirmPurchaseMissile: //等待玩家确认买菜单
                // BuyMissile is marked complete before advancing, passing false, while the skip
                // path in EnterState passes true.
                MonoSingletonAC<TutorialMgr>.Inst.CompleteStage(TutorialStage.BuyMissile, false);
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sb06_DialogPurchaseComplete1: //提示玩家购买成功
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sb07_DialogPurchaseComplete2: //提示玩家购买成功2
                CompleteState(curHGState);
                break;

            case HangarGuideState.Sc01_InitGuideStage3: //初始引导阶段3
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sc02_DialogUnlock: //提示解锁研发
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sc03_WaitEnterEquipPage: //等待玩家进入研发界面
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sc04_WaitGetReward: //弹框中等待玩家点击获得奖励
                // The power fragment reward is added and BuyEngine marked complete before Sc05 is
                // entered.
                Singleton<UserProfile>.Inst.PowerFragment += CfgDataCollection.GetMiscCfgData().GuidePowerFragment;
                MonoSingletonAC<TutorialMgr>.Inst.CompleteStage(TutorialStage.BuyEngine, true);
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sc05_DialogIntro: //引导制造高级装备
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sc06_WaitTapCreate: //等待玩家点引擎
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sc07_WaitConfirmCreate: //等待玩家点制造
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sc08_DialogCongratulate: //提示制造成功
                CompleteState(curHGState);
                break;
            case HangarGuideState.Sc09_DialogGetCrystal: //引导点继续
                CompleteState(curHGState);
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Handler for WWWError and DefinedResponseError. It acts only when no BattleManager exists
        /// and the tutorial is running. It cancels every pending Invoke on this object, enters None
        /// (which broadcasts it), stops TutorialMgr and announces ForceCancelTutorialInHangar.
        /// </summary>
        void OnRequestServerError() {
            if (!MonoSingleton<BattleManager>.Exist() && MonoSingletonAC<TutorialMgr>.Inst.IsWork) {
                CancelInvoke();
                EnterState(HangarGuideState.None);
                MonoSingletonAC<TutorialMgr>.Inst.StopWork();
                Messenger.Broadcast("ForceCancelTutorialInHangar");
            }
        }

        /// <summary>
        /// During any third-run state, a profile update that leaves equipment locked aborts the run
        /// much like a server error, but without the ForceCancelTutorialInHangar broadcast. The
        /// state list is built anew on every call.
        /// </summary>
        void OnUserProfileUpdate() {
            if (MonoSingletonAC<TutorialMgr>.Inst.IsWork && 
                new List<HangarGuideState>() {
                    HangarGuideState.Sc01_InitGuideStage3, HangarGuideState.Sc02_DialogUnlock, HangarGuideState.Sc03_WaitEnterEquipPage,
                    HangarGuideState.Sc04_WaitGetReward, HangarGuideState.Sc05_DialogIntro, HangarGuideState.Sc06_WaitTapCreate,
                    HangarGuideState.Sc07_WaitConfirmCreate, HangarGuideState.Sc08_DialogCongratulate, HangarGuideState.Sc09_DialogGetCrystal
                }.Contains(curHGState)
            ) {
                if (!GameFuncMgr.IsEquipmentUnlocked) {
                    CancelInvoke();
                    EnterState(HangarGuideState.None);
                    MonoSingletonAC<TutorialMgr>.Inst.StopWork();
                }
            }
        }

		/// <summary>
		/// Both error messages share one handler; RemoveListener must list the same pairs.
		/// </summary>
		void AddListener() {
            Messenger.AddListener("WWWError", OnRequestServerError);
            Messenger.AddListener("DefinedResponseError", OnRequestServerError);
            Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);
		}

        void RemoveListener() {
            Messenger.RemoveListener("WWWError", OnRequestServerError);
            Messenger.RemoveListener("DefinedResponseError", OnRequestServerError);
            Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
        }
    }
}
