/*
 * A MonoBehaviour binding context that chat rows build on. Each value is a readonly Property<T>
 * that bindings attach to, and a plain property beside it gets and sets through GetValue and
 * SetValue, so assigning a field of the row updates its view.
 */
using EZData;
using UnityEngine;

/// <summary>
/// Base of the chat message rows: who sent the message, the text, and the row's colours.
/// </summary>
public class UIChatMsgItem : MonoBehaviourContext
{
    /// <summary>
    /// The background that bounds the row.
    /// </summary>
    public Transform maxBounds;

    /// <summary>
    /// Readonly backing objects: bindings keep the same Property for the row's whole life, and only
    /// its value changes.
    /// </summary>
    private readonly Property<string> _privateSenderIdProperty = new Property<string>();
    public Property<string> SenderIdProperty { get { return _privateSenderIdProperty; } }
    public string SenderId
    {
        get { return SenderIdProperty.GetValue(); }
        set { SenderIdProperty.SetValue(value); }
    }

    private readonly Property<string> _privateSenderAliasProperty = new Property<string>();
    public Property<string> SenderAliasProperty { get { return _privateSenderAliasProperty; } }
    public string SenderAlias
    {
        get { return SenderAliasProperty.GetValue(); }
        set { SenderAliasProperty.SetValue(value); }
    }

    private readonly Property<string> _privateSenderAvatarProperty = new Property<string>();
    public Property<string> SenderAvatarProperty { get { return _privateSenderAvatarProperty; } }
    public string SenderAvatar
    {
        get { return SenderAvatarProperty.GetValue(); }
        set { SenderAvatarProperty.SetValue(value); }
    }

    private readonly Property<string> _privateMsgProperty = new Property<string>();
    public Property<string> MsgProperty { get { return _privateMsgProperty; } }
    public string Msg
    {
        get { return MsgProperty.GetValue(); }
        set { MsgProperty.SetValue(value); }
    }

    /// <summary>
    /// The row's background colour, kept apart from the sender name's colour below.
    /// </summary>
    private readonly Property<Color> _privateBKGColorProperty = new Property<Color>();
    public Property<Color> BKGColorProperty { get { return _privateBKGColorProperty; } }
    public Color BKGColor
    {
        get { return BKGColorProperty.GetValue(); }
        set { BKGColorProperty.SetValue(value); }
    }

    private readonly Property<Color> _privateNameColorProperty = new Property<Color>();
    public Property<Color> NameColorProperty { get { return _privateNameColorProperty; } }
    public Color NameColor
    {
        get { return NameColorProperty.GetValue(); }
        set { NameColorProperty.SetValue(value); }
    }

    /// <summary>
    /// Where the player pop-up of the row opens.
    /// </summary>
    private readonly Property<Vector3> _privatePopPositionProperty = new Property<Vector3>();
    /// <summary>
    /// Stored as a Vector3 property so bindings can follow it like the other values.
    /// </summary>
    public Property<Vector3> PopPositionProperty { get { return _privatePopPositionProperty; } }
    public Vector3 PopPosition
    {
        get { return PopPositionProperty.GetValue(); }
        set { PopPositionProperty.SetValue(value); }
    }
}
