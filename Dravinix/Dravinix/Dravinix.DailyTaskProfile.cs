/*
 * Holds the daily task slots, which are loaded from a JSON profile string. Load turns the "slots"
 * object into records bound to task config, keyed by slot id, and keeps the last refresh time.
 * GetDailyTaskRecordDetail looks records up. ReceiveDailyTaskReward uses them to send a claim only
 * for tasks waiting to be received. On success, HandleAfter_ReceiveDailyTaskReward looks the slot
 * up again and shows the config rewards plus a liveness entry. TimeToNextRefresh counts the
 * seconds from server time to the local midnight after the last refresh. Each method forwards to
 * its static XLua bridge when set.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using XLua;

namespace Dravinix
{
    public class DailyTaskProfile : JsonProfile, IDailyTaskProfile
    {
		/// <summary>
		/// Keys are slot ids. Only slots whose task id has config get an entry.
		/// </summary>
		private Dictionary<int, DailyTaskRecordDetail> slotsDic;
		private double lastRefreshTimestamp;

        public DailyTaskProfile()
        {
			// The dictionary is created before the bridge check, so it exists even when
			// construction is forwarded.
			this.slotsDic = new Dictionary<int, DailyTaskRecordDetail>();
			if (_c__Hotfix0_ctor != null)
			{
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
                return;
			}
        }

        protected override void Load(string jsonContent)
        {
			if (__Hotfix0_Load != null)
			{
                __Hotfix0_Load.__Gen_Delegate_Imp60(this, jsonContent);
                return;
			}

			// Clearing first makes a reload replace the earlier slots rather than merge with them.
			this.slotsDic.Clear();

			this.lastRefreshTimestamp = 0;

			try
			{
				// JSON that is not an object gives null, leaving no slots and a zero refresh time.
				var tempDict = Json.Deserialize(jsonContent) as Dictionary<string, object>;

				if (tempDict != null)
				{
					this.lastRefreshTimestamp = tempDict.TryGetDouble("tm", 0);

					var slotsContainer = tempDict.TryGetDictionary("slots");
					if (slotsContainer != null)
					{
						foreach (var item in slotsContainer)
						{
							// A non-numeric key throws here. The catch below stops parsing, so
							// slots read before it stay loaded.
							int slotId = int.Parse(item.Key);
							Dictionary<string, object> slotDic = item.Value as Dictionary<string, object>;

							var detail = new DailyTaskRecordDetail();

							int taskId = DataUtil.TryGetInt(slotDic, "id", 0);

							DailyTaskCfgDetail cfgItem = CfgDataCollection.GetDailyTaskCfgData().GetDailyTaskCfgDetail(taskId);
							// Tasks missing from config are skipped and leave no slot entry.
							if (cfgItem == null)
							{
								continue;
							}

							detail.id = taskId;
							detail.current = DataUtil.TryGetInt(slotDic, "cur", 0);
							detail.targetType = DataUtil.TryGetInt(slotDic, "tt", 0);
							detail.targetExtra = DataUtil.TryGetInt(slotDic, "te", 0);
							detail.receiveTime = DataUtil.TryGetDouble(slotDic, "rcv", 0);

							detail.BindCfgDetail(cfgItem);

							// The indexer overwrites, so keys "1" and "01" both land on slot 1 and
							// the later one is kept.
							this.slotsDic[slotId] = detail;
						}
					}
				}
			}
			catch (Exception)
			{
			}
        }
        public DailyTaskRecordDetail GetDailyTaskRecordDetail(int slotId)
        {
			if (__Hotfix0_GetDailyTaskRecordDetail != null)
			{
                return __Hotfix0_GetDailyTaskRecordDetail.__Gen_Delegate_Imp903(this, slotId);
			}

			DailyTaskRecordDetail recordDetail = null;
			// Returns null for an unknown slot id.
			this.slotsDic.TryGetValue(slotId, out recordDetail);
			return recordDetail;
        }
        public double TimeToNextRefresh()
        {
			if (__Hotfix0_TimeToNextRefresh != null)
			{
                return __Hotfix0_TimeToNextRefresh.__Gen_Delegate_Imp65(this);
			}

			DateTime localTime = TimeManager.UNIX_START.AddSeconds(this.lastRefreshTimestamp + TimeManager.Inst.Timezone);
			// Seconds left until local midnight: for a refresh at 22:00:00, 86400 - 79200 = 7200.
			int timeOffset = 86400 - (localTime.Hour * 60 * 60 + localTime.Minute * 60 + localTime.Second);
			double nextDate = this.lastRefreshTimestamp + timeOffset;
			double serverNow = TimeManager.Inst.ServerTimestamp;
			// The result turns negative once that midnight has passed on the server clock.
			return nextDate - serverNow;
        }
        public void ReceiveDailyTaskReward(int slotId, int positionId)
        {
			if (__Hotfix0_ReceiveDailyTaskReward != null)
			{
                __Hotfix0_ReceiveDailyTaskReward.__Gen_Delegate_Imp73(this, slotId, positionId);
                return;
			}

			DailyTaskRecordDetail detail = this.GetDailyTaskRecordDetail(slotId);
			if (detail == null)
			{
				return;
			}

			// Only slots in WaitReceive send a request. Other states return quietly.
			if (detail.GetTaskState() == DailyTaskState.WaitReceive)
			{
				// [0] int slotId
				Client.Request("ReceiveDailyTaskReward", slotId).ContinueWith(task =>
				{
					try
					{
						// Request failures and faults are swallowed without logging.
						if (task.Result.Success)
						{
							// 成功
							HandleAfter_ReceiveDailyTaskReward(slotId, positionId);
						}
					}
					catch (Exception)
					{
					}
				}, TaskScheduler.FromCurrentSynchronizationContext());
			}
        }
        private void HandleAfter_ReceiveDailyTaskReward(int slotId, int positionId)
        {
			if (__Hotfix0_HandleAfter_ReceiveDailyTaskReward != null)
			{
                __Hotfix0_HandleAfter_ReceiveDailyTaskReward.__Gen_Delegate_Imp73(this, slotId, positionId);
                return;
			}

			// The slot is looked up again after the reply, so a slot that is gone by then shows
			// nothing.
			DailyTaskRecordDetail detail = this.GetDailyTaskRecordDetail(slotId);
			if (detail == null)
			{
				return;
			}

			if (PageMgr.IsPageActice("Task_DailyPage"))
			{
				// The popup reads config and the analytics name by the task id stored in the slot.
				DailyTaskCfgDetail taskCfgDetail = CfgDataCollection.GetDailyTaskCfgData().GetDailyTaskCfgDetail(detail.id);
				if (taskCfgDetail != null)
				{
					List<Reward> rwdList = CfgDataUtils.ParseReward(taskCfgDetail.reward);
					// A null parse becomes an empty list, so the liveness entry is still shown.
					if (rwdList == null)
					{
						rwdList = new List<Reward>();
					}

					Reward livevalueReward = new Reward();
					livevalueReward.id = "liveness";
					// The liveness amount comes from the task's config score.
					livevalueReward.amt = taskCfgDetail.score;

					rwdList.Add(livevalueReward);

					var count = rwdList.Count;

					List<ChestRewardResponseItem> outputList = new List<ChestRewardResponseItem>();
					for (int i = 0;i < count; i++)
					{
						var refReward = rwdList[i];
						ChestRewardResponseItem rewardItem = new ChestRewardResponseItem();
						rewardItem.resId = refReward.id;
						rewardItem.amount = refReward.amt;

						outputList.Add(rewardItem);

						// Each reward item, liveness included, is logged separately, labelled with
						// the task's name.
						GA.GameAnalysis.GiveData(rewardItem.resId, rewardItem.amount, "完成每日任务奖励" + GA.GAHelper.GetDailyCommonTaskName(detail.id));
					}


					GA.GameAnalysis.GA_RecieveDailyCommonTask(slotId);
					PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", outputList));
				}
			}
        }

		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_Load;
		private static DelegateBridge __Hotfix0_GetDailyTaskRecordDetail;
		private static DelegateBridge __Hotfix0_TimeToNextRefresh;
		private static DelegateBridge __Hotfix0_ReceiveDailyTaskReward;
		private static DelegateBridge __Hotfix0_HandleAfter_ReceiveDailyTaskReward;
	}
}
