/*
 * Shows a list of supported languages and lets the player pick one. LanguagePageLogic rebuilds its
 * Table of LanguageItemModel rows from LanguageManager.languageSorted each time the page is
 * brought in. Each row exposes EZData properties for the view to bind. Tapping a row hands off to
 * a confirm dialog that changes the language.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyDebug;
using System.Linq;

public class LanguageItemModel : CommonItemModel
{
	/// <summary>
	/// Plain auto property, not bound to the view; UpdatePage sets it and Click compares it with
	/// the manager's active language.
	/// </summary>
	public SupportedLanguage SupportedLanguage
	{
		get;
		set;
	}

	private readonly EZData.Property<string> _privateLanguageProperty = new EZData.Property<string>();
	public EZData.Property<string> LanguageProperty
	{
		get { return this._privateLanguageProperty; }
	}

	/// <summary>
	/// Reads and writes go through LanguageProperty, so bound labels follow every assignment.
	/// </summary>
	public string Language
	{
		get { return this.LanguageProperty.GetValue(); }
		set { this.LanguageProperty.SetValue(value); }
	}

	private readonly EZData.Property<bool> _privateSelectedProperty = new EZData.Property<bool>();
	public EZData.Property<bool> SelectedProperty
	{
		get { return this._privateSelectedProperty; }
	}

	public bool Selected
	{
		get { return this.SelectedProperty.GetValue(); }
		set { this.SelectedProperty.SetValue(value); }
	}

	/// <summary>
	/// Tapping the current language does nothing; any other asks for confirmation first and
	/// switches only on Ok.
	/// </summary>
	public void Click()
	{
		if (this.SupportedLanguage != MonoBehaviourSingleton<LanguageManager>.inst.Language) {
			ConfirmDialogPage.Show("ChangeLanguageTitle", "ChangeLanguageMsg", "Cancel", null, "Ok", () => Utils.ChangeLanguage(this.SupportedLanguage));
		}
	}
}

public class LanguagePageLogic : SubInnerPage
{
	public UIGrid grid;

	private readonly EZData.Collection<LanguageItemModel> _privateTable = new EZData.Collection<LanguageItemModel>();
	public EZData.Collection<LanguageItemModel> Table
	{
		get { return _privateTable; }
	}

	/// <summary>
	/// Left empty, so all the list work happens in OnBringIn and runs on every showing.
	/// </summary>
	public override void OnCreate (Hashtable data)
	{
	}

	public override void OnBringIn (Hashtable data)
	{
		base.OnBringIn (data);
		UpdatePage ();
	}

	/// <summary>
	/// Rebuilds rows in the order of languageSorted keys, reusing rows by index, marks the active
	/// language and centres on it.
	/// </summary>
	private void UpdatePage()
	{
		int selectedIndex = -1;

		List<SupportedLanguage> key = MonoBehaviourSingleton<LanguageManager>.inst.languageSorted.Keys.ToList<SupportedLanguage> ();
		for (int i = 0; i < key.Count; ++i) {
			LanguageItemModel itemModel;
			// Rows are reused by index and only appended, so rows past the key count keep whatever
			// they held before.
			if (this.Table.Count > i) {
				itemModel = this.Table.GetItem (i);
			} else {
				itemModel = new LanguageItemModel();
				this.Table.Add (itemModel);
			}
				
			itemModel.SupportedLanguage = key[i];
			itemModel.Language = MonoBehaviourSingleton<LanguageManager>.inst.languageSorted[itemModel.SupportedLanguage];

			// Example: with three keys and the active language second, rows get false, true, false
			// and selectedIndex becomes 1.
			if (itemModel.SupportedLanguage == MonoBehaviourSingleton<LanguageManager>.inst.Language) {
				itemModel.Selected = true;
				selectedIndex = i;
			} else {
				itemModel.Selected = false;
			}
		}

		// Asks the grid to lay out again, so newly appended rows get positions.
		grid.repositionNow = true;
		// If the active language is not in the list, selectedIndex stays -1.
		this.Table.Center(selectedIndex, 0.2f);
	}

	private IEnumerator HandleOddMargin()
	{
		// Waits until the frame ends, then pulls the scroll view back inside its bounds.
		yield return Yielders.EndOfFrame;

		UIScrollView sv = GetComponentInChildren<UIScrollView>();
		if (sv != null) {
			sv.RestrictWithinBounds(true);
		}
	}
}
