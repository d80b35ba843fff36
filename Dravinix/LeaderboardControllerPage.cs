/*
 * Drives the leaderboard's header and tab buttons. OnCreate sets the localized title. OnBringIn
 * copies currentSubPageId into ActiveButtonIndex and asks the grid to re-lay itself out. Each tab
 * click reopens the "LeaderboardPage" popup with a "SubPage" value of 1, 2 or 3, then broadcasts
 * "HidePopupPage". A click on the tab that is already active does nothing.
 */
using UnityEngine;
using System.Collections;
using MyDebug;

public class LeaderboardControllerPage : BasePage
{
	public UIGrid grid;

	private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
	public EZData.Property<string> TitleProperty
	{
		get { return this._privateTitleProperty; }
	}

	public string Title
	{
		get { return this.TitleProperty.GetValue(); }
		set { this.TitleProperty.SetValue(value); }
	}

	private readonly EZData.Property<int> _privateActiveButtonIndexProperty = new EZData.Property<int>();
	public EZData.Property<int> ActiveButtonIndexProperty
	{
		get { return this._privateActiveButtonIndexProperty; }
	}

	public int ActiveButtonIndex
	{
		get { return this.ActiveButtonIndexProperty.GetValue(); }
		set { this.ActiveButtonIndexProperty.SetValue(value); }
	}

	public void ClickClose()
	{
		Hide();
	}

	/// <summary>
	/// Tab indexes 1, 2 and 3 must match the currentSubPageId the reopened page gets from its
	/// "SubPage" entry, because OnBringIn copies that id into ActiveButtonIndex.
	/// </summary>
	public void ClickTopPlayer()
	{
		if (this.ActiveButtonIndex != 1) {
            MonoSingleton<PageController>.inst.ShowPopPage("LeaderboardPage", iTween.Hash(new object[] { "SubPage", 1}) );
			Messenger.Broadcast("HidePopupPage");
		}
	}

	public void ClickTopSeason()
	{
		if (this.ActiveButtonIndex != 2) {
            MonoSingleton<PageController>.inst.ShowPopPage("LeaderboardPage", iTween.Hash(new object[] { "SubPage", 2 }));
			Messenger.Broadcast("HidePopupPage");
		}
	}

	public void ClickTopTeam()
	{
		if (this.ActiveButtonIndex != 3) {
            MonoSingleton<PageController>.inst.ShowPopPage("LeaderboardPage", iTween.Hash(new object[] { "SubPage", 3 }));
			Messenger.Broadcast("HidePopupPage");
		}
	}

	public override void OnCreate (Hashtable data)
	{
		Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue ("LeaderboardTitle");
	}

	public override void OnBringIn (Hashtable data)
	{
		base.OnBringIn (data);
		// Calls base first so currentSubPageId reflects this bring-in before it is read.
		this.ActiveButtonIndex = currentSubPageId;
		// Flags the grid to reposition its children, so the buttons are laid out again each time
		// the page comes in.
		this.grid.repositionNow = true;
	}
}
