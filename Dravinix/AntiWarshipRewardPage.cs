/*
 * Fills the anti-warship result screen from the fight-status and fight-timer singletons and
 * handles its two buttons. Awake creates the data model and binds it as the view context. InitPage
 * then runs RefreshPage, which copies the title, wave, elapsed time and reward counts into that
 * model, shows the power rows and sets the play-again button look. Menu loads Level2; play again
 * re-checks the button state and loads Level4 only when it is active.
 */
using UnityEngine;
using Dravinix;

public class AntiWarshipRewardPage : CommonPage {
	private AntiWarshipRewardModel rootDataModel;

	public UIGrid grid;

	public GameObject timeObj;

	public GameObject expObj;

	public GameObject goldObj;

	public GameObject shardObj;

	public GameObject fragmentObj;

	public GameObject crystalObj;

	private bool timeActive;

	private void Awake() {
		// Awake must run before InitPage, because RefreshPage writes into rootDataModel.
		rootDataModel = new AntiWarshipRewardModel();
		root = rootDataModel;
		View.SetContext(root);
	}

	public override void InitPage() {
		RefreshPage();
	}

	private void RefreshPage() {
		FightStatusDataMgr fightStatus = MonoSingleton<FightStatusDataMgr>.inst;
		BattleManager battleManager = BattleManager.Inst;
		rootDataModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("REWARD");
		rootDataModel.TitleColor = battleManager.winColor;
		rootDataModel.Wave = fightStatus.MaxWave.ToString();
		// The cast truncates toward zero, e.g. 83.9 becomes 83.
		rootDataModel.GameTime = (int)FightTimeMgr.Inst.GameTime;
		rootDataModel.RewardExp = fightStatus.RewardExp;
		rootDataModel.RewardGold = fightStatus.RewardGold;
		rootDataModel.RewardShard = fightStatus.RewardPowerShard;
		rootDataModel.RewardFragment = fightStatus.RewardPowerFragment;
		rootDataModel.RewardCrystal = fightStatus.RewardPowerCrystal;
		// Power reward rows show only when nonzero; the grid is repositioned afterwards so hidden
		// rows leave no gaps.
		shardObj.SetActive((fightStatus.RewardPowerShard > 0));
		fragmentObj.SetActive((fightStatus.RewardPowerFragment > 0));
		crystalObj.SetActive((rootDataModel.RewardCrystal > 0));
		grid.Reposition();
		CheckTime();
	}

	public void OnTapMenu() {
		MyDebug.Debug.Log("OnTapMenu");
		Utils.LoadLevel("Level2");
	}

	public void OnTapPlayAgain() {
		MyDebug.Debug.Log("OnTapPlayAgain");
		CheckTime();
		if (!timeActive) {
			return;
		}
		UserProfile.inst.TakeSnapshot();
		Utils.LoadLevel("Level4");
	}

	/// <summary>
	/// timeActive is set false on every call, so the button always shows gray and OnTapPlayAgain
	/// returns before reloading.
	/// </summary>
	private void CheckTime() {
		timeActive = false;
		rootDataModel.PlayAgainBtnBg = ((!timeActive) ? "H_BTN_Gray" : "H_BTN_Green");
	}
}
