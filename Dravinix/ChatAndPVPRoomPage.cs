/*
 * A tabbed pop page with four sub pages: chat (1), team (2), PVP (3) and server (4). Each click
 * handler shows the page named by the inherited pageName again through PageController with a
 * SubPage value, and skips the call when that tab is already active. Chat, team and PVP need user
 * level 6 or higher and otherwise show a locked dialog, while the server tab has no level check.
 * OnBringIn decides which sub page opens, and ActiveButtonIndex then mirrors currentSubPageId for
 * the bound buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChatAndPVPRoomPage : BasePage
{
    /// <summary>
    /// Selected tab index; every click handler compares against it, so a click on the current tab
    /// does nothing.
    /// </summary>
    private readonly EZData.Property<int> _privateActiveButtonIndexProperty = 
        new EZData.Property<int>();

    /// <summary>
    /// Flags for the new markers on the PVP and chat buttons; each one is cleared when its tab is
    /// opened.
    /// </summary>
    private readonly EZData.Property<bool> _privatePVPNewVisibleProperty = 
        new EZData.Property<bool>();

    private readonly EZData.Property<bool> _privateChatNewVisibleProperty = 
        new EZData.Property<bool>();

    private readonly EZData.Property<bool> _privateServerVisibleProperty = 
        new EZData.Property<bool>();

    #region EZData

    /// <summary>
    /// Each ...Property getter exposes the EZData property object for binding, and the matching
    /// plain property reads and writes its value.
    /// </summary>
    public EZData.Property<int> ActiveButtonIndexProperty
    {
        get { return _privateActiveButtonIndexProperty; }
    }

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

    public EZData.Property<bool> PVPNewVisibleProperty
    {
        get { return _privatePVPNewVisibleProperty; }
    }

    public bool PVPNewVisible
    {
        get
        {
            return PVPNewVisibleProperty.GetValue();
        }
        set
        {
            PVPNewVisibleProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> ChatNewVisibleProperty
    {
        get { return _privateChatNewVisibleProperty; }
    }

    public bool ChatNewVisible
    {
        get
        {
            return ChatNewVisibleProperty.GetValue();
        }
        set
        {
            ChatNewVisibleProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> ServerVisibleProperty
    {
        get { return _privateServerVisibleProperty; }
    }

    public bool ServerVisible
    {
        get
        {
            return ServerVisibleProperty.GetValue();
        }
        set
        {
            ServerVisibleProperty.SetValue(value);
        }
    }
    #endregion

    public void ClickChat()
    {
        if (UserProfile.inst.Level >= 6)
        {
            if (ActiveButtonIndex != 1)
            {
                // Clears both the stored flag in LocalUserProfileManager and the bound marker
                // before the page is shown again.
                MonoSingleton<LocalUserProfileManager>.inst.ChatRoomNew = false;
                ChatNewVisible = false;
                MonoSingleton<PageController>.inst.ShowPopPage(pageName, iTween.Hash("SubPage", 1, "SubInnerPage", 1));
            }
        }
        else
        {
            ShowLockedConfirmDialog();
        }
    }

    public void ClickTeam()
    {
        if (UserProfile.inst.Level >= 6)
        {
            if (ActiveButtonIndex != 2)
            {
                MonoSingleton<PageController>.inst.ShowPopPage(pageName, iTween.Hash("SubPage", 2));
            }
        }
        else
        {
            // Team has its own lock message, while chat and PVP share ShowLockedConfirmDialog.
            ShowTeamLockedConfirmDialog(); 
        }
    }

    public void ClickPVP()
    {
        if (UserProfile.inst.Level >= 6)
        {
            if (ActiveButtonIndex != 3)
            {
                MonoSingleton<LocalUserProfileManager>.inst.PvpRoomNew = false;
                PVPNewVisible = false;

                MonoSingleton<PageController>.inst.ShowPopPage(pageName, iTween.Hash("SubPage", 3));
            }
        }
        else
        {
            ShowLockedConfirmDialog();
        }
    }

    /// <summary>
    /// Server is the only tab with no level check, which is why OnBringIn sends players below level
    /// 6 here.
    /// </summary>
    public void ClickServer()
    {
        if (ActiveButtonIndex != 4)
        {
            MonoSingleton<PageController>.inst.ShowPopPage(pageName, iTween.Hash("SubPage", 4));
        }
    }

    void ShowLockedConfirmDialog()
    {
        // The 6 passed with the key is the same value as the level threshold in the click
        // handlers.
        string _message = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChatAndRoomListLockedMsg", 6);

        ConfirmDialogPage.Show("FunctionLocked", _message, "OK", null);
    }

    void ShowTeamLockedConfirmDialog()
    {
        string _message = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("TeamLockMsg", 6);
        
        ConfirmDialogPage.Show("FunctionLocked", _message, "OK", null);
    }

    public override void OnCreate(Hashtable param)
    {
        
    }

    public override void OnBringIn(Hashtable param)
    {
        MonoSingleton<PhotonMatchingManager>.inst.autoJoinRoom = false;
        // Example: at level 8 with no SubPage the page opens on team (2); at level 3 any requested
        // SubPage, even 1, is overwritten with 4.
        if (UserProfile.inst.Level >= 6)
        {
            if (!param.ContainsKey("SubPage")) { param["SubPage"] = 2; }
        }
        else
        {
            param["SubPage"] = 4;
        }
        // The adjusted param goes into the base call, and ActiveButtonIndex is copied from
        // currentSubPageId only after that call.
        base.OnBringIn(param);

        ActiveButtonIndex = currentSubPageId;
    }

    public override void OnDismiss(Hashtable param)
    {
        
    }

    public void ClickClose()
    {
        // Closing disconnects the matching manager before hiding the page.
        MonoSingleton<PhotonMatchingManager>.inst.Disconnect();
        Hide();
    }

    /// <summary>
    /// Used to resolve other platforms UI change problem
    /// </summary>
    /// <param name="pause"></param>
    void OnApplicationPause(bool pause)
    {
        if (!pause) { StartCoroutine(HandleOddUI()); }
    }

    IEnumerator HandleOddUI()
    {
        // After a 0.2 second wait the NGUI screen resize event is raised, so anchored widgets lay
        // themselves out again.
        yield return Yielders.GetWaitForSeconds(0.2f);
        UICamera.TriggerOnScreenResize();
    }
}
