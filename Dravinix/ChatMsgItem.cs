/*
 * Data-binding context for one chat line. Avatar, alias, message, background colour and anonymity
 * are each held in an EZData Property, exposed both as the property object and as a plain value.
 * Timestamp and sender are plain fields.
 */
using EZData;
using UnityEngine;

public class ChatMsgItem : Context
{
    /// <summary>
    /// The two shared background colours differ only in alpha: 129 versus 2 out of 255.
    /// </summary>
    public static Color DEEPCOLOR = new Color(32 / 255f, 43 / 255f, 47 / 255f, 129 / 255f);
    public static Color LIGHTCOLOR = new Color(32 / 255f, 43 / 255f, 47 / 255f, 2 / 255f);

    public string bindTimestamp;
    public string bindSender;
	
	private readonly Property<string> _privateAvatarProperty = new Property<string>();
    public Property<string> AvatarProperty
    {
        get { return _privateAvatarProperty; }
    }
    public string Avatar
    {
        get { return AvatarProperty.GetValue(); }
        set { AvatarProperty.SetValue(value); }
    }

    private readonly Property<string> _privateAliasProperty = new Property<string>();
    public Property<string> AliasProperty
    {
        get { return _privateAliasProperty; }
    }
    public string Alias
    {
        get { return AliasProperty.GetValue(); }
        set { AliasProperty.SetValue(value); }
    }

    private readonly Property<string> _privateMsgProperty = new Property<string>();
    public Property<string> MsgProperty
    {
        get { return _privateMsgProperty; }
    }
    public string Msg
    {
        get { return MsgProperty.GetValue(); }
        set { MsgProperty.SetValue(value); }
    }

    private readonly Property<Color> _privateBGColorProperty = new Property<Color>();
    public Property<Color> BGColorProperty
    {
        get { return _privateBGColorProperty; }
    }
    public Color BGColor
    {
        get { return BGColorProperty.GetValue(); }
        set { BGColorProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsAnonymousProperty = new Property<bool>();
    public Property<bool> IsAnonymousProperty
    {
        get { return _privateIsAnonymousProperty; }
    }
    public bool IsAnonymous
    {
        get { return IsAnonymousProperty.GetValue(); }
        set { IsAnonymousProperty.SetValue(value); }
    }

    /// <summary>
    /// True when bindSender or Msg is null or empty, so a message with no sender counts as empty,
    /// and so does a sender with no message.
    /// </summary>
    public bool IsEmpty()
    {
        if (string.IsNullOrEmpty(bindSender) || string.IsNullOrEmpty(Msg))
        {
            return true;
        }
        return false;
    }
}
