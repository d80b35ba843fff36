using UnityEngine;
using EZData;
using MyDebug;

/// <summary>
/// EZData context for the result screen. Each value is a Property so bound NGUI widgets update when
/// it is set.
/// </summary>
public class VersusRewardPage : Context
{
    /// <summary>
    /// One backing Property per bound value. Views bind to these objects, so they are readonly and
    /// never replaced.
    /// </summary>
    private readonly Property<string> _privateVictoryLabelProperty = new Property<string>();
    private readonly Property<string> _privateScoreProperty = new Property<string>();
    private readonly Property<string> _privateGameTimeProperty = new Property<string>();
    private readonly Property<int> _privateVspointProperty = new Property<int>();
    private readonly Property<float> _privateXpProperty = new Property<float>();
    private readonly Property<int> _privateCashProperty = new Property<int>();
    private readonly Property<string> _privateAddXpProperty = new Property<string>();
    private readonly Property<string> _privateAddCashProperty = new Property<string>();

    #region Method

    public void MenuBtn()
    {
        MyDebug.Debug.Log("MenuBtn");
        // The matching state is reset before leaving, so the next match starts fresh. The check
        // avoids creating the singleton when none exists.
        if (MonoSingleton<PhotonMatchingManager>.Exist())
        {
            MonoSingleton<PhotonMatchingManager>.inst.Reset();
        }
        Utils.LoadLevel("Level2");
    }

    /// <summary>
    /// Does the same as MenuBtn: reset matching, then return to Level2.
    /// </summary>
    public void ReplayBtn()
    {
        if (MonoSingleton<PhotonMatchingManager>.Exist())
        {
            MonoSingleton<PhotonMatchingManager>.inst.Reset();
        }
        Utils.LoadLevel("Level2");
    }

    #endregion

    #region Property
	
	public Property<string> VictoryLabelProperty
	{
		get { return _privateVictoryLabelProperty; }
	}
	
	/// <summary>
	/// Gets or sets the value of VictoryLabel
	/// </summary>
	public string VictoryLabel
	{
		// Reads and writes go through the Property, so setting the value notifies bindings.
		get { return VictoryLabelProperty.GetValue(); }
		set { VictoryLabelProperty.SetValue(value); }
	}
	
	public Property<string> ScoreProperty
	{
		get { return _privateScoreProperty; }
	}
	
	/// <summary>
	/// Gets or sets the value of Score
	/// </summary>
	public string Score
	{
		get { return ScoreProperty.GetValue(); }
		set { ScoreProperty.SetValue(value); }
	}
	
	public Property<string> GameTimeProperty
	{
		get { return _privateGameTimeProperty; }
	}
	
	/// <summary>
	/// Gets or sets the value of GameTime
	/// </summary>
	public string GameTime
	{
		get { return GameTimeProperty.GetValue(); }
		set { GameTimeProperty.SetValue(value); }
	}
	

	public Property<int> VspointProperty
	{
		get { return _privateVspointProperty; }
	}
	
	/// <summary>
	/// Gets or sets the value of Vspoint
	/// </summary>
	public int Vspoint
	{
		get { return VspointProperty.GetValue(); }
		set { VspointProperty.SetValue(value); }
	}
	

	public Property<float> XpProperty
	{
		get { return _privateXpProperty; }
	}
	
	/// <summary>
	/// Gets or sets the value of Xp
	/// </summary>
	public float Xp
	{
		get { return XpProperty.GetValue(); }
		set { XpProperty.SetValue(value); }
	}
	

	public Property<int> CashProperty
	{
		get { return _privateCashProperty; }
	}
	
	/// <summary>
	/// Gets or sets the value of Cash
	/// </summary>
	public int Cash
	{
		get { return CashProperty.GetValue(); }
		set { CashProperty.SetValue(value); }
	}
	
	public Property<string> AddXpProperty
	{
		get { return _privateAddXpProperty; }
	}
	
	/// <summary>
	/// Gets or sets the value of AddXp
	/// </summary>
	public string AddXp
	{
		get { return AddXpProperty.GetValue(); }
		set { AddXpProperty.SetValue(value); }
	}
	
	public Property<string> AddCashProperty
	{
		get { return _privateAddCashProperty; }
	}
	
	/// <summary>
	/// Gets or sets the value of AddCash
	/// </summary>
	public string AddCash
	{
		get { return AddCashProperty.GetValue(); }
		set { AddCashProperty.SetValue(value); }
	}

    #endregion

}

/// <summary>
/// Root binding context: views reach localized text through Local and the result values through
/// VersusRewardPage.
/// </summary>
public class RootVersusRewardPage : EZData.Context
{
    public RootVersusRewardPage(LocalizationModel local, VersusRewardPage versusRewardPage)
    {
        Local = local;
        VersusRewardPage = versusRewardPage;
    }

    #region Property

    public LocalizationModel Local { get; private set; }
    public VersusRewardPage VersusRewardPage { get; private set; }

    #endregion
}
