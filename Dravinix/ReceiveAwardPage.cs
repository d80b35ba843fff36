/*
 * Shows an award popup whose title, message, award text and icon come from the Hashtable passed to
 * OnBringIn. The values are held in EZData string properties. While the page is shown, a
 * "WWWError" messenger event hides it, and OnDismiss removes that listener again.
 */
using System.Collections;
using Messegers;
public class ReceiveAwardPage : BasePage
{
	/// <summary>
	/// Backing stores; each string property below reads and writes through its matching EZData
	/// property.
	/// </summary>
	private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateMessageProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateAwardProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateAwardIconProperty = new EZData.Property<string>();
	public EZData.Property<string> TitleProperty
	{
		get
		{
			return _privateTitleProperty;
		}
	}
	public string Title
	{
		get
		{
			return this.TitleProperty.GetValue();
		}
		set
		{
			this.TitleProperty.SetValue(value);
		}
	}
	public EZData.Property<string> MessageProperty
	{
		get
		{
			return _privateMessageProperty;
		}
	}
	public string Message
	{
		get
		{
			return this.MessageProperty.GetValue();
		}
		set
		{
			this.MessageProperty.SetValue(value);
		}
	}
	public EZData.Property<string> AwardProperty
	{
		get
		{
			return _privateAwardProperty;
		}
	}
	public string Award
	{
		get
		{
			return this.AwardProperty.GetValue();
		}
		set
		{
			this.AwardProperty.SetValue(value);
		}
	}
	public EZData.Property<string> AwardIconProperty
	{
		get
		{
			return _privateAwardIconProperty;
		}
	}
	public string AwardIcon
	{
		get
		{
			return this.AwardIconProperty.GetValue();
		}
		set
		{
			this.AwardIconProperty.SetValue(value);
		}
	}
	public override void OnCreate(Hashtable param)
	{
	}
	/// <summary>
	/// Assigns through the string setters so each value reaches its EZData property via SetValue.
	/// </summary>
	private void RefreshPage(string title, string message, string award, string awardIcon)
	{
		this.Title = title;
		this.Message = message;
		this.Award = award;
		this.AwardIcon = awardIcon;
	}
	public void OnTapOK()
	{
		this.ExitPage();
	}
	/// <summary>
	/// Shared exit path for the OK tap, the close click and the WWWError event.
	/// </summary>
	private void ExitPage()
	{
		this.Hide();
	}
	public override void OnBringIn(Hashtable param)
	{
		base.OnBringIn(param);
		// Added on every bring-in and paired with the removal in OnDismiss.
		Messenger.AddListener("WWWError", new Callback(this.ExitPage));
		// A missing key yields null, while a non-string value makes the cast throw.
		string title = (string)param["title"];
		string message = (string)param["message"];
		string award = (string)param["award"];
		string awardIcon = (string)param["awardIcon"];
		this.RefreshPage(title, message, award, awardIcon);
	}
	public override void OnDismiss(Hashtable param)
	{
		base.OnDismiss(param);
		Messenger.RemoveListener("WWWError", new Callback(this.ExitPage));
	}
	public void ClickClose()
	{
		this.ExitPage();
	}
}
