using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The pages that PageMgr has made, by name, and the base page shown now.
/// </summary>
public class PageCache : MonoSingleton<PageCache>
{
    readonly Dictionary<string, AbstractPage> _pages = new Dictionary<string, AbstractPage>();

    public AbstractPage CurrentBasePage { get; set; }

    // The cache outlives the scene it was made in; pages of an unloaded scene drop out by themselves.
    protected override void Construct()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Null when the page was never made or has been destroyed.
    /// </summary>
    public AbstractPage GetPage(string pageName)
    {
        AbstractPage page;
        return _pages.TryGetValue(pageName, out page) && page != null ? page : null;
    }

    public void Add(string pageName, AbstractPage page)
    {
        _pages[pageName] = page;
    }

    public void HideAllPopPage()
    {
        foreach (var page in _pages.Values.ToList())
        {
            if (page != null && page.PageType == PageType.PopPage && !page.BringingIn)
            {
                page.Hide();
            }
        }
    }

    /// <summary>
    /// Destroys every cached page, so the next Show loads it afresh.
    /// </summary>
    public void Unload()
    {
        foreach (var page in _pages.Values)
        {
            if (page != null)
            {
                Destroy(page.gameObject);
            }
        }
        _pages.Clear();
        CurrentBasePage = null;
    }
}
