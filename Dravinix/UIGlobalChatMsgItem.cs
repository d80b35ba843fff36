/*
 * Chat item for the global channel that carries the sender's team data as bindable EZData
 * properties. Each property is a private readonly Property paired with a plain-typed wrapper that
 * reads and writes its value. Click opens the chat popup for another player's message and hides
 * any popup otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGlobalChatMsgItem : UIChatMsgItem
{
    #region DATE
    public int teamId;
    #endregion

    #region VIEW
    public UISprite avatar;
    public UIScrollView scrollView;
    #endregion

    private readonly EZData.Property<bool> _privateInTeamProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateTeamNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateTeamAvatarProperty = new EZData.Property<string>();
    public EZData.Property<bool> InTeamProperty
    {
        get
        {
            return _privateInTeamProperty;
        }
    }
    public bool InTeam {
        get { return InTeamProperty.GetValue(); }
        set { InTeamProperty.SetValue(value); }
    }

    public EZData.Property<string> TeamNameProperty
    {
        get
        {
            return _privateTeamNameProperty;
        }
    }
    public string TeamName {
        get { return TeamNameProperty.GetValue(); }
        set { TeamNameProperty.SetValue(value); }
    }

    public EZData.Property<string> TeamAvatarProperty
    {
        get
        {
            return _privateTeamAvatarProperty;
        }
    }
    public string TeamAvatar {
        get { return TeamAvatarProperty.GetValue(); }
        set { TeamAvatarProperty.SetValue(value); }
    }



    /// <summary>
    /// Does nothing when no avatar sprite is set. The popup opens only if the sender is not the
    /// local player and the avatar is visible; in every other case HidePopupPage is broadcast.
    /// SenderId must parse as an int, or int.Parse throws.
    /// </summary>
    public void Click()
    {
        if (avatar != null)
        {
            int playerId = int.Parse(SenderId);
            if (playerId != UserProfile.inst.id && avatar.isVisible)
            {
                Messenger<Vector3, int, int, string>.Broadcast("ShowChatPopupButtonPanel", PopPosition, playerId, teamId, SenderAlias);
            }
            else
            {
                Messenger.Broadcast("HidePopupPage");
            }
        }
    }
}
