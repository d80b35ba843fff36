/*
 * Shows an information popup about energy stones. OnCreate fills the title, the intro and the four
 * stone names from language keys, so those texts are read once when the page is created. OnBringIn
 * runs on each showing and sets only the locked hint, based on whether the user can currently
 * create equipment. Both close handlers end in Hide.
 */
using System.Collections;
using UnityEngine;
using EZData;

public class CrystalIntroPage : BasePage
{
	/// <summary>
	/// Each stone name and text field sits behind an EZData Property exposed for binding, with a
	/// string wrapper for code access.
	/// </summary>
	private readonly global::EZData.Property<string> _privateCrystalProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateShardProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateFragmentProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateDarkCrystalProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateTitleProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateIntroProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateLockedHintProperty = new global::EZData.Property<string>();

	public global::EZData.Property<string> CrystalProperty
	{
		get { return _privateCrystalProperty; }
	}

	public string Crystal
	{
		get { return CrystalProperty.GetValue(); }
		set { CrystalProperty.SetValue(value); }
	}

	public global::EZData.Property<string> ShardProperty
	{
		get { return _privateShardProperty; }
	}

	public string Shard
	{
		get { return ShardProperty.GetValue(); }
		set { ShardProperty.SetValue(value); }
	}

	public global::EZData.Property<string> FragmentProperty
	{
		get { return _privateFragmentProperty; }
	}

	public string Fragment
	{
		get { return FragmentProperty.GetValue(); }
		set { FragmentProperty.SetValue(value); }
	}

	public global::EZData.Property<string> DarkCrystalProperty
	{
		get { return _privateDarkCrystalProperty; }
	}

	public string DarkCrystal
	{
		get { return DarkCrystalProperty.GetValue(); }
		set { DarkCrystalProperty.SetValue(value); }
	}

	public global::EZData.Property<string> TitleProperty
	{
		get { return _privateTitleProperty; }
	}

	public string Title
	{
		get { return TitleProperty.GetValue(); }
		set { TitleProperty.SetValue(value); }
	}

	public global::EZData.Property<string> IntroProperty
	{
		get { return _privateIntroProperty; }
	}

	public string Intro
	{
		get { return IntroProperty.GetValue(); }
		set { IntroProperty.SetValue(value); }
	}

	public global::EZData.Property<string> LockedHintProperty
	{
		get { return _privateLockedHintProperty; }
	}

	public string LockedHint
	{
		get { return LockedHintProperty.GetValue(); }
		set { LockedHintProperty.SetValue(value); }
	}

	/// <summary>
	/// These texts do not depend on the player's state, so they are filled once here instead of on
	/// every showing.
	/// </summary>
	public override void OnCreate(Hashtable param)
	{
		Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyStones");
		Intro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyStonesIntro");
		Crystal = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyCrystal");
		Shard = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyShard");
		Fragment = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyFragment");
		DarkCrystal = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("DarkEnergyCrystal");
	}

	public override void OnBringIn(Hashtable param)
	{
		base.OnBringIn(param);
		// The hint is re-evaluated on every showing because the equipment unlock can change
		// between showings.
		if (!UserProfile.inst.CanCreateEquipment())
		{
            LockedHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyStonesHint", 4);
        }
        else
		{
			// Cleared explicitly so that a hint from an earlier locked showing does not remain
			// once creation is allowed.
			LockedHint = string.Empty;
		}
	}

	public void OnTapClose()
	{
		this.Hide();
	}

    public void ClickClose()
    {
        // Shares OnTapClose's path, so both close inputs behave the same.
        OnTapClose();
    }
}
