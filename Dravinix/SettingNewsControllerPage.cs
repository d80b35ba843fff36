/*
 * Outer popup with a settings tab, a news tab and an optional back button. Each bring-in sets the
 * highlighted tab from currentSubPageId after base.OnBringIn and clears any back action. A new
 * back action is registered only when the parameters name an inner page other than 1, and pressing
 * back then reopens the same page at the current tab's first inner page.
 */
using EZData;
using System;
using System.Collections;

public class SettingNewsControllerPage : BasePage
{
    private Action BackAction;
    private readonly Property<int> _privateActiveButtonIndexProperty = new Property<int>();
    private readonly Property<bool> _privateBackButtonVisibleProperty = new Property<bool>();
    public Property<int> ActiveButtonIndexProperty
    {
        get
        {
            return _privateActiveButtonIndexProperty;
        }
    }

    [Binding]
    public int ActiveButtonIndex
    {
        get
        {
            return ActiveButtonIndexProperty.GetValue();
        }
        set
        {
            ActiveButtonIndexProperty.SetValue(value);
        }
    }
    public Property<bool> BackButtonVisibleProperty
    {
        get
        {
            return _privateBackButtonVisibleProperty;
        }
    }

    [Binding]
    public bool BackButtonVisible
    {
        get
        {
            return BackButtonVisibleProperty.GetValue();
        }
        set
        {
            BackButtonVisibleProperty.SetValue(value);
        }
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

    public void ClickBack()
    {
        if(BackAction != null)
        {
            BackAction();
        }
    }

    public void ClickClose()
    {
        Hide();
    }

    public void ClickSetting()
    {
        // Does nothing when tab 1 is already active. Otherwise it reopens this page by its own
        // pageName at sub page 1, inner page 1.
        if (ActiveButtonIndex != 1)
            MonoSingleton<PageController>.inst.ShowPopPage(pageName, iTween.Hash("SubPage", 1, "SubInnerPage", 1));
    }

    public void ClickNews()
    {
        if (ActiveButtonIndex != 2)
            MonoSingleton<PageController>.inst.ShowPopPage(pageName, iTween.Hash("SubPage", 2, "SubInnerPage", 1));
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);

        ActiveButtonIndex = currentSubPageId;
        UnRegisterBackAction();

        if(param.ContainsKey("SubInnerPage"))
        {
            // The value must be a boxed int, as SettingControllerPage and SettingModel store it;
            // any other type makes this unboxing throw.
            int pageId = (int)param["SubInnerPage"];

            if(pageId != 1)
            {
                RegisterBackAction(() => {
                    // currentSubPageId is read when back is pressed, not when the action is
                    // registered.
                    MonoSingleton<PageController>.inst.ShowPopPage(pageName, iTween.Hash("SubPage", currentSubPageId, "SubInnerPage", 1));
                });
            }
        }
    }
}
