/*
 * Bonus popup after a survival run that shows the extra crystals earned for reaching a new wave.
 * The page itself holds its four bindable texts instead of using a separate model. Each bring-in
 * rebuilds the title, wave line and reward line from the fight data manager and the language
 * manager. Confirming hides the page. Once it has finished dismissing, it broadcasts
 * "SurvivalExtraBonusPageOnDismiss" and clears the controller's hasExtraPage flag so the finish
 * flow can go on.
 */
using UnityEngine;
using System.Collections;

public class SurvivalExtraBonusPage : BasePage {
    /// <summary>
    /// Readonly property objects so bindings keep pointing at the same instances across refreshes.
    /// </summary>
    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateWaveStatusProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRewardProperty = new EZData.Property<string>();
    /// <summary>
    /// Declared and bindable but not written by RefreshPage.
    /// </summary>
    private readonly EZData.Property<string> _privateConfirmProperty = new EZData.Property<string>();
    
    public EZData.Property<string> TitleProperty
    {
        get
        {
            return this._privateTitleProperty;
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
    
    public EZData.Property<string> WaveStatusProperty
    {
        get
        {
            return this._privateWaveStatusProperty;
        }
    }
    
    public string WaveStatus
    {
        get
        {
            return this.WaveStatusProperty.GetValue();
        }
        set
        {
            this.WaveStatusProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> RewardProperty
    {
        get
        {
            return this._privateRewardProperty;
        }
    }
    
    public string Reward
    {
        get
        {
            return this.RewardProperty.GetValue();
        }
        set
        {
            this.RewardProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> ConfirmProperty
    {
        get
        {
            return this._privateConfirmProperty;
        }
    }
    
    public string Confirm
    {
        get
        {
            return this.ConfirmProperty.GetValue();
        }
        set
        {
            this.ConfirmProperty.SetValue(value);
        }
    }
	
	/// <summary>
	/// Nothing is prepared on creation; all text is filled when the page is brought in.
	/// </summary>
	public override void OnCreate (Hashtable param)
	{
	}
	
	public override void OnBringIn (Hashtable param)
	{
		base.OnBringIn (param);
		// Refreshing on every bring-in means a reused page always shows the latest fight data.
		RefreshPage();
	}
	
	public override void OnFinishDismiss (Hashtable param)
	{
		base.OnFinishDismiss (param);
		// The broadcast comes before the flag is cleared, so listeners still see hasExtraPage set
		// to true.
		Messenger.Broadcast("SurvivalExtraBonusPageOnDismiss");
		FightFinishPageController.Inst.hasExtraPage = false;
	}
	
	void RefreshPage()
	{
		FightStatusDataMgr dataMgr = MonoSingleton<FightStatusDataMgr>.inst;
		
		Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("BONUS");
		// The wave number is passed as an argument to the localized "NewWaveCompleted" text.
		WaveStatus = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NewWaveCompleted", 
			dataMgr.SurvialNewGetCrystalWave);
		// E.g. 3 extra crystals show as "x 3".
		Reward = "x " + dataMgr.SurvialExtraCrystal;
	}
	
	public void OnTapConfirm()
	{
		Hide();
	}
}
