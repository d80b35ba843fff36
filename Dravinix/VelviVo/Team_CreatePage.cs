namespace VelviVo
{
	using Dravinix;
	/// <summary>
	/// Creation screen of a team, the edit screen's fields on an empty team: the avatar starts as
	/// the default one, and creating costs gold, which the server takes.
	/// </summary>
	public class Team_CreatePage : Team_EditPage
	{
		public override void OnCreate()
		{
			this.Title = LanguageManager.GetValue("CreateTeam");
		}
		public void OnTapCreate()
		{
			if (string.IsNullOrEmpty(this.TeamName))
			{
				MonoSingleton<TipsMar>.Inst.Create("TeamNameIsNull", TipsType.Warning);
				return;
			}
			if (FilterWordManager.Contain(this.TeamName))
			{
				MonoSingleton<TipsMar>.Inst.Create("TeamNameContainFilterWord", TipsType.Warning);
				return;
			}
			if (FilterWordManager.Contain(this.TeamDesc))
			{
				MonoSingleton<TipsMar>.Inst.Create("TeamDescContainFilterWord", TipsType.Warning);
				return;
			}
			var cost = new ResCost(CostType.gold, DataMgrSingleton<GameEtcCfgMgr>.Inst.CreateTeamGold);
			if (!cost.IsResEnough())
			{
				PageMgr.ShowPopPage("PopPage_NeedMoreMoney", PageParam.Hash(
					"missingResId", "gold",
					"missingResAmt", cost.CostValue,
					"handle", null,
					"failHandle", null));
				return;
			}
			Client.Request("CreateTeam", this.TeamName, this.TeamAvatar, this.TeamTypeIndex, this.TeamRequire, this.TeamDesc).OnRequestSuccess((result) =>
			{
				GA.GameAnalysis.GA_CreateTeam(cost);
				PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash("TeamProfile", ProfileMgr.TeamProfile));
			});
			this.Hide();
		}
	}
}
