using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Dravinix;

namespace VelviVo
{
	public class HypermarketPage : AbstractPage<HyperMarketModel>
	{
		/// <summary>
		/// The two arrays run in step: entry i of each belongs to the button at PositionIndex i.
		/// SetShopBtn loops over mPageNameStr's length and reads mBtnName by the same index, so
		/// both must keep the same length.
		/// </summary>
		private string[] mBtnName = {"Diamond", "Package", "Plane", "Painting", "Prop", "VIP", "Exchange", "Give"};
		private string[] mPageNameStr = {"Shop_DiamondPage", "Shop_GiftPage", "Hypermarket_PlanePage", "Hypermarket_CoatPage", "Shop_PropPage", "Shop_VipPage", "Hypermarket_ExchangePage", "Give_PlanePage"};
		/// <summary>
		/// The button shown as active. It is null until the first BtnOnClick, which turns it off
		/// before marking the new one.
		/// </summary>
		private CommonTabBtnContext mLastBtn;

		public ScrollRect scroll;

		public override void OnCreate()
		{
			InitResList();
			// These listeners are added here and removed only in OnDestroy, so RefreshEconomy runs
			// on these messages even between OnDismiss and the next OnBringIn.
			Messenger.AddListener("UserProfileUpdated", RefreshEconomy);
			Messenger.AddListener("MoneyUpdate", RefreshEconomy);

		}

		public override void OnBringIn()
		{
            PageHepler.ActiveCamera3D(false);
			SetShopBtn();

			//若有param则进入对应按钮的页面 
			int index = Param.ContainsKey("Index") ? (int) Param["Index"] : 0;

			// These origins are stored on the model for OnTapReturn; a missing key sets null.
			StandardModel.fromPopPage = Param.ContainsKey("fromPopPage") ? (string)Param["fromPopPage"] : null;
			StandardModel.fromBasePage = Param.ContainsKey("fromBasePage") ? (string)Param["fromBasePage"] : null;

			StandardModel.fromBaseTabPage = Param.ContainsKey("fromBaseTabPage") ? (string)Param["fromBaseTabPage"] : null;

			// The first tab is opened by direct call before OnItemSelect is subscribed, so this
			// call does not depend on the selection event.
			BtnOnClick(StandardModel.BtnList.GetItem(index));
			
			// Added on every bring-in and removed in OnDismiss, so the handler is never attached
			// twice.
			StandardModel.BtnList.OnItemSelect += BtnOnClick;
			// Runs after BtnOnClick, so the marks BtnOnClick just recorded are already counted.
			RefreshMark();
		}

		public override void OnDismiss()
		{
			PageHepler.ActiveCamera3D(true);
			StandardModel.BtnList.OnItemSelect -= BtnOnClick;
			// Cleared so a later bring-in with no parameters falls back to tab 0 and null origins.
			Param.Clear();
		}

		public override void OnDestroy()
		{
			Messenger.RemoveListener("UserProfileUpdated", RefreshEconomy);
			Messenger.RemoveListener("MoneyUpdate", RefreshEconomy);
			base.OnDestroy();
		}

		private void SetShopBtn()
		{
            //按钮名字
            for (int i = 0; i < mPageNameStr.Length; i++)
            {
				var item = mBtnName[i];
                var btn = UIBinding.UIBindingHelper.GetItem(i, StandardModel.BtnList);
                // The language key is "Store_" plus the button name; for example i = 2 gives
                // "Store_Plane".
                btn.BtnName = LanguageManager.GetValue("Store_" + item);
            }
		}

		private void RefreshMark()
		{
			for(int i = 0, iMax = StandardModel.BtnList.Count;i<iMax;i++)
			{
				var mark = false;
				var btn = StandardModel.BtnList.GetItem(i);
				// Positions 5 (VIP) and 6 (Exchange) have no case, so their mark stays false.
				switch (btn.PositionIndex)
				{
					case 0:
						// && binds tighter than ||, so the mark shows if the monthly card can be
						// received, or if a diamond offer exists and period mark 1 is unclicked.
						mark = ProfileMgr.IAPRecordProfile.CanReceiveMonthlyCard() ||
							MonoSingleton<UIMark.MarkManager>.Inst.HasDiamondOffer() && !MonoSingleton<UIMark.MarkManager>.Inst.CheckIfMarkClicked_Period("StoreDiamondOffer", 1);
						break;
					case 1:
						var festivalGiftList = CfgDataCollection.GetIAPFestivalGiftCfgData(true).GetActiveFestivalGift();
						// The festival's id is the period key; BtnOnClick case 1 stores the same
						// id when the tab is opened.
						if (festivalGiftList != null && !MonoSingleton<UIMark.MarkManager>.Inst.CheckIfMarkClicked_Period("StoreFestival", festivalGiftList.id))
						{
							mark = true;
						}

						// Each later check runs only while mark is still false, so the first
						// condition that is true decides.
						if (!mark && ProfileMgr.IAPRecordProfile.HasNovicePack() && !MonoSingleton<UIMark.MarkManager>.Inst.CheckIfMarkClicked("Store", "Novice"))
						{
							mark = true;
						}

						// The week number and, below, the day of year must be worked out the same
						// way as in BtnOnClick case 1, since both read and write these period
						// keys.
						var week = MonoSingleton<TimeManager>.Inst.WeekOfYear(MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime);
						if (!mark && ProfileMgr.IAPRecordProfile.HasWeekendOffer() && !MonoSingleton<UIMark.MarkManager>.Inst.CheckIfMarkClicked_Period("StoreWeek", week))
						{
							mark = true;
						}

                        int day = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime.DayOfYear;
                        if (!mark && ProfileMgr.IAPRecordProfile.CanReceiveDailyOffer() && !MonoSingleton<UIMark.MarkManager>.Inst.CheckIfMarkClicked_Period("StoreDaily", day))
                        {
                            mark = true;   
                        }
                        break;
					case 2:
						if (!MonoSingleton<UIMark.MarkManager>.Inst.CheckIfMarkClicked("Store", "Plane"))
						{
							var currentPushList = ProfileMgr.PushPlaneProfile.GetCurrentPushPlanes();
							// The loop does not break, but any pushed plane with status 1 is
							// enough to set the mark.
							for (int j = 0, jMax = currentPushList.Count; j < jMax; j++)
							{
								int status = ProfileMgr.PushPlaneProfile.GetPlanePushStatus(currentPushList[j]);
								if (status == 1)
								{
									mark = true;
								}
							}
						}

						if (!mark && ProfileMgr.PushPlaneProfile.HasNewPushPlane())
						{
							mark = true;
						}
						break;
					case 3:
						mark = MonoSingleton<UIMark.MarkManager>.Inst.HasNewCoatStore();
						break;
					case 4:
                        mark = MonoSingleton<UIMark.MarkManager>.Inst.HasNewPropStore();
						break;
					case 7:
						// Give shows a dot only when that feature is unlocked and its store mark
						// is unclicked.
						mark = GameFuncMgr.IsGiveUnlocked && !MonoSingleton<UIMark.MarkManager>.Inst.CheckIfMarkClicked("Store", "Give");
						break;
				}
				btn.MarkVisible = mark;
			}
		}

		//点击主页面切换按钮
		void BtnOnClick(UIBinding.ItemContext pItem)
		{
            var item = pItem as CommonTabBtnContext;
            if (item == null)
            {
                return;
            }

            StandardModel.SelectedIndex = item.PositionIndex;
            // The last position is Give. It also resets SubIndex to 1, which matches
            // Give_PlanePage in mPageNameStr.
            if (item.PositionIndex == mPageNameStr.Length - 1)
            {
                StandardModel.SubIndex = 1;
            }
            // This must come after SelectedIndex is set, because RefreshResList reads it to pick
            // the visible resources.
            RefreshResList();
            ShowTabPage(mPageNameStr[item.PositionIndex]);
           
            if (mLastBtn != null)
            {
                mLastBtn.BtnActive = false;
            }

            item.BtnActive = true;
            mLastBtn = item;

            //标签点击和代码触发互斥
            StandardModel.BtnList.SelectedItem = null;
            //算红点
            switch (item.PositionIndex)
            {
                case 0:
                    if (MonoSingleton<UIMark.MarkManager>.Inst.HasDiamondOffer())
                    {
                        MonoSingleton<UIMark.MarkManager>.Inst.SetPeriodData("StoreDiamondOffer", 1);
                    }
                    break;
                case 1:
                    var festivalGiftList = CfgDataCollection.GetIAPFestivalGiftCfgData(true).GetActiveFestivalGift();
                    if (festivalGiftList != null)
                    {
                        MonoSingleton<UIMark.MarkManager>.Inst.SetPeriodData("StoreFestival", festivalGiftList.id);
                    }

                    if (ProfileMgr.IAPRecordProfile.HasNovicePack())
                    {
                        MonoSingleton<UIMark.MarkManager>.Inst.SetMarkClicked("Store", "Novice");
                    }

                    if (ProfileMgr.IAPRecordProfile.HasWeekendOffer())
                    {
                        var week = MonoSingleton<TimeManager>.Inst.WeekOfYear(MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime);
                        MonoSingleton<UIMark.MarkManager>.Inst.SetPeriodData("StoreWeek", week);
                    }

                    if (ProfileMgr.IAPRecordProfile.CanReceiveDailyOffer())
                    {
                        var day = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime.DayOfYear;
                        MonoSingleton<UIMark.MarkManager>.Inst.SetPeriodData("StoreDaily", day);
                    }
                    break;
                case 2:
                    ProfileMgr.PushPlaneProfile.CheckNewPushPlane();
                    MonoSingleton<UIMark.MarkManager>.Inst.SetMarkClicked("Store", "Plane");
                    break;
                case 3:
                    MonoSingleton<UIMark.MarkManager>.Inst.StoreCoat();
                    break;
                case 4:
                    MonoSingleton<UIMark.MarkManager>.Inst.StoreProp();
                    break;
                case 7:
                    MonoSingleton<UIMark.MarkManager>.Inst.SetMarkClicked("Store", "Give");
                    break;
            }

            //已经点了要隐藏
            if (item.PositionIndex <= 0)
            {
                item.MarkVisible = ProfileMgr.IAPRecordProfile.CanReceiveMonthlyCard();
            }
            else
            {
                item.MarkVisible = false;
            }
        }

		private void InitResList()
		{
			// All eight resource entries are built once in this order, and RefreshResList later
			// only shows or hides them by type.
			List<string> resList = new List<string>() { "diamond", "gold", "coinF", "darkCrystal", "powerCrystal", "powerShard", "powerFragment", "keyC"};
			var count = resList.Count;
			
			for (int i = 0; i < count; i++)
			{
				var res = UIBinding.UIBindingHelper.GetItem(i, StandardModel.ResList);
				res.Init(resList[i], true);
				res.inHypermarket = true;
				res.Refresh();
			}

		}

		private void RefreshResList()
		{
			// Diamond and gold always show. Exchange (6) adds five more types and Give (7) adds
			// coinF. For example, SelectedIndex 7 leaves diamond, gold and coinF active and the
			// other five inactive.
			List<string> resList = new List<string>() { "diamond", "gold" };
			if (StandardModel.SelectedIndex == 6)
			{
				resList.AddRange(new List<string>() { "darkCrystal", "powerCrystal", "powerShard", "powerFragment", "keyC" });
			}
			else if (StandardModel.SelectedIndex == 7)
			{
				resList.Add("coinF");
			}

			for (int i = 0, iMax = StandardModel.ResList.Count; i < iMax; i++)
			{
				var res = StandardModel.ResList.GetItem(i);
				if (resList.Contains(res.resType))
				{
					// Only entries that will be shown are refreshed here.
					res.Refresh();
					res.Active = true;
				}
				else
				{
					res.Active = false;
				}

			}
		}

		private void RefreshEconomy()
		{
			// Every entry is refreshed, hidden ones included, and the tab marks are then worked
			// out again.
			for (int i = 0, iMax = StandardModel.ResList.Count; i < iMax; i++)
			{
				var res = StandardModel.ResList.GetItem(i);
				res.Refresh();
			}
			RefreshMark();
		}
		public void RedircetToSubPage(int pageIndex)
		{
			// The index is clamped to the button range; with 8 buttons, 10 becomes 7 and -1
			// becomes 0.
			BtnOnClick(StandardModel.BtnList.GetItem(Mathf.Clamp(pageIndex, 0, StandardModel.BtnList.Count - 1)));
		}
	}
}
