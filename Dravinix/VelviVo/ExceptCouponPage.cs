/*
 * Builds a scrollable activity reward page from the active period's configuration and the player's
 * profile progress, then scrolls to the first row whose reward can be claimed. RefreshPage picks a
 * SetItemInfo overload by activity type. Each overload fills pooled rows from the model's ItemList
 * with reward boxes, target text, progress and button state, then hides leftover rows with
 * SetItemActive. The chosen type is kept in mActivityType, so a "UserProfileUpdated" message,
 * listened for between OnBringIn and OnDismiss, can rebuild the same view.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameFramework;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
	using Dravinix;
	public class ExceptCouponPage : AbstractPage<ExceptCouponModel>
	{
		/// <summary>
		/// Last type passed to RefreshPage. The overloads read this field, not a parameter, for
		/// ActivityInfo and for tagging each row, so it must be set before any of them runs.
		/// </summary>
		ActivityType mActivityType;
		/// <summary>
		/// Scroll view moved by MoveToReward; when it is null the scroll step is skipped and the
		/// rows are still filled.
		/// </summary>
		public ScrollRect rect;

		public override void OnCreate()
		{
		}

		/// <summary>
		/// Paired with the RemoveListener in OnDismiss so the page only rebuilds itself while it is
		/// shown.
		/// </summary>
		public override void OnBringIn()
		{
			//数据监听
			Messenger.AddListener("UserProfileUpdated", AfterGetRefresh);
		}

		public override void OnDismiss()
		{
			// Checks Exist before touching Inst, so the last bubble is hidden only when a bubble
			// manager instance is present.
			if(MonoSingletonAC<BubbleManager>.Exist())
				MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
			//移除数据监听
			Messenger.RemoveListener("UserProfileUpdated", AfterGetRefresh);

		}

		/// <summary>
		/// Rebuilds with the stored type, so a profile update needs no type from the sender.
		/// </summary>
		private void AfterGetRefresh()
		{
			RefreshPage(mActivityType);
		}

		public void RefreshPage(ActivityType pActivityType)
		{
			// Stored first because every overload and any later AfterGetRefresh read this field.
			mActivityType = pActivityType;
			// One time snapshot is shared by all active-period lookups in this switch.
			var now = TimeManager.Inst.ClientTrustyNowTime;
			switch (pActivityType)
			{
				case ActivityType.BigFight:
					SetItemInfo(CfgDataCollection.GetBigFightRwdCfgData().GetActivePeriod(now), ActivityType.BigFight);
					break;
				case ActivityType.DailyCharge://充值活动
					SetItemInfo_ChargeAndConsum(CfgDataCollection.GetDailyRechargeRwdCfgData().GetActivePeriod(now));
					break;
				case ActivityType.DailyConsume://消费活动
					SetItemInfo_ChargeAndConsum(CfgDataCollection.GetDailyConsumeRwdCfgData().GetActivePeriod(now));
					break;
				case ActivityType.DailyFight:
					SetItemInfo(CfgDataCollection.GetDailyFestivalFightRwdCfgData().GetActivePeriod(now), ActivityType.DailyFight);
					break;
				case ActivityType.DailyPeriod:
					// This case passes every period, not only the active one; each row shows its
					// own time window and state.
					SetItemInfo(CfgDataCollection.GetDailyPeriodRwdCfgData().GetAllPeriod());
					break;
				case ActivityType.DailyShare:
					// The bool selects the daily share profile and reward (true) or the festival
					// share ones (false).
					SetItemInfo(true);
					break;
				case ActivityType.FestivalExchange:
					SetItemInfo(CfgDataCollection.GetFestivalExchangeCfgData().GetActivePeriod(now));
					break;
				case ActivityType.FestivalLogin:
					SetItemInfo(CfgDataCollection.GetFestivalLoginRwdCfgData().GetActiveFestival(now));
					break;
				case ActivityType.FestivalShare:
					SetItemInfo(false);
					break;
				case ActivityType.SumCharge:
					SetItemInfo_ChargeAndConsum(CfgDataCollection.GetSumRechargeRwdCfgData().GetActivePeriod(now));
					break;
				case ActivityType.SumConsume:
					SetItemInfo_ChargeAndConsum(CfgDataCollection.GetSumConsumeRwdCfgData().GetActivePeriod(now));
					break;
				case ActivityType.SumFight:
					SetItemInfo(CfgDataCollection.GetSumFestivalFightRwdCfgData().GetActivePeriod(now), ActivityType.SumFight);
					break;
				// Types not listed leave the page unchanged, although mActivityType has already
				// been updated.
				default:
					break;
			}
		}

        /// <summary>
        /// 战力奖励活动
        /// </summary>
        /// <param name="pItem"></param>
        private void SetItemInfo(OARewardTaskPeriod pItem, ActivityType type)
		{
            // Page info comes from mActivityType, while the type parameter selects the profile
            // below; RefreshPage passes the same value for both.
            ActivityInfo activityInfo = new ActivityInfo(mActivityType);
            StandardModel.ActivityTime = LanguageManager.GetAddColonValue("ActivityTimeInfo") + "<color=#95A0B1FF>" + activityInfo.duration + "</color>";
			StandardModel.ActiveInfoText = LocalizeUtils.GetActivityDes(pItem.tag);

			bool isMove = true;//是否移动上去:是否有可以领取的列表 true:无 false:有
			int index = 0;
			//遍历活动内容列表
			for(int i = 0; i < pItem.taskList.Count; i++)
			{
				// GetItem returns row i from ItemList, reusing a pooled row where one exists; rows
				// past the task count are hidden at the end by SetItemActive.
				DailyActiveItem eItem = UIBindingHelper.GetItem<DailyActiveItem>(i, StandardModel.ItemList);
				eItem.IsItemOut = true;
				eItem.mActivityType = mActivityType;
				eItem.mIndex = i;
                // Task entries for the fight activities are cast to OAFightRwdTaskCfgItem, so the
                // period's list must hold that type or the cast throws.
                OAFightRwdTaskCfgItem mconfigItem = (OAFightRwdTaskCfgItem)pItem.taskList[i];
				eItem.targetType = mconfigItem.targetType;
				// 奖励内容
				SetRewardInfo(eItem, mconfigItem.reward);

				//目标
				eItem.Info = string.Format(LanguageManager.GetValue("ActTarget_" + mconfigItem.targetType), mconfigItem.targetAmount);


				// 进度显示
				RewardTaskState mRewardTaskState = RewardTaskState.Unfinish;
				float num = 0;
				switch (type)
				{
					case ActivityType.BigFight:
                        // The task state is looked up by row position, while the completed amount
                        // is looked up by targetType.
                        mRewardTaskState = ProfileMgr.BigFightRwdProfile.GetActivePeriodTaskState(i);
                        num = ProfileMgr.BigFightRwdProfile.GetActivePeriodTaskCompletedAmount(mconfigItem.targetType);
						break;
					case ActivityType.DailyFight:
                        mRewardTaskState = ProfileMgr.DailyFestivalFightRwdProfile.GetActivePeriodTaskState(i);
                        num = ProfileMgr.DailyFestivalFightRwdProfile.GetActivePeriodTaskCompletedAmount(mconfigItem.targetType);
						break;
					case ActivityType.SumFight:
                        mRewardTaskState = ProfileMgr.SumFestivalFightRwdProfile.GetActivePeriodTaskState(i);
                        num = ProfileMgr.SumFestivalFightRwdProfile.GetActivePeriodTaskCompletedAmount(mconfigItem.targetType);
						break;
					default:
						break;
				}
				// Only the first claimable row is remembered: states [Received, CanReceive,
				// CanReceive] give index 1. If none can be claimed, index stays 0.
				if(mRewardTaskState == RewardTaskState.CanReceive && isMove)
				{
					index = i;
					isMove = false;
				}
				// mProgress
				eItem.IsPrograssActive = true;
				// The text is capped at the target but the bar ratio is not: num 1500 with target
				// 1000 shows "1000/1000" and sets the bar to 1.5.
				eItem.PrograssNum = (num > mconfigItem.targetAmount ? mconfigItem.targetAmount : num) + "/" + mconfigItem.targetAmount;
				eItem.PrograssBar = num / mconfigItem.targetAmount;

				// 任务状态
				eItem.mRewardTaskState = mRewardTaskState;

				// mBtn
				SetItemBtnState(eItem);
			}

            // 判断下拉
            StartCoroutine(MoveToReward(index));

			// 设置不是item的组件消失
			SetItemActive(pItem.taskList.Count);
        }

		/// <summary>
		/// 充值,消费活动
		/// </summary>
		/// <param name="pItem"></param>
		private void SetItemInfo_ChargeAndConsum(OARewardTaskPeriod pItem)
		{
            // Same flow as the fight variant, but charge targets come from currency-specific
            // fields and the target text depends on the activity.
            ActivityInfo activityInfo = new ActivityInfo(mActivityType);
            StandardModel.ActivityTime = LanguageManager.GetAddColonValue("ActivityTimeInfo") + "<color=#95A0B1FF>" + activityInfo.duration + "</color>";
            StandardModel.ActiveInfoText = LocalizeUtils.GetActivityDes(pItem.tag);

			bool isMove = true;//是否移动上去:是否有可以领取的列表 true:无 false:有
			int index = 0;
			//遍历活动内容列表
			for(int i = 0; i < pItem.taskList.Count; i++)
			{
				DailyActiveItem eItem = UIBindingHelper.GetItem<DailyActiveItem>(i, StandardModel.ItemList);
				eItem.IsItemOut = true;
				eItem.mActivityType = mActivityType;
				eItem.mIndex = i;
                OARewardTaskCfgItem mconfigItem = pItem.taskList[i];
				eItem.targetType = mconfigItem.targetType;
				// 奖励内容
				SetRewardInfo(eItem, mconfigItem.reward);

				// 进度显示
				RewardTaskState mRewardTaskState = RewardTaskState.Unfinish;
				float num = 0;
				bool IsChina = GameConfig.Region == ServerRegion.CN;
				bool isCharge = mActivityType == ActivityType.DailyCharge || mActivityType == ActivityType.SumCharge;
				// Charge activities use the CNY target in the CN region and the USD target
				// elsewhere; consume activities use the plain targetAmount. For example, SumCharge
				// outside CN with targetAmount_USD 5 shows and divides by 5.
				float targetAmount = isCharge ? (IsChina ? mconfigItem.targetAmount_CNY : mconfigItem.targetAmount_USD) : mconfigItem.targetAmount;
				switch (mActivityType)
				{
					case ActivityType.DailyCharge:
						// The text key also depends on region, matching the currency chosen for
						// targetAmount.
						eItem.Info = string.Format(LanguageManager.GetValue(IsChina ? "ActTarget_DailyCASH" : "ActTarget_DailyCASHGlobal"), targetAmount);
                        mRewardTaskState = ProfileMgr.DailyRechargeRwdProfile.GetActivePeriodTaskState(i);
                        num = ProfileMgr.DailyRechargeRwdProfile.GetActivePeriodTaskCompletedAmount(mconfigItem.targetType);
						break;
					case ActivityType.DailyConsume:
						// Consume text is a prefix, the active language's spacing, and a name
						// built from targetType and the amount.
						eItem.Info = LanguageManager.GetValue("Target_Daily") + LanguageManager.GetActiveLanguageSpace() + LocalizeUtils.GetComSumName(mconfigItem.targetType, targetAmount);
                        mRewardTaskState = ProfileMgr.DailyConsumeRwdProfile.GetActivePeriodTaskState(i);
                        num = ProfileMgr.DailyConsumeRwdProfile.GetActivePeriodTaskCompletedAmount(mconfigItem.targetType);
						break;
					case ActivityType.SumCharge:
						eItem.Info = string.Format(LanguageManager.GetValue(IsChina ? "ActTarget_SumCASH" : "ActTarget_SumCASHGlobal"), targetAmount);
                        mRewardTaskState = ProfileMgr.SumRechargeRwdProfile.GetActivePeriodTaskState(i);
                        num = ProfileMgr.SumRechargeRwdProfile.GetActivePeriodTaskCompletedAmount(mconfigItem.targetType);
						break;
					case ActivityType.SumConsume:
						eItem.Info = LanguageManager.GetValue("Target_Sum") + LanguageManager.GetActiveLanguageSpace() + LocalizeUtils.GetComSumName(mconfigItem.targetType, targetAmount);
                        mRewardTaskState = ProfileMgr.SumConsumeRwdProfile.GetActivePeriodTaskState(i);
                        num = ProfileMgr.SumConsumeRwdProfile.GetActivePeriodTaskCompletedAmount(mconfigItem.targetType);
						break;
					default:
						break;
				}

				// 任务状态
				if(mRewardTaskState == RewardTaskState.CanReceive && isMove)
				{
					index = i;
					isMove = false;
				}

				// mProgress
				eItem.IsPrograssActive = true;
				// Same capping as the fight variant: the label never exceeds the target, but the
				// bar value can exceed 1.
				eItem.PrograssNum = (num > targetAmount ? targetAmount : num) + "/" + targetAmount;
				eItem.PrograssBar = num / targetAmount;

				// mRewardTaskState
				eItem.mRewardTaskState = mRewardTaskState;

				// mBtn
				SetItemBtnState(eItem);
			}

			// 判断下拉
			StartCoroutine(MoveToReward(index));

			// 设置不是item的组件消失
			SetItemActive(pItem.taskList.Count);
		}

		/// <summary>
		/// Each voucher row shows the required inputs as owned/required counts and the produced
		/// outputs. Progress counts the exchanges used against maxExchangeTimes, and the button
		/// reflects whether the player holds every input.
		/// </summary>
		private void SetItemInfo(FestivalExchangePeriod pItem)
		{
            ActivityInfo activityInfo = new ActivityInfo(mActivityType);
            StandardModel.ActivityTime = LanguageManager.GetAddColonValue("ActivityTimeInfo") + "<color=#95A0B1FF>" + activityInfo.duration + "</color>";
            StandardModel.ActiveInfoText = LocalizeUtils.GetActivityDes(pItem.tag);

			// Rotation and Scale are passed by ref to GetRewardIcon; each call overwrites them
			// before they are copied into that box.
			Vector3 Rotation = Vector3.zero;
			Vector3 Scale = Vector3.one;
			bool isMove = true;//是否移动上去:是否有可以领取的列表 true:无 false:有
			int index = 0;
			//遍历活动内容列表
			for(int i = 0; i < pItem.voucherList.Count; i++)
			{
				DailyActiveItem eItem = UIBindingHelper.GetItem<DailyActiveItem>(i, StandardModel.ItemList);
				eItem.IsItemOut = true;
				eItem.mActivityType = mActivityType;
				var mConfigItem = pItem.voucherList[i];
				// Here mIndex holds the voucher id, not the row position.
				eItem.mIndex = mConfigItem.voucherId;
				eItem.IsExchangeActivity = true;
				for(int j = 0; j < mConfigItem.fromRes.Count; j++)
				{
					ExchangeItemBox fItem = UIBindingHelper.GetItem<ExchangeItemBox>(j, eItem.FromItemList);
					fItem.IsBoxOut = true;
					var fromRes = mConfigItem.fromRes[j];
					fItem.rewardId = fromRes.ID;
					fItem.ItemIcon = UIDataUtils.GetRewardIcon(fromRes.ID, ref Rotation, ref Scale, adapter: true);
					// Shows owned against required, so holding 3 of a 5-unit input shows "3/5".
					fItem.ItemNum = ProfileMgr.RepositoryProfile.GetAmount(fromRes.ID) + "/"
									+ fromRes.Amount;
					fItem.ItemScale = Scale;
					fItem.ItemRotation = Rotation;
				}
				// Hides input boxes beyond this voucher's fromRes count in the pooled
				// FromItemList.
				SetBoxActive(mConfigItem.fromRes.Count, eItem);

				for(int f = 0; f < mConfigItem.toRes.Count; f++)
				{
					ExchangeItemBox tItem = UIBindingHelper.GetItem<ExchangeItemBox>(f, eItem.ToItemList);
					tItem.IsBoxOut = true;
					var toRes = mConfigItem.toRes[f];
					tItem.rewardId = toRes.ID;
					tItem.ItemIcon = UIDataUtils.GetRewardIcon(toRes.ID, ref Rotation, ref Scale, adapter: true);
					tItem.ItemNum = toRes.Amount + "";
					tItem.ItemScale = Scale;
					tItem.ItemRotation = Rotation;
                    // Overwritten on every output, so the row ends with the name of the last
                    // output.
                    eItem.toResName = LocalizeUtils.GetResNameByResId(toRes.ID);
				}
				// 缺省的tItem设为不显示
				for(int f = mConfigItem.toRes.Count; f < eItem.ToItemList.Count; f++)
				{
					// Output boxes past toRes.Count are hidden here, as SetBoxActive does only for
					// the input side.
					ExchangeItemBox tItem = UIBindingHelper.GetItem<ExchangeItemBox>(f, eItem.ToItemList);
					tItem.IsBoxOut = false;
				}

				// 任务文本
				eItem.Info = string.Format(LanguageManager.GetValue("CanExchangeTip"), mConfigItem.maxExchangeTimes);

				int voucherId = mConfigItem.voucherId;

				int times = ProfileMgr.FestivalExchangeProfile.GetExchangeTimes(voucherId);

				//mTimes
				eItem.IsPrograssActive = true;
				eItem.PrograssNum = times + "/" + mConfigItem.maxExchangeTimes;
				// Multiplying by 1.0f avoids integer division: 1 of 3 exchanges gives about 0.333
				// instead of 0.
				eItem.PrograssBar = times * 1.0f / mConfigItem.maxExchangeTimes;

				// Once the limit is reached the row counts as Received, whatever the inventory
				// holds.
				if(times >= mConfigItem.maxExchangeTimes)
				{
					eItem.BtnImageChange = "Bottom_Button_List_03";
					eItem.BtnTextChange = LanguageManager.GetValue("Exchanged");
					eItem.mRewardTaskState = RewardTaskState.Received;
				}
				else
				{
					bool canExchange = true;
					foreach(var v in mConfigItem.fromRes)
					{
						// Every input must be covered; the loop stops at the first shortfall, as
						// the result cannot become true again.
						canExchange &= (ProfileMgr.RepositoryProfile.IsEnough(v.ID, v.Amount));
						if(!canExchange)
							break;
					}
					// mBtn
					if(canExchange)
					{
						// An exchangeable row counts as CanReceive and is a scroll target only if
						// it is the first one found.
						eItem.BtnImageChange = "H_BTN_Orange";
						eItem.BtnTextChange = LanguageManager.GetValue("Synthesis");
						eItem.mRewardTaskState = RewardTaskState.CanReceive;
						if(isMove)
						{
							index = i;
							isMove = false;
						}
					}
					else
					{
						eItem.BtnImageChange = "H_BTN_Gray";
						eItem.BtnTextChange = LanguageManager.GetValue("Synthesis");
						eItem.mRewardTaskState = RewardTaskState.Unfinish;
					}
				}
				// IsReceived is true for every state except Received, the same rule
				// SetItemBtnState uses.
				eItem.IsReceived = !(eItem.mRewardTaskState == RewardTaskState.Received);
			}

			// 判断下拉
			StartCoroutine(MoveToReward(index));

			// 设置不是item的组件消失
			SetItemActive(pItem.voucherList.Count);
		}
		/// <summary>
		/// Rows are daily time windows. The description tag comes from ActivityInfo because this
		/// list carries no tag.
		/// </summary>
		private void SetItemInfo(List<DailyPeriodRwdCfgItem> pItemList)
		{
			ActivityInfo activityInfo = new ActivityInfo(mActivityType);
			StandardModel.ActivityTime = LanguageManager.GetAddColonValue("ActivityTimeInfo") + "<color=#95A0B1FF>" + activityInfo.duration + "</color>";
			StandardModel.ActiveInfoText = LocalizeUtils.GetActivityDes(activityInfo.tag);

			// Counts row positions for GetItem and scrolling; eItem.mIndex is set to the config id
			// instead.
			int mIndex = 0;
			bool isMove = true;//是否移动上去:是否有可以领取的列表 true:无 false:有
			int index = 0;
			//遍历活动内容列表
			foreach(var configItem in pItemList)
			{
				DailyActiveItem eItem = UIBindingHelper.GetItem<DailyActiveItem>(mIndex, StandardModel.ItemList);
				eItem.IsItemOut = true;
				eItem.mActivityType = mActivityType;
				eItem.mIndex = configItem.id;
				// 奖励内容
				SetRewardInfo(eItem, configItem.reward);

				// 进度显示
				eItem.IsPrograssActive = false;

				// 目标文本
				string tsms;
				// Minutes within the hour of startOffset, in seconds: 45000 % 3600 = 1800, giving
				// 30; an exact hour gives 0 and shows "00".
				if(configItem.startOffset % 3600 / 60 != 0)
				{
					tsms = (configItem.startOffset % 3600 / 60).ToString();
				}
				else
				{
					tsms = "00";
				}

				string tems;
				// Same minutes step for the window's end, startOffset plus sustain.
				if((configItem.startOffset + configItem.sustain) % 3600 / 60 != 0)
				{
					tems = ((configItem.startOffset + configItem.sustain) % 3600 / 60).ToString();
				}
				else
				{
					tems = "00";
				}

				// Hours are startOffset / 3600 truncated, so 45000 gives "12:30".
				var m = (int)(configItem.startOffset / 3600) + ":" + tsms;

				// The end time uses the same split: 45000 + 3600 = 48600 gives "13:30".
				var n = (int)(configItem.startOffset + configItem.sustain) / 3600 + ":" + tems;

				eItem.Info = string.Format(LanguageManager.GetValue("ActTarget_Online"), m, n);


				// 任务状态
				DailyPeriodRwdState state = ProfileMgr.DailyPeriodRwdProfile.GetPeriodState(configItem.id);
				// Only the first claimable window becomes the scroll target; index holds the row
				// position, not the config id.
				if(state == DailyPeriodRwdState.CanReceive && isMove)
				{
					index = mIndex;
					isMove = false;
				}

				// mBtn
				if(state == DailyPeriodRwdState.CanReceive)
				{
					eItem.BtnImageChange = "H_BTN_Orange";
					eItem.BtnTextChange = LanguageManager.GetValue("CanReceive");
					eItem.mRewardTaskState = RewardTaskState.CanReceive;
				}
				else if(state == DailyPeriodRwdState.Passed)
				{
					// A passed window is treated as Received, so its row is marked with IsReceived
					// false like a claimed one.
					eItem.BtnImageChange = "Bottom_Button_List_03";
					eItem.BtnTextChange = LanguageManager.GetValue("TimeUnavailable");
					eItem.mRewardTaskState = RewardTaskState.Received;
				}
				else if(state == DailyPeriodRwdState.Received)
				{
					eItem.BtnImageChange = "Bottom_Button_List_03";
					eItem.BtnTextChange = LanguageManager.GetValue("AllGet");
					eItem.mRewardTaskState = RewardTaskState.Received;
				}
				else if(state == DailyPeriodRwdState.NotArrive)
				{
					// Windows not yet reached keep the gray style and the Unfinish state.
					eItem.BtnImageChange = "H_BTN_Gray";
					eItem.BtnTextChange = LanguageManager.GetValue("NotTime");
					eItem.mRewardTaskState = RewardTaskState.Unfinish;
				}
				eItem.IsReceived = !(eItem.mRewardTaskState == RewardTaskState.Received);
				mIndex += 1;
			}

			// 判断下拉
			StartCoroutine(MoveToReward(index));

			// 设置不是item的组件消失
			SetItemActive(mIndex);
		}
		/// <summary>
		/// Share activities have a single row. Only its reward source and profile differ between
		/// daily and festival share.
		/// </summary>
		private void SetItemInfo(bool pIsDailyShare)
		{
			// 单个bindinglist的活动信息
			ActivityInfo activityInfo = new ActivityInfo(mActivityType);
			StandardModel.ActivityTime = LanguageManager.GetAddColonValue("ActivityTimeInfo") + "<color=#95A0B1FF>" + activityInfo.duration + "</color>";

			// 单个item活动信息
			DailyActiveItem eItem = UIBindingHelper.GetItem<DailyActiveItem>(0, StandardModel.ItemList);
			eItem.IsItemOut = true;
			eItem.mActivityType = mActivityType;
			// The daily share uses a fixed reward string, and the festival share reads the reward
			// of the period active now.
			eItem.targetType = "S";
			// 奖励内容
			SetRewardInfo(eItem, pIsDailyShare ? "gold:100" : CfgDataCollection.GetFestivalShareCfgData().GetActivePeriod(TimeManager.Inst.ClientTrustyNowTime).reward);
			
            StandardModel.ActiveInfoText = LocalizeUtils.GetActivityDes(activityInfo.tag);

			// 进度显示
			eItem.IsPrograssActive = false;

			// 目标文本
			eItem.Info = string.Format(LanguageManager.GetValue("ActTarget_Share"), 1);

			// 任务状态
			RewardTaskState state = pIsDailyShare ? ProfileMgr.DailyShareProfile.GetActivePeriodTaskState() : ProfileMgr.FestivalShareProfile.GetActivePeriodTaskState();

			// mBtn
			eItem.mRewardTaskState = state;
			// mRewardTaskState is set first because SetItemBtnState derives the button and
			// IsReceived from it.
			SetItemBtnState(eItem);

			// 设置不是item的组件消失
			SetItemActive(1);
		}
		/// <summary>
		/// One row per login day. Rows are compared with the profile's current reward day to decide
		/// the state.
		/// </summary>
		void SetItemInfo(FestivalLoginCfgItem pItem)
		{
			ActivityInfo activityInfo = new ActivityInfo(mActivityType);
			StandardModel.ActivityTime = LanguageManager.GetAddColonValue("ActivityTimeInfo") + "<color=#95A0B1FF>" + activityInfo.duration + "</color>";
			StandardModel.ActiveInfoText = LocalizeUtils.GetActivityDes(pItem.tag);

			double startOffset;
			// Returns the current 1-based reward day; the out value startOffset decides below
			// whether that day's reward is open.
			int activeRewardDayIdx = ProfileMgr.FestivalLoginRwdProfile.GetActiveRewardDayIdx(out startOffset);

			int index = 0;
			var mRewardList = pItem.rewardList;

			for(int i = 0; i < pItem.rewardList.Count; i++)
			{
				DailyActiveItem eItem = UIBindingHelper.GetItem<DailyActiveItem>(i, StandardModel.ItemList);
				eItem.IsItemOut = true;
				eItem.mActivityType = mActivityType;
				// 奖励内容
				SetRewardInfo(eItem, mRewardList[i]);

				// 进度显示
				eItem.IsPrograssActive = false;

				// 目标文本
				var configItem = pItem.rewardList[i];
				// Day numbers are 1-based. With activeRewardDayIdx 3, days 1 and 2 show Received,
				// day 3 depends on startOffset, and day 4 onward show Unfinish.
				int idx = i + 1;
				eItem.mIndex = idx;
				eItem.Info = string.Format(LanguageManager.GetValue("day_" + idx));
				// mBtn
				//已过去的
				if(idx < activeRewardDayIdx)
				{
					eItem.BtnImageChange = "Bottom_Button_List_03";
					eItem.BtnTextChange = LanguageManager.GetValue("AllGet");
					eItem.mRewardTaskState = RewardTaskState.Received;
				}
				//未来时间的
				else if(idx > activeRewardDayIdx)
				{
					eItem.BtnImageChange = "H_BTN_Gray";
					eItem.BtnTextChange = LanguageManager.GetValue("NotTime");
					eItem.mRewardTaskState = RewardTaskState.Unfinish;
				}
				//当时间到达的
				else
				{
					// A startOffset of zero or less makes the current day claimable and its row
					// the scroll target.
					if(startOffset <= 0)
					{
						eItem.BtnImageChange = "H_BTN_Orange";
						eItem.BtnTextChange = LanguageManager.GetValue("CanReceive");
						eItem.mRewardTaskState = RewardTaskState.CanReceive;
						// 任务状态
						index = i;
					}
					else//时间未到的
					{
						eItem.BtnImageChange = "H_BTN_Gray";
						eItem.BtnTextChange = LanguageManager.GetValue("NotTime");
						eItem.mRewardTaskState = RewardTaskState.Unfinish;
					}
				}

				eItem.IsReceived = !(eItem.mRewardTaskState == RewardTaskState.Received);
			}

			// 判断下拉
			StartCoroutine(MoveToReward(index));

			// 设置不是item的组件消失
			SetItemActive(pItem.rewardList.Count);
		}
		/// <summary>
		/// Parses a comma-separated list of id:amount entries, one box per entry: "a:1,b:2" fills
		/// two boxes. Each entry needs a colon, or reading rs[1] throws.
		/// </summary>
		private void SetRewardInfo(DailyActiveItem pDailyActiveItem, string pString)
		{
			// Marks the row as a reward row rather than an exchange row.
			pDailyActiveItem.IsExchangeActivity = false;
			string[] rewardsStr = pString.Split(',');
			Vector3 Rotation = Vector3.zero;
			Vector3 Scale = Vector3.one;
			for(int j = 0; j < rewardsStr.Length; j++)
			{
				ExchangeItemBox itemBox = UIBindingHelper.GetItem<ExchangeItemBox>(j, pDailyActiveItem.FromItemList);
				itemBox.IsBoxOut = true;
				string[] rs = rewardsStr[j].Split(':');
				itemBox.rewardId = rs[0];
				// Rotation and Scale are refilled by each GetRewardIcon call before being copied
				// into the box.
				itemBox.ItemIcon = UIDataUtils.GetRewardIcon(rs[0], ref Rotation, ref Scale, adapter: true);
				itemBox.ItemNum = rs[1];
				itemBox.ItemScale = Scale;
				itemBox.ItemRotation = Rotation;
			}

			SetBoxActive(rewardsStr.Length, pDailyActiveItem);
		}


		private void SetBoxActive(int pCount, DailyActiveItem pDailyActiveItem)
		{
			// Hides, without removing, boxes from pCount on, so a later refresh with more rewards
			// can reuse them.
			for(int f = pCount; f < pDailyActiveItem.FromItemList.Count; f++)
			{
				ExchangeItemBox itemBox = UIBindingHelper.GetItem<ExchangeItemBox>(f, pDailyActiveItem.FromItemList);
				itemBox.IsBoxOut = false;
			}
		}

		/// <summary>
		/// Waits half a second, then sets the scroll position. In Unity's ScrollRect, 1 is the top
		/// and 0 the bottom. With 5 rows and idx 1, maxIdx is 4 and r is 3, giving 0.75. The count
		/// includes hidden pooled rows.
		/// </summary>
		IEnumerator MoveToReward(int idx)
		{
			yield return new WaitForSeconds(0.5f);
			if(rect != null)
			{
				var maxIdx = StandardModel.ItemList.Count - 1;
				var r = maxIdx - idx;
				rect.verticalNormalizedPosition = r * 1.0f / maxIdx;
			}
		}

		private void SetItemBtnState(DailyActiveItem pDailyActiveItem)
		{
			// Unfinish gets blue "ToComplete", CanReceive gets orange, and any other state gets
			// the completed style.
			pDailyActiveItem.IsReceived = !(pDailyActiveItem.mRewardTaskState == RewardTaskState.Received);

			if(pDailyActiveItem.mRewardTaskState == RewardTaskState.Unfinish)
			{
				pDailyActiveItem.BtnImageChange = "H_BTN_Blue";
				pDailyActiveItem.BtnTextChange = LanguageManager.GetValue("ToComplete");
			}
			else if(pDailyActiveItem.mRewardTaskState == RewardTaskState.CanReceive)
			{
				pDailyActiveItem.BtnImageChange = "H_BTN_Orange";
				pDailyActiveItem.BtnTextChange = LanguageManager.GetValue("CanReceive");
			}
			else
			{
				pDailyActiveItem.BtnImageChange = "Bottom_Button_List_03";
				pDailyActiveItem.BtnTextChange = LanguageManager.GetValue("AllGet");
			}
		}


		private void SetItemActive(int pCount)
		{
			// Rows from pCount on are hidden but stay in ItemList, which is why MoveToReward's row
			// count can exceed the visible rows.
			for(int i = pCount; i < StandardModel.ItemList.Count; i++)
			{
				DailyActiveItem eItem = UIBindingHelper.GetItem<DailyActiveItem>(i
					, StandardModel.ItemList);
				eItem.IsItemOut = false;
			}
		}

    }
}
