/*
 * Shows the career result screen after a battle. Awake binds a fresh CareerRewardModel as the view
 * context. Each bring-in rebuilds that model from the game-mode, fight-status, battle-status and
 * subtask singletons, then a coroutine pulses the star of each completed row in turn. Finishing
 * the bring-in plays the page animation, and both buttons cancel it. Menu returns through the base
 * class's hangar coroutine. Play-again snapshots the user profile and loads Level4, unless the
 * fight-finish page is still waiting.
 */
using System.Collections;
using UnityEngine;
using Dravinix;

public class CareerRewardPage : BaseGameOverRewardPage {
	private CareerRewardModel rootDataModel;

	public UIGridExtend grid;

	public GameObject armorRemainObj;

	public GameObject hitRateObj;

	public GameObject timeObj;

	public GameObject expObj;

	public GameObject goldObj;

	public GameObject shardObj;

	public GameObject fragmentObj;

	public GameObject crystalObj;

	public Color completedColor;

	public Color uncompletedColor;

	public RewardPageAnim pageAnim;

	public float starTweenDelay = 0.1f;

	public float starTweenInterval = 0.35f;

	/// <summary>
	/// Every later handler writes to rootDataModel, so it is created and bound to the view once
	/// here.
	/// </summary>
	private void Awake() {
		rootDataModel = new CareerRewardModel();
		View.SetContext(rootDataModel);
	}

	public override void OnCreate(Hashtable param) {
		rootDataModel.ExpIconName = UIDataUtils.GetExpIconName();
	}

	public override void OnBringIn(Hashtable param) {
		base.OnBringIn(param);
		InitPage();
	}

	public override void OnFinishBringIn(Hashtable param) {
		base.OnFinishBringIn(param);
		pageAnim.Play();
	}

	private void InitPage() {
		RefreshPage();
	}

	/// <summary>
	/// Builds subtask rows and reward totals; runs on every bring-in and rebuilds the rows in
	/// SubtaskStatus each time.
	/// </summary>
	private void RefreshPage() {
		GameModes gameMode = MonoSingleton<BeforeGameInfo>.inst.GameMode;
		int missionIndex = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
		BattleManager battleManager = BattleManager.Inst;
		FightStatusDataMgr fightStatus = MonoSingleton<FightStatusDataMgr>.inst;
		rootDataModel.CareerStatus = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(gameMode.ToString());
		rootDataModel.GameTime = (int)FightTimeMgr.Inst.GameTime;
		rootDataModel.RewardExp = fightStatus.RewardExp;
		rootDataModel.RewardGold = fightStatus.RewardGold;
		int shardCount = fightStatus.RewardPowerShard;
		int fragmentCount = fightStatus.RewardPowerFragment;
		int crystalCount = fightStatus.RewardPowerCrystal;
		// Turns the 0–1 hit rate into a truncated percent; for example, 0.456 shows as 45. The
		// cast requires the current battle status to be BattleStatus_Career.
		if (gameMode == GameModes.CANNON_ONLY) {
			rootDataModel.CannonHitRate = (int)(((BattleStatus_Career)BattleStatusMgr.BattleStatus).cannonHitRate * 100f);
			hitRateObj.SetActive(true);
		} else {
			hitRateObj.SetActive(false);
		}
		bool showArmorRemain = false;
		bool careerCompleted = false;
		// Reward icons match subtasks by index: row 0 gets fragments, row 1 shards and row 2
		// crystals. Rows from index 3 on get no reward icon and cause no deduction.
		CostType[] rewardTypes = new CostType[3]
		{
			CostType.powerFragment,
			CostType.powerShard,
			CostType.powerCrystal
		};
		SubtaskStatusMgr subtaskStatusMgr = SubtaskStatusMgr.Inst;
		// Stops the previous star tween before the rows are cleared, so it cannot keep walking
		// items from the old list.
		StopCoroutine("TweenStar");
		rootDataModel.SubtaskStatus.Clear();
		for (int i = 0; i < subtaskStatusMgr.SubtaskStatusList.Count; i++) {
			SubtaskStatusItem subtaskStatusItem = new SubtaskStatusItem();
			SubtaskStatus subtaskStatus = subtaskStatusMgr.GetSubtaskStatus(i);
			if (subtaskStatus.Completed) {
				subtaskStatusItem.StarIcon = "Star_career";
				// Only the first subtask's completion decides the success or failure title; the
				// other subtasks affect only their own rows.
				if (i == 0) {
					careerCompleted = true;
				}
				subtaskStatusItem.BackgroundColor = completedColor;
			} else {
				subtaskStatusItem.StarIcon = "Star_career_gray";
				subtaskStatusItem.BackgroundColor = uncompletedColor;
			}
			subtaskStatusItem.IsCompleted = subtaskStatus.Completed;
			subtaskStatusItem.IsNew = subtaskStatus.IsNew;
			// The amount shown is always SubTask.RewardCrystal, whatever reward icon the row gets;
			// subtasks earned in an earlier run show +0.
			if (subtaskStatus.IsNew) {
				subtaskStatusItem.Reward = "+" + subtaskStatus.SubTask.RewardCrystal;
			} else {
				subtaskStatusItem.Reward = "+0";
			}
			if (i < rewardTypes.Length) {
				CostType costType = rewardTypes[i];
				subtaskStatusItem.RewardIcon = UIDataUtils.GetCostSprite(costType);
				if (subtaskStatus.IsNew && costType == CostType.powerCrystal) {
					// Each newly awarded subtask's RewardCrystal is taken off the matching total, so the summary
					// rows show the battle reward without subtask bonuses; e.g. 12 shards with a 5
					// bonus shows 7.
					crystalCount -= subtaskStatus.SubTask.RewardCrystal;
				} else if (subtaskStatus.IsNew && costType == CostType.powerShard) {
					shardCount -= subtaskStatus.SubTask.RewardCrystal;
				} else if (subtaskStatus.IsNew && costType == CostType.powerFragment) {
					fragmentCount -= subtaskStatus.SubTask.RewardCrystal;
				}
			}
			CareerSubtaskType taskType = subtaskStatus.SubTask.TaskType;
			// Victory text exists only for BOSS, CANNON_ONLY and DUEL; in any other mode, a
			// victory row keeps no intro text.
			if (taskType == CareerSubtaskType.Victory) {
				CareerTask careerTask = DataMgrSingleton<CareerTaskMgr>.Inst.GetCareerTask(gameMode, missionIndex);
				CareerDisplayItem displayItem = DataMgrSingleton<CareerTaskMgr>.Inst.GetDisplayItem(careerTask.MissionMode, careerTask.MissionID);
				if (gameMode == GameModes.BOSS) {
					int bossLevel = displayItem.Para;
					subtaskStatusItem.SubtaskIntro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CareerSubtask_WinBoss", DataMgrSingleton<CareerTaskMgr>.Inst.GetBossMilitaryRank(bossLevel), bossLevel);
				} else if (gameMode == GameModes.CANNON_ONLY) {
					subtaskStatusItem.SubtaskIntro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CareerSubtask_WinCannonOnly", displayItem.Para);
				} else if (gameMode == GameModes.DUEL) {
					subtaskStatusItem.SubtaskIntro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CareerSubtask_WinDuel");
				}
			} else if (taskType == CareerSubtaskType.Rank) {
				subtaskStatusItem.SubtaskIntro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CareerSubtaskType_Rank");
			} else if (taskType == CareerSubtaskType.HitRate) {
				subtaskStatusItem.SubtaskIntro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CareerSubtaskType_HitRate", subtaskStatus.SubTask.TaskArg);
			} else if (taskType == CareerSubtaskType.HpLimit) {
				subtaskStatusItem.SubtaskIntro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CareerSubtaskType_HpLimit", subtaskStatus.SubTask.TaskArg);
				// An HP-limit subtask asks for the armor row, but the check after the loop drops
				// it outside boss battles.
				showArmorRemain = true;
			} else if (taskType == CareerSubtaskType.KillNum) {
				subtaskStatusItem.SubtaskIntro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CareerSubtaskType_KillNum", subtaskStatus.SubTask.TaskArg);
			} else if (taskType == CareerSubtaskType.TimeLimit) {
				subtaskStatusItem.SubtaskIntro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CareerSubtaskType_TimeLimit", UIDataUtils.ConvertToTimeIgnoreHours(subtaskStatus.SubTask.TaskArg));
			}
			rootDataModel.SubtaskStatus.Add(subtaskStatusItem);
		}
		if (gameMode != GameModes.BOSS) {
			showArmorRemain = false;
		}
		armorRemainObj.SetActive(showArmorRemain);
		// Armor remaining takes the time row's place; for example, hpRemainRate 0.73 shows as 73.
		if (showArmorRemain) {
			rootDataModel.ArmorRemain = (int)(((BattleStatus_Career)BattleStatusMgr.BattleStatus).hpRemainRate * 100f);
			timeObj.SetActive(false);
		}
		rootDataModel.RewardFragment = fragmentCount;
		rootDataModel.RewardShard = shardCount;
		rootDataModel.RewardCrystal = crystalCount;
		// Each summary row appears only for a positive net count, so a total fully offset by
		// subtask bonuses hides its row.
		fragmentObj.SetActive((fragmentCount > 0));
		shardObj.SetActive((shardCount > 0));
		crystalObj.SetActive((crystalCount > 0));
		// Runs after the visibility changes above so the layout sees the final set of active rows.
		grid.Reposition();
		if (careerCompleted) {
			rootDataModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Result_CareerComplete");
			rootDataModel.TitleColor = battleManager.GetColorByPvpResult(PvpResult.Win);
		} else {
			rootDataModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Result_CareerFailed");
			rootDataModel.TitleColor = battleManager.GetColorByPvpResult(PvpResult.Lose);
		}
		// The coroutine is started by name because StopCoroutine("TweenStar") at the top of the
		// next refresh can stop only a coroutine started by name.
		StartCoroutine("TweenStar");
	}

	/// <summary>
	/// Waits starTweenDelay of real time, then visits the rows one by one, starTweenInterval apart.
	/// With the defaults, index 2 fires at 0.1 + 2 × 0.35 = 0.8 s. Uncompleted rows still take up
	/// their interval, and real time keeps the pace independent of Time.timeScale.
	/// </summary>
	private IEnumerator TweenStar() {
		float nowTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - nowTime < starTweenDelay) {
			yield return null;
		}
		int i = 0;
		while (i < rootDataModel.SubtaskStatus.Count) {
			SubtaskStatusItem subtask = rootDataModel.SubtaskStatus.GetItem(i);
			if (subtask.IsCompleted) {
				// Writing false before true makes the value change on every pass, even when an
				// earlier run left it true.
				subtask.TweenSignal = false;
				subtask.TweenSignal = true;
			}
			nowTime = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - nowTime < starTweenInterval) {
				yield return null;
			}
			i++;
		}
	}

	[ContextMenu("TestPlay")]
	private void TestPlay() {
		StartCoroutine("TweenStar");
	}

	public void OnTapMenu() {
		MyDebug.Debug.Log("OnTapMenu");
		pageAnim.CancelPlay();
		// The flag stops repeated taps from stacking hangar coroutines while one is already
		// running.
		if (!isInBackingCoroutine) {
			StartCoroutine(BackToHangar());
		}
	}

	public void OnTapPlayAgain() {
		MyDebug.Debug.Log("OnTapPlayAgain");
		pageAnim.CancelPlay();
		// A tap while the fight-finish page is still waiting does nothing and is not queued.
		if (FightFinishPageController.Inst.IsWaitingPageFinish) {
			return;
		}
		UserProfile.inst.TakeSnapshot();
		Utils.LoadLevel("Level4");
	}
}
