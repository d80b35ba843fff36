/*
 * Fills a result screen for a finished PvP match from the fight data manager, the profile, the
 * team manager and the list of battle players. Awake creates a PvpRewardModel and makes it the
 * view's context. OnCreate sets two icon names, and each OnBringIn refills the model. Only rewards
 * above zero keep their row active before the grid is laid out. OnFinishBringIn then starts the
 * row animation. Leaving through the menu cancels that animation, disconnects matching and starts
 * the return to the hangar only when no return is already running.
 */
using UnityEngine;
using Dravinix;
using System.Collections;
using CYBEVIO;
using Debug = MyDebug.Debug;

public class PvpRewardPage : BaseGameOverRewardPage
{
	private PvpRewardModel rootDataModel;
	
	public UIGridExtend grid;
	public GameObject vsPoint;
	public GameObject timeObj;
	public GameObject expObj;
	public GameObject goldObj;
	public GameObject shardObj;
	public GameObject fragmentObj;
	public GameObject crystalObj;
	
	public RewardPageAnim pageAnim;
	
	void Awake()
	{
		rootDataModel = new PvpRewardModel();
		// The context is set once, so later refreshes only overwrite values on this same model.
		View.SetContext(rootDataModel);
	}
	
	public override void OnCreate(Hashtable param)
	{
		rootDataModel.VSIconName = UIDataUtils.GetVSIconName();
		rootDataModel.ExpIconName = UIDataUtils.GetExpIconName();
	}
	
	public override void OnBringIn (Hashtable param)
	{
		base.OnBringIn(param);
		
		InitPage();
	}
	
	public override void OnFinishBringIn (Hashtable param)
	{
		base.OnFinishBringIn (param);
		pageAnim.Play();
	}
	
	void InitPage()
	{
		RefreshPage();
	}
	
	void RefreshPage()
	{
		// Reads everything from singletons at call time, so it shows whatever the fight data holds
		// when the page is brought in.
		BattleManager bMgr = BattleManager.Inst;
		FightStatusDataMgr dataMgr = MonoSingleton<FightStatusDataMgr>.inst;
	
		rootDataModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(
			"Result_" + dataMgr.PvpResult.ToString());
		rootDataModel.TitleColor = bMgr.GetColorByPvpResult(dataMgr.PvpResult);
		
		rootDataModel.GameTime = (int)FightTimeMgr.Inst.GameTime;
		
		rootDataModel.RewardExp = dataMgr.RewardExp;
		rootDataModel.RewardGold = dataMgr.RewardGold;
		rootDataModel.RewardShard = dataMgr.RewardPowerShard;
		rootDataModel.RewardFragment = dataMgr.RewardPowerFragment;
		rootDataModel.RewardCrystal = dataMgr.RewardPowerCrystal;
		
		rootDataModel.VsPoint = dataMgr.VsPoint;
		
		rootDataModel.ReputationValue = Singleton<ReputationManager>.inst.ReputationValue;
				
		// The two arrays are paired by index (expObj with RewardExp, fragmentObj with
		// RewardPowerFragment, and so on); reordering one without the other shows the wrong row.
		GameObject[] objs = {expObj, goldObj, fragmentObj, shardObj, crystalObj };
		int[] nums = {dataMgr.RewardExp, dataMgr.RewardGold, dataMgr.RewardPowerFragment, dataMgr.RewardPowerShard, dataMgr.RewardPowerCrystal,};
		for(int i = 0; i < nums.Length; ++ i)
		{
			objs[i].SetActive(nums[i] > 0);
		}
		// Runs after the rows are toggled so hidden rows leave no gaps in the layout.
		grid.Reposition();
		
		// Built as text, e.g. scores 3 and 1 give "3 - 1".
		rootDataModel.Score = dataMgr.TeammateScore + " - " + dataMgr.OpponentScore;
		
		int index = 0;
		// ME
		rootDataModel.MyName = UserProfile.inst.UserAlias;
		rootDataModel.MyLevel = UserProfile.inst.Level;
		// When the player is not in a team, the team name and avatar are not written and keep any
		// earlier values.
		rootDataModel.MeHasTeam = Singleton<TeamManager>.inst.IsInTeam;
		if(rootDataModel.MeHasTeam)
		{
			rootDataModel.MyTeamName = Singleton<TeamManager>.inst.TeamName;
			rootDataModel.MyTeamAvatar = Singleton<TeamManager>.inst.TeamAvatar;
		}
		
		// Example with four players [me, mate, A, B]: me is skipped, mate fills the Coop fields, A
		// gets index 1 and fills Opponent1, B gets index 2 and fills Opponent2; the plain Opponent
		// fields end holding B, the last opponent seen.
		foreach (PlayerInfo info in PvpController.Inst.GetAllBattlePlayer())
		{
			// The local player is recognised by comparing against "user" plus the profile id.
			if(info.id != "user" + UserProfile.inst.id.ToString())
			{
				// A player on the local camp is treated as the teammate; a later teammate would
				// overwrite an earlier one.
				if(info.camp == MonoBehaviourSingleton<GameInfo>.inst.camp)
				{
					// Co-Op
					rootDataModel.CoopName = info.alias;
					rootDataModel.CoopLevel = info.level;
					rootDataModel.CoopHasTeam = !string.IsNullOrEmpty(info.teamName);
					if(rootDataModel.CoopHasTeam)
					{
						rootDataModel.CoopTeamName = info.teamName;
						rootDataModel.CoopTeamAvatar = info.teamAvatar;
					}
					rootDataModel.CoopInfo = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LV") + info.level + "\n" +
						MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PlayerTag:") + "#" + info.playerTag;
				}
				else
				{
					rootDataModel.OpponentName = info.alias;
					rootDataModel.OpponentLevel = info.level;
					rootDataModel.OpponentHasTeam = !string.IsNullOrEmpty(info.teamName);
					if(rootDataModel.OpponentHasTeam)
					{
						rootDataModel.OpponentTeamName = info.teamName;
						rootDataModel.OpponentTeamAvatar = info.teamAvatar;
					}
					rootDataModel.OpponentInfo = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LV") + info.level + "\n" +
						MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PlayerTag:") + "#" + info.playerTag;
					++index;
					
					// Only the first opponent goes to the Opponent1 slot; any later one writes the
					// Opponent2 slot, so a third opponent would replace the second.
					if(index == 1)
					{
						// prime opponent
						rootDataModel.OpponentName1 = info.alias;
						rootDataModel.Opponent1Level = info.level;
						rootDataModel.Opponent1HasTeam = !string.IsNullOrEmpty(info.teamName);
						if(rootDataModel.Opponent1HasTeam)
						{
							rootDataModel.Opponent1TeamName = info.teamName;
							rootDataModel.Opponent1TeamAvatar = info.teamAvatar;
						}
						
						rootDataModel.Opponent1Info = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LV") + info.level + "\n" +
							MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PlayerTag:") + "#" + info.playerTag;
					}
					else 
					{
						// second opponent
						rootDataModel.OpponentName2 = info.alias;
						rootDataModel.Opponent2Level = info.level;
						rootDataModel.Opponent2HasTeam = !string.IsNullOrEmpty(info.teamName);
						if(rootDataModel.Opponent2HasTeam)
						{
							rootDataModel.Opponent2TeamName = info.teamName;
							rootDataModel.Opponent2TeamAvatar = info.teamAvatar;
						}
						
						rootDataModel.Opponent2Info = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LV") + info.level + "\n" +
							MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PlayerTag:") + "#" + info.playerTag;
					}
				}
			}
		}
		
		// Set after the loop so the view can choose between the one-opponent and two-opponent
		// layouts.
		rootDataModel.Is1V1 = MonoSingleton<BeforeGameInfo>.inst.GameMode
			== GameModes.PHOTON_VER_1V1;
	}
	
	public void OnTapMenu()
	{
		Debug.Log ("OnTapMenu");
		// The animation is cancelled before disconnecting, which snaps every row to its final
		// state and broadcasts the cancel message.
		pageAnim.CancelPlay();
		MonoSingleton<PhotonMatchingManager>.inst.Disconnect();
		if(!isInBackingCoroutine)
		{
			StartCoroutine(this.BackToHangar());
		}
	}
	
	public void OnTapBackground()
	{
		// Hides every player info panel through the model.
		rootDataModel.SetAllPlayerInfoInVisible();
	}	
}
