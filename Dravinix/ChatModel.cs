using EZData;

/// <summary>
/// Base of the earlier chat's view models: the text being typed and how it is sent.
/// </summary>
public abstract class ChatModel : Context
{
    private readonly Property<string> _privateInputMsgProperty = new Property<string>();

    public abstract void SendMsg();

    /// <summary>
    /// The text as it may be sent: "Debug://..." runs a debug command here and sends nothing;
    /// other text has its sensitive words replaced.
    /// </summary>
    protected string CheckContent(string content)
    {
        if (string.IsNullOrEmpty(content))
        {
            return content;
        }
        if (content.StartsWith("Debug://"))
        {
            Debugger.ProcessDebug(content);
            return string.Empty;
        }
        return MonoSingleton<SensitiveWordManager>.inst.Filter(content);
    }

    public Property<string> InputMsgProperty { get { return _privateInputMsgProperty; } }
    public string InputMsg
    {
        get { return InputMsgProperty.GetValue(); }
        set { InputMsgProperty.SetValue(value); }
    }
}
