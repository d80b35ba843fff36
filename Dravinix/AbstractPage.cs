using System;
using UIBinding;
using UnityEngine;

/// <summary>
/// A UGUI page that PageMgr shows and hides by name. Show runs OnCreate the first time, then
/// OnBringIn and OnRefresh, and OnFinishBringIn once the page's DoTweenPageTweeners have played
/// in; Hide runs OnDismiss, plays the tweeners back and then deactivates the page and runs
/// OnFinishDismiss.
/// </summary>
public abstract class AbstractPage : UGUIMonoContext
{
    public string PageName { get; private set; }

    public PageType PageType { get; private set; }

    /// <summary>
    /// The PageParam of the last Show; never null while shown.
    /// </summary>
    public PageParam Param { get; private set; }

    public bool Shown { get; private set; }

    /// <summary>
    /// True from OnFinishBringIn until the page starts to hide.
    /// </summary>
    public bool IsFinishedBringIn { get; private set; }

    /// <summary>
    /// Where this page's tab and child pages go; the page itself when not set.
    /// </summary>
    public Transform ChildrenPageParent;

    /// <summary>
    /// The page that this one sits under, if any.
    /// </summary>
    public AbstractPage ParentPage
    {
        get { return transform.parent != null ? transform.parent.GetComponentInParent<AbstractPage>() : null; }
    }

    /// <summary>
    /// True while OnBringIn runs: hiding all pop pages from there (the reward pop-ups do) leaves this one up.
    /// </summary>
    public bool BringingIn { get; private set; }

    bool _created;

    AbstractPage _tabPage;

    protected override void Awake()
    {
        base.Awake();
    }

    public void Show(string pageName, PageType pageType, PageParam param = null)
    {
        PageName = pageName;
        PageType = pageType;
        Param = param ?? new PageParam();
        gameObject.SetActive(true);
        if (!_created)
        {
            _created = true;
            OnCreate();
        }
        Shown = true;
        BringingIn = true;
        OnBringIn();
        OnRefresh();
        BringingIn = false;
        PlayTweeners(true, () =>
        {
            IsFinishedBringIn = true;
            OnFinishBringIn();
        });
    }

    /// <summary>
    /// Does nothing when the page is not shown.
    /// </summary>
    public void Hide()
    {
        if (!Shown)
        {
            return;
        }
        Shown = false;
        IsFinishedBringIn = false;
        OnDismiss();
        PlayTweeners(false, () =>
        {
            // A Show during the tween back keeps the page up.
            if (!Shown)
            {
                gameObject.SetActive(false);
                OnFinishDismiss();
            }
        });
    }

    /// <summary>
    /// Shows a child page of this one in its tab slot, hiding the tab shown there before.
    /// </summary>
    public AbstractPage ShowTabPage(string pageName, PageParam param = null)
    {
        if (_tabPage != null && _tabPage.PageName != pageName)
        {
            _tabPage.Hide();
        }
        var page = PageMgr.GetPage(pageName, ChildrenPageParent != null ? ChildrenPageParent : transform);
        if (page != null)
        {
            page.Show(pageName, PageType.TabPage, param);
            _tabPage = page;
        }
        return page;
    }

    // Plays every tweener of the page forward (show) or back (hide), then calls done once.
    void PlayTweeners(bool forward, Action done)
    {
        var tweeners = GetComponents<DoTweenPageTweener>();
        int left = tweeners.Length;
        if (left == 0)
        {
            done();
            return;
        }
        foreach (var tweener in tweeners)
        {
            tweener.Play(forward, () =>
            {
                if (--left == 0)
                {
                    done();
                }
            });
        }
    }

    public virtual void OnCreate()
    {
    }

    public virtual void OnBringIn()
    {
    }

    public virtual void OnFinishBringIn()
    {
    }

    public virtual void OnDismiss()
    {
    }

    public virtual void OnFinishDismiss()
    {
    }

    public virtual void OnRefresh()
    {
    }

    public virtual void OnDestroy()
    {
    }
}
