/*
 * Binding model for the season reward popup: the page fills the subtitle, tip and amount through
 * EZData, and the view calls OnTapReceive or ClickClose. Both end by hiding the owning page. The
 * receive path first sends a team or player claim request, chosen by the page's isTeam flag.
 */
using UnityEngine;

public class SeasonRewardModel : CommonModel
{
	/// <summary>
	/// Set by SeasonRewardPageLogic.Awake; OnTapReceive reads isTeam through it, so it must be
	/// linked before any tap.
	/// </summary>
	public SeasonRewardPageLogic SeasonRewardPageLogic;

	readonly private EZData.Property<string> _privateSeasonRewardSubtitleProperty = new EZData.Property<string>();
	public EZData. Property<string> SeasonRewardSubtitleProperty{ get{ return this._privateSeasonRewardSubtitleProperty; } }
	public string SeasonRewardSubtitle{ get{ return this.SeasonRewardSubtitleProperty.GetValue(); } set{ this.SeasonRewardSubtitleProperty.SetValue(value); } }
	readonly private EZData.Property<string> _privateSeasonRewardTipProperty = new EZData.Property<string>();
	public EZData. Property<string> SeasonRewardTipProperty{ get{ return this._privateSeasonRewardTipProperty; } }
	public string SeasonRewardTip{ get{ return this.SeasonRewardTipProperty.GetValue(); } set{ this.SeasonRewardTipProperty.SetValue(value); } }
	readonly private EZData.Property<int> _privateRewardAmountProperty = new EZData.Property<int>();
	public EZData. Property<int> RewardAmountProperty{ get{ return this._privateRewardAmountProperty; } }
	public int RewardAmount{ get{ return this.RewardAmountProperty.GetValue(); } set{ this.RewardAmountProperty.SetValue(value); } }

	public SeasonRewardModel(){}

	public void OnTapReceive()
	{
		if (SeasonRewardPageLogic.isTeam)
		{
			MonoSingleton<Client>.inst.Request("ReceiveTeamSeasonReward");
		}
		else
		{
			MonoSingleton<Client>.inst.Request("ReceivePlayerSeasonReward");
		}
		// The page hides right after the request is sent; nothing here waits for the server reply.
		ExitPage();
	}

	public void ClickClose()
	{
		ExitPage();
	}

	void ExitPage()
	{
		if (SeasonRewardPageLogic != null)
		{
			SeasonRewardPageLogic.Hide();
		}
	}
}
