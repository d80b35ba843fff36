/*
 * Static UI helpers built around PageMgr. They decide whether the main page is covered, test rect
 * containment, trim bound collections, route a PageSwitchID to its page, return to an origin
 * recorded in a PageParam, switch the close-up 3D camera, block input and show disconnect or
 * game-over pops. RedircetToPage is the central router. RedircetToBasePage writes the origin page
 * names into the param, and ReturnToPage reads them back and reuses RedircetToPage to reselect
 * Hypermarket tabs. ActiveCamera3D and CancelActiveCamera3DDelay share ActiveCamera3DDelayGroup,
 * so a pending camera switch-off can be cancelled.
 */
using Photon;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;
using Common;
using Dravinix;

namespace VelviVo
{
    public static class PageHepler
    {
        //激活3D相机的延迟组ID
        public const int ActiveCamera3DDelayGroup = 2019091218;

        /// <summary>
        /// Returns true when MainPage is not active at all. Otherwise it returns true when any
        /// other shown AbstractPage sits under UIParent, whatever its sibling position.
        /// </summary>
        public static bool IsMainPageCovered()
        {
            if (PageMgr.IsPageActice("MainPage"))
            {
                AbstractPage page;
                //检查所有活动界面 是否有覆盖主页的
                for (int i = 0, count = PageMgr.UIParent.childCount; i < count; i++)
                {
                    page = PageMgr.UIParent.GetChild(i).GetComponent<AbstractPage>();
                    if (page != null && page.PageName != "MainPage" && page.Shown)
                    {
                        return true;
                    }
                }

                return false;
            }
            return true;
        }


        /// <summary>
        /// 判断rect是否完全包含targetRect
        /// </summary>
        public static bool ContainRectFully(this RectTransform rect, RectTransform targetRect)
        {
            // Unity fills world corners as bottom-left, top-left, top-right, bottom-right, which
            // the checks below rely on.
            var thisCorners = new Vector3[4];
            rect.GetWorldCorners(thisCorners);

            var otherCorners = new Vector3[4];

            targetRect.GetWorldCorners(otherCorners);

            for (int i = 0; i < 4; i++)
            {
                // Left edges compare corner 0 x, right edges corner 3 x, bottom edges corner 0 y
                // and top edges corner 1 y. Equal edges still count as contained, so horizontally
                // a rect spanning x 0 to 100 contains one spanning 10 to 100.
                if (thisCorners[0].x >  otherCorners[0].x ||
                    thisCorners[3].x <  otherCorners[3].x ||
                    thisCorners[0].y > otherCorners[0].y ||
                    thisCorners[1].y < otherCorners[1].y
                    )
                {
                    return false;
                }
            }
            return true;
        }




        /// <summary>
        /// Keeps at most cnt items by removing from the end: with 5 items and cnt 3, indices 4 then
        /// 3 go. Removing downwards keeps the remaining indices stable, and a cnt at or above the
        /// count removes nothing.
        /// </summary>
        public static void RemoveMoreoutItem(int cnt, UIBinding.Collection collection)
        {
            int cout = collection.ItemsCount;

            if (cout > cnt)
            {
                for (int i = cout - 1; i >= cnt; i--)
                {
                    collection.Remove(i);
                }
            }

        }

        public static void RedircetToPage(int pageId)
        {
            // Every pop page is hidden before the switch, including for HideAllPop and unknown
            // IDs, which do nothing further.
            PageMgr.HideAllPopPage();
            switch (pageId)
            {
                case (int)PageSwitchID.PageSwitchID_HideAllPop:
                    break;
                case (int)PageSwitchID.PageSwitchID_MainPage:
                    PageMgr.ShowBasePage("MainPage", null);
                    break;
                case (int)PageSwitchID.PageSwitchID_DailySign:
                    // MainPage is shown first so the DailySign pop opens on top of it.
                    PageMgr.ShowBasePage("MainPage", null);
                    PageMgr.ShowPopPage("DailySignPage", null);
                    break;
                case (int)PageSwitchID.PageSwitchID_LuckyChest://前往宝箱界面
                    PageMgr.ShowBasePage("LuckyChestPage", null);
                    break;
                case (int)PageSwitchID.PageSwitchID_KeyPage://前往抽飞机界面
                    {
                        PageParam pageParam = PageParam.Hash(
                            "index", 1
                        );
                        PageMgr.ShowBasePage("LuckyChestPage", pageParam);
                    }
                    break;
                case (int)PageSwitchID.PageSwitchID_SelectPlane:
                    // While PhotonPlugin.Group is set, entering single, versus or activity modes
                    // is refused with the AlreadyInGroupRoom tip.
                    if(PhotonPlugin.Group != null)
                    {
                        TipsMar.Inst.Create("AlreadyInGroupRoom", TipsType.Common);
                    } else
                    {
                        PageMgr.ShowBasePage("SingleModePage", null);
                    }
                    break;
                case (int)PageSwitchID.PageSwitchID_VS:
                    if (PhotonPlugin.Group != null)
                    {
                        TipsMar.Inst.Create("AlreadyInGroupRoom", TipsType.Common);
                    }
                    else
                    {
                        PageMgr.ShowBasePage("PHOTON_VERPage");
                    }
                    break;
                case (int)PageSwitchID.PageSwitchID_ActiveRoom:
                    if (PhotonPlugin.Group != null)
                    {
                        TipsMar.Inst.Create("AlreadyInGroupRoom", TipsType.Common);
                    }
                    else
                    {
                        PageMgr.ShowBasePage("PHOTON_ACTPage");
                    }
                    break;
                case (int)PageSwitchID.PageSwitchID_QuickGameMode:
                    // Matching is asynchronous: this case returns at once, and the continuation
                    // runs later on the caller's synchronization context. Success opens
                    // GroupRoomPage, code 255 shows the group tip, and any other failure shows
                    // nothing.
                    PhotonHelper.GroupAutoMatch().ContinueWith(t =>
                    {
                        if (t.Result.Success)
                        {
                            PageMgr.ShowBasePage("GroupRoomPage");
                        }
                        else if (t.Result.Code == 255)
                        {
                            TipsMar.Inst.Create("AlreadyInGroupRoom", TipsType.Common);
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                    break;
                case (int)PageSwitchID.PageSwitchID_Weapon:
                    PageMgr.ShowBasePage("WeaponPage", null);
                    break;
                case (int)PageSwitchID.PageSwitchID_Hypermarket_Gold:
                case (int)PageSwitchID.PageSwitchID_Hypermarket_Diamond:
                case (int)PageSwitchID.PageSwitchID_Hypermarket_GoldPackage:
                case (int)PageSwitchID.PageSwitchID_Hypermarket_DiamondPackage:
                case (int)PageSwitchID.PageSwitchID_Hypermarket_PlanePackage:
                case (int)PageSwitchID.PageSwitchID_Hypermarket_CoatPackage:
                case (int)PageSwitchID.PageSwitchID_Hypermarket_Gift:
                case (int)PageSwitchID.PageSwitchID_Hypermarket_Give://赠送礼物界面
                    // The sub-page index is the ID's offset from PageSwitchID_Hypermarket_Gold, so
                    // Gold itself yields 0 and the other cases yield their distance from it in the
                    // enum.
                    int index = pageId - (int)PageSwitchID.PageSwitchID_Hypermarket_Gold;
                    // An already open Hypermarket switches its sub-page in place; otherwise it
                    // opens with the index in its param.
                    if (PageMgr.IsPageActice("HypermarketPage"))
                    {
                        var hypermarketPage = PageMgr.GetPage("HypermarketPage") as HypermarketPage;
                        hypermarketPage.RedircetToSubPage(index);
                    }
                    else
                    {                        
                        PageMgr.ShowBasePage("HypermarketPage", PageParam.Hash(
                            "Index", index)
                        );
                    }                    
                    break;
                case (int)PageSwitchID.PageSwitchID_Repository:
                    PageMgr.ShowBasePage("RepositoryPage", null);
                    break;
                case (int)PageSwitchID.PageSwitchID_RefitPlane://防具前往改装机身
                    // Locked equipment shows ResearchLockedTip with CrtstalLimitLev filled in
                    // instead of opening RefitPage; the same guard repeats for the wing and
                    // equipment cases.
                    if (!GameFuncMgr.IsEquipmentUnlocked)
                    {
                        TipsMar.Inst.Create(LanguageManager.GetValue("ResearchLockedTip",GameFuncMgr.CrtstalLimitLev), TipsType.Common);
                    }
                    else
                    {
                        // Index is the ID's distance from PageSwitchID_RefitPlane plus one, so
                        // RefitPlane opens with 1 and the other two refit cases open with their
                        // own offsets plus one.
                        PageMgr.ShowBasePage("RefitPage", PageParam.Hash(
                        "Index", pageId - (int)PageSwitchID.PageSwitchID_RefitPlane + 1)
                    );
                    }
                    break;
                case (int)PageSwitchID.PageSwitchID_RefitWing://防具前往改装机翼
                    if (!GameFuncMgr.IsEquipmentUnlocked)
                    {
                        TipsMar.Inst.Create(LanguageManager.GetValue("ResearchLockedTip", GameFuncMgr.CrtstalLimitLev), TipsType.Common);
                    }
                    else
                    {
                        PageMgr.ShowBasePage("RefitPage", PageParam.Hash(
                        "Index", pageId - (int)PageSwitchID.PageSwitchID_RefitPlane + 1)
                        );
                    }

                    break;
                case (int)PageSwitchID.PageSwitchID_Equipment://防具界面通过切换界面id处理
                    if (!GameFuncMgr.IsEquipmentUnlocked)
                    {
                        TipsMar.Inst.Create(LanguageManager.GetValue("ResearchLockedTip", GameFuncMgr.CrtstalLimitLev), TipsType.Common);
                    }
                    else
                    {
                        PageMgr.ShowBasePage("RefitPage", PageParam.Hash(
                        "Index", pageId - (int)PageSwitchID.PageSwitchID_RefitPlane + 1)
                        );
                    }
                    break;
                case (int)PageSwitchID.PageSwitchID_Chat:
                    PageMgr.ShowBasePage("ChatPage", null);
                    break;
                case (int)PageSwitchID.PageSwitchID_Chat2:
                    PageMgr.ShowBasePage("ChatPage", PageParam.Hash("BtnId", 2));
                    break;
                case (int)PageSwitchID.PageSwitchID_Chat3:
                    PageMgr.ShowBasePage("ChatPage", PageParam.Hash("BtnId", 1));
                    break;
                case (int)PageSwitchID.PageSwitchID_TaskPage:
                    PageMgr.ShowBasePage("TaskPage", PageParam.Hash("Index", 1));
                    break;
                case (int)PageSwitchID.PageSwitchID_FriendPage:
                    PageMgr.ShowBasePage("FriendPage", null);
                    break;
                case (int)PageSwitchID.PageSwitchID_SeasonAirport:
                    AirportFleet.EnterAirportFleet_MyFleet();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides all pops, then adds any non-null origin names to pageParam, which is modified in
        /// place when passed in. A tab is opened only when toBaseTabPage is given and the param
        /// carries no Index key; an Index makes the plain base page open instead.
        /// </summary>
        public static void RedircetToBasePage(string toBasePage, string fromBasePage, string toBaseTabPage = null, string fromBaseTabPage = null, string fromPopPage = null, PageParam pageParam = null)
        {
            PageMgr.HideAllPopPage();
            if (pageParam == null)
            {
                pageParam = new PageParam();
            }
            if (fromBasePage != null)
            {
                pageParam.Add("fromBasePage", fromBasePage);
            }
            if (fromBaseTabPage != null)
            {
                pageParam.Add("fromBaseTabPage", fromBaseTabPage);
            }
            if (fromPopPage != null)
            {
                pageParam.Add("fromPopPage", fromPopPage);
            }
            if (toBaseTabPage != null && !pageParam.ContainsKey("Index"))
            {
                PageMgr.ShowBaseTabPage(toBasePage, toBaseTabPage, pageParam);
            }
            else
            {
                PageMgr.ShowBasePage(toBasePage, pageParam);
            }
        }

        public static void ReturnToPage(string fromBasePage, string fromBaseTabPage = null, string fromPopPage = null)
        {
            // Without a recorded origin, the user lands on MainPage.
            if (string.IsNullOrEmpty(fromBasePage))
            {
                RedircetToPage((int)PageSwitchID.PageSwitchID_MainPage);
                return;
            }

            var basePage = PageMgr.ShowBasePage(fromBasePage, null);
            // For Hypermarket, the tab name is mapped back to its PageSwitchID; any other tab name
            // leaves the page as ShowBasePage opened it.
            if (basePage != null && basePage is HypermarketPage)
            {
                if (fromBaseTabPage == "Hypermarket_PlanePage")
                {
                    RedircetToPage((int)PageSwitchID.PageSwitchID_Hypermarket_PlanePackage);
                }
                else if (fromBaseTabPage == "Shop_GiftPage")
                {
                    RedircetToPage((int)PageSwitchID.PageSwitchID_Hypermarket_Gift);
                }
                else if (fromBaseTabPage == "Hypermarket_CoatPage")
                {
                    RedircetToPage((int)PageSwitchID.PageSwitchID_Hypermarket_CoatPackage);
                }
                else if (fromBaseTabPage == "Give_PlanePage" || fromBaseTabPage == "Give_CoatPage")
                {
                    RedircetToPage((int)PageSwitchID.PageSwitchID_Hypermarket_Give);
                    // The give tab is opened first, then the plane or coat give view is selected:
                    // 1 for Give_PlanePage, 2 for Give_CoatPage.
                    var hypermarketPage = PageMgr.GetPage("HypermarketPage") as HypermarketPage;
                    if (hypermarketPage != null && hypermarketPage.Shown)
                    {
                        hypermarketPage.StandardModel.OnTapGiveBtn(fromBaseTabPage == "Give_PlanePage" ? 1 : 2);
                    }
                }
            }

            // This runs after the tab redirect because RedircetToPage hides every pop page. The
            // pop is reshown with its previous PageType and Param only if it is not already shown.
            if (!string.IsNullOrEmpty(fromPopPage))
            {
                var popPage = PageMgr.GetPage(fromPopPage);
                if (popPage != null && !popPage.Shown)
                {
                    popPage.Show(fromPopPage, popPage.PageType, popPage.Param);
                }
            }
        }

        /// <summary>
        /// 激活3D摄像机
        /// </summary>
        /// <param name="active"></param>
        public static void ActiveCamera3D(bool active)
        {
            // Cancelling first means a switch-off still waiting in its delay cannot turn the
            // camera off after a later request to turn it on.
            CancelActiveCamera3DDelay();

            // Nothing happens when no CameraCloseUp exists.
            if (CameraCloseUp.Exist())
            {
                //游戏结束关闭相机有延迟
                //游戏结束时的3D相机正在使用不能立即关闭
                if (!active)
                {
                    Invoker.Inst.InvokeDelay(DeactiveCamera3D, 0.1f, ActiveCamera3DDelayGroup);
                }
                else
                {
                    CameraCloseUp.Inst.gameObject.SetActive(true);
                }
            }
        }

        public static void CancelActiveCamera3DDelay()
        {
            // Guarded by Exist, so the call does nothing when no Invoker instance is present.
            if (Invoker.Exist())
                Invoker.Inst.CancelInvokeEventByGroupId(ActiveCamera3DDelayGroup);
        }

        private static void DeactiveCamera3D()
        {
            CameraCloseUp.Inst.gameObject.SetActive(false);
        }

        /// <summary>
        /// Write-only. Outside the scene named Level2 the value is ignored; there, false shows
        /// BlockPage and true hides it, with any exception logged rather than thrown.
        /// </summary>
        public static bool InputEnabled
        {
            set
            {
                Scene scene = SceneManager.GetActiveScene();
                if (scene.name != "Level2")
                {
                    return;
                }

                try
                {
                    if (!value)
                    {
                        PageMgr.ShowBlockPage("BlockPage", null);
                    }
                    else
                    {
                        PageMgr.Hide("BlockPage");
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public static void ShowDisconnectPage(JsonRPCParam rpcParam, Action<JsonRPCParam, JsonRPCResult> callback)
        {
            // Retry resends the same rpcParam with the same callback through the local function
            // MsgRetry; Cancel passes no handler.
            ConfirmPage.Show("ConnectFailed", "ConnectFailedMsg", "Cancel", null, "Retry", MsgRetry, false);

            void MsgRetry()
            {
                Client.Request(rpcParam, callback);
            }
        }

        public static void ShowDisconnectPage()
        {
            ConfirmPage.Show("ConnectFailed", "ConnectFailedMsg", "OK", null, true, true);
        }

        public static GameOver_Base ShowGameOverPage(string pageName)
        {
            // The as cast yields null when the shown page is not a GameOver_Base or when no page
            // is returned.
            return PageMgr.ShowPopPage(pageName, null) as GameOver_Base;
        }

    }
}
