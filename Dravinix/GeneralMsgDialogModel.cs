/*
 * EZData binding context for the message dialog: Title and Msg hold the displayed texts, and
 * LayoutIdx holds the integer layout. Each plain property reads and writes the Property object
 * that the view binds to.
 */
using EZData;

public class GeneralMsgDialogModel : Context
{
	private readonly Property<string> _privateTitleProperty = new Property<string> ();

	public Property<string> TitleProperty { get { return _privateTitleProperty; } }

	public string Title {
		get { return TitleProperty.GetValue (); }
		set { TitleProperty.SetValue (value); }
	}

	private readonly Property<string> _privateMsgProperty = new Property<string> ();

	public Property<string> MsgProperty { get { return _privateMsgProperty; } }

	public string Msg {
		get { return MsgProperty.GetValue (); }
		set { MsgProperty.SetValue (value); }
	}

	private readonly Property<int> _privateLayoutIdxProperty = new Property<int> ();

	public Property<int> LayoutIdxProperty { get { return _privateLayoutIdxProperty; } }

	/// <summary>
	/// GeneralMsgDialog writes this from the enum, with 0, 1 or 2 for its three layouts.
	/// </summary>
	public int LayoutIdx {
		get { return LayoutIdxProperty.GetValue (); }
		set { LayoutIdxProperty.SetValue (value); }
	}

}
