/*
 * Result screen for a finished survival run. Awake binds a SurvivalRewardModel to the view,
 * OnCreate sets the experience icon, and each OnBringIn refills the model from the battle manager,
 * fight data manager and fight timer. After bring-in finishes, the reward rows animate. The menu
 * button cancels that animation and starts the return to the hangar unless a return is already
 * running. Play again, when the finish flow is not waiting on a page, snapshots the profile, picks
 * a random terrain and loads "Level4".
 */
using UnityEngine;
using Dravinix;
using System.Collections;
using CYBEVIO;
using Debug = MyDebug.Debug;

public class SurvivalRewardPage : BaseGameOverRewardPage
{
	private SurvivalRewardModel rootDataModel;
	
	public UIGridExtend grid;
	public GameObject timeObj;
	public GameObject expObj;
	public GameObject goldObj;
	public GameObject shardObj;
	public GameObject fragmentObj;
	public GameObject crystalObj;
	
	public RewardPageAnim pageAnim;
	
	void Awake()
	{
		rootDataModel = new SurvivalRewardModel();
		View.SetContext(rootDataModel);
	}
	
	void OnDestroy()
	{
	}

	public override void OnCreate(Hashtable param)
	{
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
		BattleManager bMgr = BattleManager.Inst;
		
		rootDataModel.TestFly = bMgr.IsTestFly;
		// A test flight never offers play again; any other run always does.
		rootDataModel.CanPlayAgain = !rootDataModel.TestFly;
		
		FightStatusDataMgr dataMgr = MonoSingleton<FightStatusDataMgr>.inst;
		
		// E.g. 10 crystals in total with 3 extra gives 7 here, while the 3 extra appear on the
		// bonus page; if the extra ever exceeded the total, the result would be negative and the
		// crystal row would be hidden below.
		int nCrystalAssignWithOutExtraCrystal = dataMgr.RewardPowerCrystal - dataMgr.SurvialExtraCrystal;
		
		rootDataModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("GAMEOVER");
		rootDataModel.TitleColor = bMgr.drawColor;
		
		rootDataModel.WaveComplete = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("WaveCompleted");
		rootDataModel.Wave = dataMgr.MaxWave.ToString();
		
		rootDataModel.GameTime = (int)FightTimeMgr.Inst.GameTime;
		
		rootDataModel.RewardExp = dataMgr.RewardExp;
		rootDataModel.RewardGold = dataMgr.RewardGold;
		rootDataModel.RewardShard = dataMgr.RewardPowerShard;
		rootDataModel.RewardFragment = dataMgr.RewardPowerFragment;
		// 此处特殊,因为有额外的电池数量要叠加上显示
		rootDataModel.RewardCrystal = nCrystalAssignWithOutExtraCrystal;
		
		//显示奖励信息
		shardObj.SetActive(dataMgr.RewardPowerShard > 0 ? true : false);
		// Only shard, fragment and crystal rows are toggled; the other rows keep whatever active
		// state they already have.
		fragmentObj.SetActive(dataMgr.RewardPowerFragment > 0 ? true : false);
		crystalObj.SetActive(nCrystalAssignWithOutExtraCrystal > 0 ? true : false);
		
		// Laid out after the toggles so hidden rows leave no gap.
		grid.Reposition();
	}
	
	public void OnTapMenu()
	{
		Debug.Log ("OnTapMenu");
		pageAnim.CancelPlay();
		if(!isInBackingCoroutine)
		{
			StartCoroutine(this.BackToHangar());
		}
	}
	
	public void OnTapPlayAgain()
	{
		Debug.Log ("OnTapPlayAgain");
		// The animation is cancelled before the waiting check, so even a refused tap snaps the
		// rows to their end state.
		pageAnim.CancelPlay();
		if(FightFinishPageController.Inst.IsWaitingPageFinish)
		{
			return;
		}
		
		// The snapshot is taken before the new level is loaded, while the current profile values
		// are still in place.
		UserProfile.inst.TakeSnapshot();
		MonoSingleton<BeforeGameInfo>.inst.TerrainName = Utils.GenerateRandomTerrain();
		Utils.LoadLevel("Level4");
	}
}
