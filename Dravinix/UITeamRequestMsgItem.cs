/*
 * Join-request item in team chat that adds accept and refuse actions, the sender's VS points and a
 * view-more/view-less toggle. Accept and refuse pass the sender to TeamManager only while
 * ButtonVisible is set. The toggle broadcasts an event that TeamChatPage answers by flipping its
 * compact view and rebuilding.
 */
using UnityEngine;

public class UITeamRequestMsgItem : UITeamChatMsgItem
{
    #region Model
    private readonly EZData.Property<bool> _privateButtonVisibleProperty = new EZData.Property<bool>();
    public EZData.Property<bool> ButtonVisibleProperty
    {
        get
        {
            return _privateButtonVisibleProperty;
        }
    }
    public bool ButtonVisible {
        get { return ButtonVisibleProperty.GetValue(); }
        set { ButtonVisibleProperty.SetValue(value); }
    }

    /// <summary>
    /// ButtonVisible also acts as the permission check, since TeamChatPage sets it true only for
    /// officer rank and above. SenderId must parse as an int.
    /// </summary>
    public void AgreeRequest()
    {
        if (ButtonVisible)
        {
            Singleton<TeamManager>.inst.HandleRequestJoinTeam(true, int.Parse(SenderId), SenderAlias);
        }
    }
    public void RefuseRequest()
    {
        if (ButtonVisible)
        {
            Singleton<TeamManager>.inst.HandleRequestJoinTeam(false, int.Parse(SenderId), SenderAlias);
        }
    }

    private readonly EZData.Property<int> _privateSenderVSPointProperty = new EZData.Property<int>();
    public EZData.Property<int> SenderVSPointProperty
    {
        get
        {
            return _privateSenderVSPointProperty;
        }
    }
    public int SenderVSPoint {
        get { return SenderVSPointProperty.GetValue(); }
        set { SenderVSPointProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateMoreRequestVisibleProperty = new EZData.Property<bool>();
    public EZData.Property<bool> MoreRequestVisibleProperty
    {
        get
        {
            return _privateMoreRequestVisibleProperty;
        }
    }
    public bool MoreRequestVisible {
        get { return MoreRequestVisibleProperty.GetValue(); }
        set { MoreRequestVisibleProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateToggleRequestTextProperty = new EZData.Property<string>();
    public EZData.Property<string> ToggleRequestTextProperty
    {
        get
        {
            return _privateToggleRequestTextProperty;
        }
    }
    public string ToggleRequestText {
        get { return ToggleRequestTextProperty.GetValue(); }
        set { ToggleRequestTextProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateLessViewProperty = new EZData.Property<bool>();
    public EZData.Property<bool> LessViewProperty
    {
        get
        {
            return _privateLessViewProperty;
        }
    }
    public bool LessView {
        get { return LessViewProperty.GetValue(); }
        set { LessViewProperty.SetValue(value); }
    }

    /// <summary>
    /// Puts the toggle on a single item: the first item in compact view and the last item in full
    /// view. It shows no toggle when there is only one request. With 3 requests, compact view shows
    /// ViewMore on index 0, and full view shows ViewLess on index 2.
    /// </summary>
    public void SetRequestIndex(int index, int requestNum, bool lessView)
    {
        LessView = lessView;

        if(lessView)
        {
            if(requestNum > 1 && index == 0)
            {
                MoreRequestVisible = true;
                ToggleRequestText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ViewMore");
            }
            else
            {
                MoreRequestVisible = false;
            }
        }
        else
        {
            if(requestNum > 1 && index == requestNum - 1)
            {
                MoreRequestVisible = true;
                ToggleRequestText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ViewLess");
            }
            else
            {
                MoreRequestVisible = false;
            }   
        }
    }

    /// <summary>
    /// The broadcast carries no data, so the listening page relies on its own IsInRequestLessView
    /// state.
    /// </summary>
    public void ToggleMoreRequest()
    {
        Messenger.Broadcast("ToggleMoreRequest");
    }

    #endregion
}
