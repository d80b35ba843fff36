/*
 * Hosts the season reward popup: Awake creates and binds the model and links it back to this page,
 * and each bring-in fills the tip, amount and isTeam from the "Type" parameter, choosing team or
 * player reward data.
 */
using UnityEngine;
using System.Collections;

public class SeasonRewardPageLogic : BasePage
{
	private SeasonRewardModel model;

	public bool isTeam;

	void Awake ()
	{
		model = new SeasonRewardModel();
		View.SetContext(model);
		model.SeasonRewardPageLogic = this;
	}

	public override void OnCreate (Hashtable param)
	{
		model.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SeasonRewardTitle");
	}

	public override void OnBringIn (Hashtable param)
	{
		UpdatePage(param);
	}

	void UpdatePage(Hashtable param)
	{
		// A missing "Type" key yields null, which falls to the player branch.
		if ((string)param["Type"] == "Team")
		{
			model.SeasonRewardTip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SeasonRewardTip");
			isTeam = true;

			// A reward of 0 or less leaves RewardAmount at its earlier value.
			if (TeamManager.inst.SeasonReward > 0)
			{
				model.RewardAmount = TeamManager.inst.SeasonReward;
			}
		}
		else
		{
			model.SeasonRewardTip = string.Empty;
			isTeam = false;

			if (UserProfile.inst.SeasonReward > 0)
			{
				model.RewardAmount = UserProfile.inst.SeasonReward;
			}
		}
	}
}
