using System.Collections;
using System.Collections.Generic;
using EZData;
using UnityEngine;

/// <summary>
/// An NGUI page that PageController shows at a depth and hides by name. Showing runs OnCreate the
/// first time, then OnBringIn and OnFinishBringIn with the page's data; hiding runs OnDismiss,
/// deactivates the page and runs OnFinishDismiss. The page's SubPage children are its tabs,
/// numbered from 1 in child order; the data's "SubPage" picks the one shown.
/// </summary>
public abstract class BasePage : MonoBehaviourContext
{
    public string pageName;

    public int depth;

    protected int currentSubPageId;

    /// <summary>
    /// The number this page was last shown as among its parent's tabs or inner pages.
    /// </summary>
    protected int subPageId;

    /// <summary>
    /// The data of the last show.
    /// </summary>
    protected Hashtable data;

    protected UIPanel panel;

    bool _created;

    bool _shown;

    NguiRootContext _view;

    /// <summary>
    /// The page's binding root, looked up once.
    /// </summary>
    public NguiRootContext View
    {
        get
        {
            if (_view == null)
            {
                _view = GetComponent<NguiRootContext>();
            }
            return _view;
        }
    }

    public void Show(string pageName, int depth, Hashtable data)
    {
        this.pageName = pageName;
        this.depth = depth;
        if (panel == null)
        {
            panel = GetComponent<UIPanel>();
        }
        if (panel != null)
        {
            panel.depth = depth;
        }
        MonoSingleton<PageController>.inst.currentPages.Add(this);
        BringIn(data);
    }

    public void Hide(string pageName, Hashtable data)
    {
        MonoSingleton<PageController>.inst.currentPages.Remove(this);
        Dismiss(data);
    }

    /// <summary>
    /// Hides this page through PageController.
    /// </summary>
    public void Hide(Hashtable data = null)
    {
        MonoSingleton<PageController>.inst.HidePage(pageName, data);
    }

    void BringIn(Hashtable data)
    {
        this.data = data;
        gameObject.SetActive(true);
        if (!_created)
        {
            _created = true;
            OnCreate(data);
        }
        _shown = true;
        OnBringIn(data);
        // One-shot keys hold for this bring-in only.
        var oneShotKeys = GetOneShotKeys();
        if (oneShotKeys != null)
        {
            foreach (var key in oneShotKeys)
            {
                data.Remove(key);
            }
        }
        OnFinishBringIn(data);
    }

    void Dismiss(Hashtable data)
    {
        if (!_shown)
        {
            return;
        }
        _shown = false;
        OnDismiss(data);
        gameObject.SetActive(false);
        OnFinishDismiss(data);
    }

    /// <summary>
    /// Shows the child page of type T whose number (from 1, in child order) is id, with the same
    /// data, and hides the others.
    /// </summary>
    protected void ShowChildPage<T>(int id, Hashtable data) where T : BasePage
    {
        int n = 0;
        foreach (var child in GetComponentsInChildren<T>(true))
        {
            if (child == this)
            {
                continue;
            }
            if (++n == id)
            {
                child.subPageId = n;
                child.BringIn(data);
            }
            else
            {
                child.Dismiss(data);
            }
        }
    }

    public virtual void OnCreate(Hashtable data)
    {
    }

    /// <summary>
    /// Sets currentSubPageId from the data's "SubPage" (kept when absent) and shows that tab.
    /// </summary>
    public virtual void OnBringIn(Hashtable data)
    {
        if (data.ContainsKey("SubPage"))
        {
            currentSubPageId = (int)data["SubPage"];
        }
        ShowChildPage<SubPage>(currentSubPageId, data);
    }

    public virtual void OnFinishBringIn(Hashtable data)
    {
    }

    public virtual void OnDismiss(Hashtable data)
    {
    }

    public virtual void OnFinishDismiss(Hashtable data)
    {
    }

    /// <summary>
    /// Keys of the data that count for one bring-in only; they are removed after OnBringIn.
    /// </summary>
    public virtual List<string> GetOneShotKeys()
    {
        return null;
    }
}
