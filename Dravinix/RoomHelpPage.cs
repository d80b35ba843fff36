/// <summary>
/// Room help page.
/// </summary>
public class RoomHelpPage : CommonPage
{
	/// <summary>
	/// Init the page.
	/// </summary>
	public override void InitPage ()
	{
		root.Title = LanguageManager.inst.GetValue ("VersusRoom");
	}
}
