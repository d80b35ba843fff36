/*
 * Team chat model built on ChatModel. SendMsg passes InputMsg through CheckContent and sends it to
 * the team conversation only when the user is in a team. The input is cleared afterwards either
 * way. The four bindable values each wrap an EZData Property, and their plain accessors read and
 * write through it.
 */
using EZData;

public class TeamChatModel : ChatModel
{
    private readonly Property<bool> _privateCancelEnableProperty = new Property<bool>();
    private readonly Property<string> _privateRoomMemberCountProperty = new Property<string>();
    private readonly Property<bool> _privateInBattleRoomProperty = new Property<bool>();
    private readonly Property<string> _privateTeamAvatarProperty = new Property<string>();

    public override void SendMsg()
    {
		if (Singleton<TeamManager>.inst.IsInTeam)
		{
            MonoSingleton<AVChatManager>.inst.SendTeamMessage(Singleton<TeamManager>.inst.TeamConvId, CheckContent(InputMsg));
		}

		// Cleared even when not in a team, so text entered outside a team is discarded.
		InputMsg = string.Empty;
    }

    public void Create1V1Battle()
    {
    
    }
    
    public void Create2V2Battle()
    {
        
    }
    
    public void CancelBattle()
    {
        
    }
    
    /// <summary>
    /// The Property object is exposed for binding; the plain accessor below reads and writes the
    /// same instance, so both stay in step.
    /// </summary>
    public Property<bool> CancelEnableProperty { get { return _privateCancelEnableProperty; } }
    public bool CancelEnable
    {
        get { return CancelEnableProperty.GetValue(); }
        set { CancelEnableProperty.SetValue(value); }
    }

    public Property<string> RoomMemberCountProperty { get { return _privateRoomMemberCountProperty; } }
    public string RoomMemberCount
    {
        get { return RoomMemberCountProperty.GetValue(); }
        set { RoomMemberCountProperty.SetValue(value); }
    }

    /// <summary>
    /// Bool and string accessors for the room and avatar values follow the same pattern as
    /// CancelEnable.
    /// </summary>
    public Property<bool> InBattleRoomProperty { get { return _privateInBattleRoomProperty; } }
    public bool InBattleRoom
    {
        get { return InBattleRoomProperty.GetValue(); }
        set { InBattleRoomProperty.SetValue(value); }
    }

    public Property<string> TeamAvatarProperty { get { return _privateTeamAvatarProperty; } }
    public string TeamAvatar
    {
        get { return TeamAvatarProperty.GetValue(); }
        set { TeamAvatarProperty.SetValue(value); }
    }
}
