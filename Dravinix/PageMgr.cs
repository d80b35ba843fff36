/*
 * Shows, hides, preloads and finds UI pages by name, and keeps each page it creates in the
 * PageCache singleton so that later requests reuse it. Each ShowXXXX call goes through the private
 * Show, which picks a parent and calls GetPage. GetPage returns the cached page, moving it to the
 * given parent if one is passed, or builds one from a prefab and registers it under the name. The
 * prefab comes from the caller or from PageLoader. Base pages move to first sibling and become the
 * current base page, while pop and block pages move to last sibling so they draw on top.
 */
using UnityEngine;
using System;


/// <summary>
/// 界面管理
/// </summary>

public static class PageMgr
{
 
    /// <summary>
    /// 界面加载器，用法举例：PageMgr.PageLoader = ( name ) => { return Resources.Load<GameObject>(StringUtil.Format( "Prefabs/UI/{0}", name)); };
    /// </summary>
    public static Func<string, GameObject> PageLoader;

    /// <summary>
    /// Backing field for UIParent, filled lazily on first read.
    /// </summary>
    static Transform _uiParent;
    /// <summary>
    /// UI挂载节点
    /// </summary>
    public static Transform UIParent
    {
        get
        {
            // The search runs only while the field is null. If no object named UIParent exists, or
            // it has no RectTransform, the getter returns null and searches again on the next
            // read.
            if (_uiParent == null)
            {
                var go = GameObject.Find("UIParent");
                if (go != null && go.transform is RectTransform)
                {
                    _uiParent = go.transform;
                }
            }

            return _uiParent;
        }
        set
        {
            _uiParent = value;
        }
    }

    static Transform _blockParent;
    public static Transform BlockParent
    {
        get
        {
            if (_blockParent == null)
            {
                // Same lazy lookup as UIParent, but for the node that holds block pages.
                var go = GameObject.Find("BlockParent");
                if (go != null && go.transform is RectTransform)
                {
                    _blockParent = go.transform;
                }
            }

            return _blockParent;
        }
        set
        {
            _blockParent = value;
        }
    }

    public static Camera UICam;

    //提示信息显示在这个物体下
    public static Transform TextTipParent;

    // 私有涵数，给 ShowBasePage，Show窗体，Show弹出窗体使用的
    static AbstractPage Show(string pageName, PageType pageType, PageParam param, Transform parent = null, GameObject prefab = null)
    {
        // A null parent falls back to UIParent, so pages land under the UI root unless a caller
        // such as ShowBlockPage passes another node.
        if (parent == null)
        {
            parent = UIParent;
        }

        // createIfNot is true here, so a page missing from the cache is built when a prefab can be
        // found. A null result means neither the cache nor a prefab produced a page.
        var activePage = GetPage(pageName, parent, true, prefab);
        if (activePage != null)
        {
            activePage.Show(pageName, pageType, param);
        }

        return activePage;
    }


    /// <summary>
    /// 关闭指定界面, 不销毁，当前处于 Hide 状态
    /// </summary>
    public static AbstractPage Hide(string pageName)
    {
        // The page is only hidden, not destroyed, and stays in the cache. A name that was never
        // created gives null.
        if (MonoSingleton<PageCache>.InstAC == null)
        {
            return null;
        }

        var page = MonoSingleton<PageCache>.InstAC.GetPage(pageName);

        if (page != null)
        {
            page.Hide();
        }

        return page;
    }


    #region 各种 ShowXXXX 的涵数 


    /// <summary>
    /// 显示 BasePage
    /// </summary>
    public static AbstractPage ShowBasePage(string pageName, PageParam param = null, Transform parent = null, GameObject prefab = null)
    {
        var curBasePage = MonoSingleton<PageCache>.InstAC.CurrentBasePage;
        // The old base page is hidden only when switching to a different name. Showing the same
        // name again keeps it visible and shows it again with the new param.
        if (curBasePage != null && curBasePage.PageName != pageName)
        {
            curBasePage.Hide();
        }

        var page = PageMgr.Show(pageName, PageType.BasePage, param, parent, prefab);

        if (page != null)
        {
            MonoSingleton<PageCache>.InstAC.CurrentBasePage = page;
            // 改变它的深度
            page.transform.SetAsFirstSibling();
        }

        return page;
    }
        /// <summary>
        /// 显示一个弹出界面
        /// </summary>
        public static AbstractPage ShowPopPage(string pageName, PageParam param = null)
    {
        var page = Show(pageName, PageType.PopPage, param);

        if(page != null)
        {
            // Last sibling puts the pop page above every other child of its parent.
            page.transform.SetAsLastSibling();
        }

        return page;
    }


    /// <summary>
    /// 显示一个系统常驻界面
    /// </summary>
    public static AbstractPage ShowBlockPage(string pageName, PageParam param = null)
    {
        // Block pages go under BlockParent rather than UIParent.
        var page = Show(pageName, PageType.BlockPage, param, BlockParent);

        if (page != null)
        {
            page.transform.SetAsLastSibling();
        }

        return page;
    }

    /// <summary>
    /// 显示一个 BasePage 类型的子 TabPage
    /// </summary>
    public static AbstractPage ShowBaseTabPage(string parentPageName, string pageName, PageParam param = null)
    {
        // The parent page is shown first, then its ShowTabPage opens the tab. Both calls get the
        // same param.
        return ShowBasePage(parentPageName, param).ShowTabPage(pageName, param);
    }

    /// <summary>
    /// 显示一个 PopPage 类型的子 TabPage
    /// </summary>
    public static AbstractPage ShowPopTabPage(string parentPageName, string pageName, PageParam param = null)
    {
        return ShowPopPage(parentPageName, param).ShowTabPage(pageName, param);
    }

  
    #endregion


    // 取得一个指定界面的涵数，主要给 Show 涵数使用的
    public static AbstractPage GetPage(string pageName, Transform parentTransform = null, bool createIfNot = true, GameObject prefab = null)
    {
        if (!string.IsNullOrEmpty(pageName))
        {
            if (MonoSingleton<PageCache>.InstAC == null)
            {
                return null;
            }

            // 先从已有的页面中找
            var targetPage = MonoSingleton<PageCache>.InstAC.GetPage(pageName);
            if (targetPage != null)
            {
                // 动态改变父节点，现在用在 BasePage 的 TabPage 的不同父节点中
                if (parentTransform != null)
                {
                    // With worldPositionStays false, the page keeps its local layout values and
                    // fits into the new parent.
                    targetPage.transform.SetParent(parentTransform, false);
                }
                return targetPage;
            }

            // 如果要求生成
            if (createIfNot)
            {
                // 找不到，到这个路径找加载找，并生成
                if (prefab == null && PageLoader != null)
                {
                    prefab = PageLoader(pageName);
                }

                if (prefab != null)
                {
                    // When GetPage is called with no parent, Instantiate puts the instance at the
                    // scene root.
                    var go = GameObject.Instantiate(prefab, parentTransform);
                    if (go != null)
                    {
                        go.name = pageName;
                        targetPage = go.GetComponent<AbstractPage>();
                        // Only an instance that carries an AbstractPage is registered and
                        // returned.
                        if (targetPage != null)
                        {
                            MonoSingleton<PageCache>.Inst.Add(pageName, targetPage);

                            return targetPage;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 提前加载界面
    /// </summary>
    public static void PreLoadPage(string pageName)
    {
        // Builds the page under UIParent ahead of time so a later Show finds it in the cache.
        var targetPage = MonoSingleton<PageCache>.InstAC.GetPage(pageName);

        if (targetPage == null && PageLoader != null)
        {
            var prefab = PageLoader(pageName);

            var go = GameObject.Instantiate(prefab, UIParent);
            if (go != null)
            {
                go.name = pageName;
                targetPage = go.GetComponent<AbstractPage>();
                if (targetPage != null)
                {
                    MonoSingleton<PageCache>.Inst.Add(pageName, targetPage);
                }
                // Deactivated so the preloaded page stays hidden until it is shown.
                go.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 当前页面是否打开
    /// </summary>
    public static bool IsPageActice(string pageName)
    {
        if (!string.IsNullOrEmpty(pageName) && MonoSingleton<PageCache>.Exist())
        {
            var targetPage = MonoSingleton<PageCache>.Inst.GetPage(pageName);
            // activeInHierarchy is false if the page or any of its parents is inactive.
            if (targetPage != null && targetPage.gameObject.activeInHierarchy)
            {
                return true;
            }

        }
        return false;
    }

    public static void HideAllPopPage()
    {
        MonoSingleton<PageCache>.InstAC.HideAllPopPage();
    }
}
