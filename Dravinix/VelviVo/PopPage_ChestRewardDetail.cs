/*
 * Shows every reward of one lucky chest as a list of LuckyRewardContext cells. OnBringIn takes the
 * chest id from Param (default 2), sets the title, scrolls to the top and starts a coroutine that
 * fills RewardList. The coroutine writes planes first, then the other rewards, and spreads the
 * work over several frames. Cells left over from an earlier, longer fill are deactivated.
 * OnDismiss stops any unfinished fill and hides the last bubble before the base dismissal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace VelviVo
{
	using Dravinix;
	public class PopPage_ChestRewardDetail : AbstractPage
	{
		private readonly global::UIBinding.Property<global::System.String> _privateTitleProperty;

		public global::System.String Title
		{
			get
			{
				if (__Hotfix0_get_Title != null)
				{
					return __Hotfix0_get_Title.__Gen_Delegate_Imp59(this);
				}

				return _privateTitleProperty.GetValue();
			}
			set
			{
				if (__Hotfix0_set_Title != null)
				{
					__Hotfix0_set_Title.__Gen_Delegate_Imp60(this, value);
					return;
				}

				_privateTitleProperty.SetValue(value, false);
			}
		}

		/// <summary>
		/// Items are reused by index across openings and never removed; surplus cells are only
		/// switched inactive.
		/// </summary>
		private readonly global::UIBinding.Collection<global::VelviVo.LuckyRewardContext> _privateRewardList;

		public global::UIBinding.Collection<global::VelviVo.LuckyRewardContext> RewardList
		{
			get
			{
				if (__Hotfix0_get_RewardList != null)
				{
					return __Hotfix0_get_RewardList.__Gen_Delegate_Imp325(this);
				}

				return _privateRewardList;
			}
		}

		/// <summary>
		/// Written in OnBringIn before the coroutine starts, and read by the coroutine to pick the
		/// chest's config.
		/// </summary>
		private int chestId;
		public ScrollRect scroll;

		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_get_Title;
		private static DelegateBridge __Hotfix0_set_Title;
		private static DelegateBridge __Hotfix0_get_RewardList;
		private static DelegateBridge __Hotfix0_OnCreate;
		private static DelegateBridge __Hotfix0_OnBringIn;
		private static DelegateBridge __Hotfix0_OnDismiss;
		private static DelegateBridge __Hotfix0_RefreshList_Coroutine;
		private static DelegateBridge __Hotfix0_OnTapClose;

		public PopPage_ChestRewardDetail()
		{
			_privateTitleProperty = new global::UIBinding.Property<System.String>();
			_privateRewardList = new global::UIBinding.Collection<global::VelviVo.LuckyRewardContext>();

			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
			}
		}

		public override void OnCreate()
		{
			if (__Hotfix0_OnCreate != null)
			{
				__Hotfix0_OnCreate.__Gen_Delegate_Imp70(this);
				return;
			}
		}

		public override void OnBringIn()
		{
			if (__Hotfix0_OnBringIn != null)
			{
				__Hotfix0_OnBringIn.__Gen_Delegate_Imp70(this);
				return;
			}

			// An "id" entry must box an int, or the cast throws.
			this.chestId = this.Param.ContainsKey("id") ? ((int)this.Param["id"]) : 2;
			this.Title = LocalizeUtils.GetLuckyChestName(this.chestId);
			if (this.scroll != null)
			{
				// 1 places the vertical scroll at the top.
				this.scroll.verticalNormalizedPosition = 1;
			}
			this.StartCoroutine(this.RefreshList_Coroutine());
		}

		public override void OnDismiss()
		{
			if (__Hotfix0_OnDismiss != null)
			{
				__Hotfix0_OnDismiss.__Gen_Delegate_Imp70(this);
				return;
			}

			// Stops a fill still in progress so it cannot keep writing cells after the page is
			// dismissed.
			this.StopAllCoroutines();
			if (MonoSingletonAC<BubbleManager>.Exist())
			{
				MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
			}

			base.OnDismiss();
		}

		private IEnumerator RefreshList_Coroutine()
		{
			if (__Hotfix0_RefreshList_Coroutine != null)
			{
				return __Hotfix0_RefreshList_Coroutine.__Gen_Delegate_Imp169(this);
			}

			// Only builds the enumerator; the caller's StartCoroutine drives it.
			return this.RefreshListRoutine();
		}

		private IEnumerator RefreshListRoutine()
		{
			var planeList = CfgDataCollection.GetLuckyChestCfgData(true).GetAllRewardPlaneList(this.chestId);
			var index = 0;
			int maxCount = planeList.Count;
			// Every plane cell gets zero rotation and unit scale. The same variables are then
			// passed by ref to GetRewardIcon for the other rewards, so that call can replace them
			// cell by cell.
			var rotation = Vector3.zero;
			var scale = Vector3.one;
			while (index < maxCount)
			{
				var planeId = planeList[index];
				var item = UIBindingHelper.GetItem<LuckyRewardContext>(index, this.RewardList);
				item.resId = "FJ_" + planeId;
				item.Icon = UIDataUtils.GetPlaneSamllSprite(planeId);
				item.IsPlane = true;
				var category = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(planeId);
				item.CatIcon = UIDataUtils.GetPlaneCategoryIcon(category, true);
				item.IconEuler = rotation;
				item.IconScale = scale;
				item.Amt = 1;
				item.Active = true;
				item.BgIcon = "Item_Box_2";
				index++;
			}
			// Waits one frame after all planes are written.
			yield return null;

			var otherRewardStrs = CfgDataCollection.GetLuckyChestCfgData(true).GetAllRewardOtherList(this.chestId);
			var otherRewardStrsCount = otherRewardStrs.Count;
			// index continues from maxCount, so other rewards follow the planes. With 3 planes and
			// 4 other rewards, cells 3 to 6 read otherRewardStrs[0] to [3].
			for (; index < otherRewardStrsCount + maxCount; index++)
			{
				// Each entry is "resource:amount". For "abc:25" the cell gets resId "abc" and Amt
				// 25; a missing or non-numeric amount throws.
				var otherRewardStr = otherRewardStrs[index - maxCount].Split(':');
				var amt = int.Parse(otherRewardStr[1]);
				var resourceId = otherRewardStr[0];
				var item = UIBindingHelper.GetItem<LuckyRewardContext>(index, this.RewardList);
				item.resId = resourceId;
				item.Icon = UIDataUtils.GetRewardIcon(resourceId, ref rotation, ref scale, 0, true);
				item.IsPlane = false;
				item.IconEuler = rotation;
				item.IconScale = scale;
				item.Amt = amt;
				item.BgIcon = "Item_Box";
				item.Active = true;
				// Yields after cells 9, 19, 29 and so on, which limits each frame to at most ten
				// cells.
				if ((index + 1) % 10 == 0)
				{
					yield return null;
				}
			}

			// Hides cells from an earlier, longer list. If the last fill used 12 cells and this
			// one uses 7, cells 7 to 11 become inactive.
			if (index < this.RewardList.Count)
			{
				for (int i = index; i < this.RewardList.Count; i++)
				{
					var item = this.RewardList.GetItem(i);
					item.Active = false;
				}
			}
		}

		/// <summary>
		/// Bound to the close control; it hides the page.
		/// </summary>
		public void OnTapClose()
		{
			if (__Hotfix0_OnTapClose != null)
			{
				__Hotfix0_OnTapClose.__Gen_Delegate_Imp70(this);
				return;
			}

			this.Hide();
		}
	}
}
