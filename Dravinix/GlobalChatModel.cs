using EZData;

/// <summary>
/// World chat view model of the earlier chat; ChatEnable tells the view whether it can send.
/// </summary>
public class GlobalChatModel : ChatModel
{
    private readonly Property<bool> _privateChatEnableProperty = new Property<bool>();

    public override void SendMsg()
    {
        MonoSingleton<AVChatManager>.inst.SendWorldMessage(CheckContent(InputMsg));
        InputMsg = string.Empty;
    }

    public Property<bool> ChatEnableProperty { get { return _privateChatEnableProperty; } }
    public bool ChatEnable
    {
        get { return ChatEnableProperty.GetValue(); }
        set { ChatEnableProperty.SetValue(value); }
    }
}
