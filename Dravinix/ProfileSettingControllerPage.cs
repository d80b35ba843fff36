/*
 * Runs a pop-up page with a profile tab (sub-page 1) and a friends tab (sub-page 2), reopening
 * itself through PageController with a SubPage and SubInnerPage hash when a tab is clicked. Each
 * OnBringIn marks the active tab from currentSubPageId and clears any back action. It registers a
 * new back action only when the requested inner page is not 1, and that action returns to inner
 * page 1 of the same tab.
 */
using System;
using System.Collections;


public class ProfileSettingControllerPage : BasePage
{
    /// <summary>
    /// Set and cleared together with BackButtonVisible, so it is null whenever the back button is
    /// hidden.
    /// </summary>
    private Action BackAction;

    public UIGrid grid;

    private readonly EZData.Property<int> _privateActiveButtonIndexProperty = new EZData.Property<int>();
    private readonly EZData.Property<bool> _privateBackButtonVisibleProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool> _privateFirendVisibleProperty = new EZData.Property<bool>();

    public EZData.Property<int> ActiveButtonIndexProperty { get { return _privateActiveButtonIndexProperty; } }
    public int ActiveButtonIndex
    {
        get { return ActiveButtonIndexProperty.GetValue(); }
        set { ActiveButtonIndexProperty.SetValue(value); }
    }
    public EZData.Property<bool> BackButtonVisibleProperty { get { return _privateBackButtonVisibleProperty; } }
    public bool BackButtonVisible
    {
        get { return BackButtonVisibleProperty.GetValue(); }
        set { BackButtonVisibleProperty.SetValue(value); }
    }
    public EZData.Property<bool> FirendVisibleProperty { get { return _privateFirendVisibleProperty; } }
    public bool FirendVisible
    {
        get { return FirendVisibleProperty.GetValue(); }
        set { FirendVisibleProperty.SetValue(value); }
    }

    private void UnRegisterBackAction()
    {
        BackAction = null;
        BackButtonVisible = false;
    }

    private void RegisterBackAction(Action action)
    {
        BackAction = action;
        BackButtonVisible = true;
    }

    /// <summary>
    /// Does nothing when no back action is registered.
    /// </summary>
    public void ClickBack()
    {
        if (BackAction != null)
        {
            BackAction();
        }
    }

    public void ClickClose()
    {
        Hide();
    }

    public void ClickProfile()
    {
        // Skips reopening when the profile tab is already the active one.
        if (ActiveButtonIndex != 1)
        {
            MonoSingleton<PageController>.inst.ShowPopPage(pageName, iTween.Hash(
                "SubPage", 1,
                "SubInnerPage", 1));
        }
    }

    public void ClickFriends()
    {
        if (ActiveButtonIndex != 2)
        {
            // A null SubInnerPage still puts the key in the hash, so OnBringIn checks for null
            // before its unboxing cast to int.
            MonoSingleton<PageController>.inst.ShowPopPage(pageName, iTween.Hash(
                "SubPage", 2,
                "SubInnerPage", null));
        }
    }

    /// <summary>
    /// Shows the friends entry and asks the grid to lay out its children again.
    /// </summary>
    public override void OnCreate(Hashtable param)
    {
        FirendVisible = true;
        grid.repositionNow = true;
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        ActiveButtonIndex = currentSubPageId;
        // Drops any back action left from an earlier opening before a new one may be registered.
        UnRegisterBackAction();
        if (param.ContainsKey("SubInnerPage") && param["SubInnerPage"] != null)
        {
            // The stored value must be a boxed int. For example, SubInnerPage 2 on sub-page 1
            // registers a back action that reopens sub-page 1 with inner page 1, where no back
            // action is registered.
            int ip = (int)param["SubInnerPage"];
            if (ip != 1)
            {
                RegisterBackAction(() =>
                {
                    // currentSubPageId is read when the back button is clicked, not when the
                    // action is registered.
                    MonoSingleton<PageController>.inst.ShowPopPage(pageName, iTween.Hash(
                        "SubPage", currentSubPageId,
                        "SubInnerPage", 1));
                });
            }
        }
    }
}
