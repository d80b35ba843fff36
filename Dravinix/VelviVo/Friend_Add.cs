/*
 * Drives the add-friend tab, which fills one result list either from a name search or from
 * recommendations. Messenger events registered in OnCreate and removed in OnDestroy signal new
 * search, recommend or my-apply data in the friend profile; the page then rebuilds the list
 * through RefreshList_Coroutine, or hides every slot when nothing came back. CanAddBatch is
 * recomputed after each rebuild, so batch applying is offered only while a visible entry can still
 * be applied to. Tapping recommend starts a one-second countdown that blocks repeat recommends and
 * batch adds until it ends.
 */
using UIBinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
	using Dravinix;
	public class Friend_Add : AbstractPage
	{
		public string SearchTxt
		{
			get { return _privateSearchTxtProperty.GetValue(); }
			set { _privateSearchTxtProperty.SetValue(value, false); }
		}

		public string RecommendTxt
		{
			get { return _privateRecommendTxtProperty.GetValue(); }
			set { _privateRecommendTxtProperty.SetValue(value, false); }
		}

		public string NoResultTip
		{
			get { return _privateNoResultTipProperty.GetValue(); }
			set { _privateNoResultTipProperty.SetValue(value, false); }
		}

		public bool IsRecommending
		{
			get { return _privateIsRecommendingProperty.GetValue(); }
			set { _privateIsRecommendingProperty.SetValue(value, false); }
		}

		public bool CanAddBatch
		{
			get { return _privateCanAddBatchProperty.GetValue(); }
			set { _privateCanAddBatchProperty.SetValue(value, false); }
		}

		public bool NoResult
		{
			get { return _privateNoResultProperty.GetValue(); }
			set { _privateNoResultProperty.SetValue(value, false); }
		}

		public Collection<FriendAddContext> ResultList
		{
			get { return _privateResultList; }
		}

		public ScrollRect scroll;
		public InputField input;
		/// <summary>
		/// Countdown seconds left on the recommend button; 5 means idle, and any lower value means
		/// RecommendFriendCountdown is still ticking.
		/// </summary>
		public int recommendCountdownTime = 5;
		private List<PlayerFriendInfo> list = new List<PlayerFriendInfo>();
		private List<PlayerFriendInfo> recommendList = new List<PlayerFriendInfo>();
		/// <summary>
		/// Set by the first recommend update; until then OnBringIn has no recommend data to redraw.
		/// </summary>
		private bool hasFirstRecommend;

		#region life cycle

		public override void OnCreate()
		{
			ProfileMgr.FriendSysProfile.TryFirstRequestRecommend();
			Messenger.AddListener("FriendRecommendUpdate", RefreshRecommend);
			Messenger.AddListener("FriendSearchResultUpdate", RefreshSearchResult);
			Messenger.AddListener("FriendMyApplyListUpdate", OnFriendMyApplyListUpdate);
		}

		public override void OnBringIn()
		{
			// Resets the button text only while no countdown is running, so bringing the page back
			// mid-countdown leaves the remaining seconds shown.
			if (recommendCountdownTime >= 5)
			{
				IsRecommending = false;
				RecommendTxt = LanguageManager.GetValue("Recommend");
			}

			SearchTxt = string.Empty;

			if (scroll != null)
			{
				scroll.onValueChanged.AddListener(OnScrollMove);
				scroll.verticalNormalizedPosition = 1;
			}

			if (input != null)
			{
				input.onEndEdit.AddListener(OnEndEdit);
			}

			if (hasFirstRecommend)
			{
				RefreshRecommend();
			}
		}

		public override void OnDismiss()
		{
			if (scroll != null)
			{
				scroll.onValueChanged.RemoveAllListeners();
			}

			if (input != null)
			{
				input.onEndEdit.RemoveAllListeners();
			}

			StopAllCoroutines();
			if (MonoSingletonAC<BubbleManager>.Exist())
			{
				MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
			}

			base.OnDismiss();
		}

		public override void OnDestroy()
		{
			Messenger.RemoveListener("FriendRecommendUpdate", RefreshRecommend);
			Messenger.RemoveListener("FriendSearchResultUpdate", RefreshSearchResult);
			Messenger.RemoveListener("FriendMyApplyListUpdate", OnFriendMyApplyListUpdate);
			base.OnDestroy();
		}

		#endregion

		#region 更新界面数据

		void RefreshRecommend()
		{
			if (!hasFirstRecommend)
			{
				hasFirstRecommend = true;
			}

			// Stops any pending list rebuild so an older result set cannot overwrite this one;
			// RefreshSearchResult does the same.
			StopAllCoroutines();
			recommendList = ProfileMgr.FriendSysProfile.GetRecommendList();
			NoResult = recommendList.Count <= 0;
			NoResultTip = LanguageManager.GetValue("NoRecommendPlayer");
			if (!NoResult)
			{
				StartCoroutine(RefreshList_Coroutine(recommendList));
			}
			else
			{
				HideAllResults();
			}
		}

		private void OnFriendMyApplyListUpdate()
		{
			RefreshCanAddBatch();
		}

		void RefreshSearchResult()
		{
			StopAllCoroutines();

			list = ProfileMgr.FriendSysProfile.GetSearchResultList();
			NoResult = list.Count <= 0;
			NoResultTip = LanguageManager.GetValue("NoSearchFriendMsg");
			if (!NoResult)
			{
				StartCoroutine(RefreshList_Coroutine(list));
			}
			else
			{
				HideAllResults();
			}
		}

		private void HideAllResults()
		{
			for (int i = 0; i < ResultList.Count; i++)
			{
				ResultList.GetItem(i).Visible = false;
			}

			// With every slot hidden, this always leaves CanAddBatch false.
			RefreshCanAddBatch();
		}

		#endregion

		/// <summary>
		/// Returns true when p1 has fewer common friends than p2, or, on a tie, when p1's Exp is
		/// farther from the player's own Exp. For own Exp 100, p1 Exp 130 and p2 Exp 90 with equal
		/// common friends, the distances are 30 and 10, so it returns true.
		/// </summary>
		private bool Comparison(PlayerFriendInfo p1, PlayerFriendInfo p2)
		{
			if (p1.commonFriendCount != p2.commonFriendCount)
			{
				return p1.commonFriendCount < p2.commonFriendCount;
			}

			var level = (int)Singleton<UserProfile>.Inst.Exp;
			var p1Diff = Mathf.Abs(p1.Exp - level);
			var p2Diff = Mathf.Abs(p2.Exp - level);
			return p1Diff > p2Diff;
		}

		/// <summary>
		/// Fills result slots in sorted order and hides the leftovers; since it has no yield
		/// return, it runs to its end inside the StartCoroutine call.
		/// </summary>
		private System.Collections.IEnumerator RefreshList_Coroutine(List<PlayerFriendInfo> reaList)
		{
			if (reaList.Count <= 0)
			{
				yield break;
			}

			Sort.QuikSort(reaList, Comparison);

			int maxCount = reaList.Count;

			#region NEW CODE

			var idList = new List<int>();
			// itemIndex counts only the slots actually filled, so skipping the player's own entry
			// leaves no gap in the list.
			int itemIndex = 0;
			for (int i = 0; i < reaList.Count; i++)
			{
				PlayerFriendInfo info = reaList[i];
				if (info.id == Singleton<UserProfile>.Inst.id)
				{
					//不会推荐自己所以减减
					maxCount--;
				}
				else
				{
					var context = UIBindingHelper.GetItem<FriendAddContext>(itemIndex, ResultList);
					context.playerId = info.id;
					idList.Add(info.id);
					context.BgIcon = Dravinix.UIDataUtils.GetListItemBgIcon(itemIndex, false);
					context.Alias = info.UserAlias;
					context.Avatar = info.Avatar;
					context.HasTeam = info.TeamId > 0;
					context.TeamName = info.TeamName;
					context.TeamAvatar = info.TeamAvatar + string.Empty;
					context.Medal = info.Medal;
					SetRecommendReason(context, info);
					// An entry can be applied to only if it is neither a friend already nor
					// already applied to by the player.
					if (ProfileMgr.FriendSysProfile.IsFriend(info.id))
					{
						context.CanApply = false;
						context.ApplyResult = LanguageManager.GetValue("AlreadyFriend");
					}
					else if (ProfileMgr.FriendSysProfile.IsMeApplyFriend(info.id))
					{
						context.CanApply = false;
						context.ApplyResult = "<color=#06E0FFFF>" + LanguageManager.GetValue("ApplyAlready") + "</color>";
					}
					else
					{
						context.CanApply = true;
						context.ApplyResult = string.Empty;
					}

					context.Visible = true;
					itemIndex++;
				}
			}

			var len = ResultList.Count;
			if (maxCount < len)
			{
				// maxCount is the number of filled slots; for example, four entries that include
				// the player give maxCount 3 and fill slots 0 to 2, so with six slots present,
				// slots 3 to 5 are hidden.
				for (int i = maxCount; i < ResultList.Count; i++)
				{
					var context = ResultList.GetItem(i);
					context.Visible = false;
				}
			}

			RefreshCanAddBatch();
			yield break;
			#endregion
		}

		private void SetRecommendReason(FriendAddContext model, PlayerFriendInfo info)
		{
			var lvl = (int)Singleton<UserProfile>.Inst.Level;
			// Common friends take priority; otherwise levels are compared, so own level 20 and
			// other level 24 differ by 4 and show ClosePower, while level 26 differs by 6 and
			// shows nothing.
			if (info.commonFriendCount > 0)
			{
				model.RecommendReason = LanguageManager.GetValue("CommonFriend", info.commonFriendCount);
			}
			else
			{
				var lvl2 = CfgDataCollection.GetExpCfgData(true).GetLevel(info.Exp);
				model.RecommendReason = Mathf.Abs(lvl2 - lvl) <= 5 ? LanguageManager.GetValue("ClosePower") : string.Empty;
			}
		}

		private void OnEndEdit(string txt)
		{
			// Newlines are removed before illegal symbols are filtered, and the cleaned text
			// replaces what was typed.
			txt = InputFilter.RemoveNewline(txt);
			SearchTxt = InputFilter.Filter(txt, InputFilterType.ILLEGAL_SYMBOL);
		}

		private void OnScrollMove(Vector2 vec)
		{
			var page = PageMgr.GetPage("ViewPlayerBubble");
			// Scrolling closes the player bubble only if that page exists and is shown.
			if (page != null && page.Shown)
			{
				MonoSingletonAC<BubbleManager>.Inst.Hide("ViewPlayerBubble");
			}
		}

		#region 按钮响应

		void RecommendFriendCountdown()
		{
			// Called once per second from OnTapRecommend, starting at once: from 5 it shows 5, 4,
			// 3, 2, 1 over the first five calls, and the sixth call resets to 5, restores the
			// label and stops the repeat.
			if (recommendCountdownTime <= 0)
			{
				IsRecommending = false;
				RecommendTxt = LanguageManager.GetValue("Recommend");
				recommendCountdownTime = 5;
				CancelInvoke("RecommendFriendCountdown");
				return;
			}

			RecommendTxt = TimeFormatter.FormatTime(recommendCountdownTime, TimeFormatter.TimeUnitType.t1);
			recommendCountdownTime--;
		}

		public void OnTapSearch()
		{
			if (string.IsNullOrEmpty(SearchTxt))
			{
				MonoSingleton<TipsMar>.Inst.Create("InputPlayerNameTip", TipsType.Warning);
				return;
			}

			ProfileMgr.FriendSysProfile.RequestSearch(SearchTxt);
			// The field is cleared right after sending; the results are drawn by
			// RefreshSearchResult, not here.
			SearchTxt = string.Empty;
		}

		public void OnTapRecommend()
		{
			if (IsRecommending)
			{
				return;
			}

			IsRecommending = true;
			SearchTxt = string.Empty;
			// Stops any pending list rebuild before the recommend request is sent.
			StopAllCoroutines();
			InvokeRepeating("RecommendFriendCountdown", 0, 1);
			ProfileMgr.FriendSysProfile.RequestRecommend();
		}

		public void OnTapAddBatch()
		{
			if (IsRecommending)
			{
				return;
			}

			var list = new List<int>();
			for (int i = 0, imax = ResultList.Count; i < imax; i++)
			{
				var model = ResultList.GetItem(i);
				// Only visible entries still open to apply are sent, and CanAddBatch is cleared
				// even when none were found.
				if (model.Visible && model.CanApply)
				{
					list.Add(model.playerId);
				}
			}

			if (list.Count > 0)
			{
				ProfileMgr.FriendSysProfile.ApplyForFriendBatch(list);
			}

			CanAddBatch = false;
		}

		/// <summary>
		/// Marks the same visible, applicable entries that OnTapAddBatch sent as already applied.
		/// </summary>
		public void OnAddBatchSuccess()
		{
			for (int i = 0, imax = ResultList.Count; i < imax; i++)
			{
				var model = ResultList.GetItem(i);
				if (model.Visible && model.CanApply)
				{
					model.CanApply = false;
					model.ApplyResult = "<color=#06E0FFFF>" + LanguageManager.GetValue("ApplyAlready") + "</color>";
				}
			}
		}

		private void RefreshCanAddBatch()
		{
			var result = false;
			for (int i = 0; i < ResultList.Count; i++)
			{
				var model = ResultList.GetItem(i);
				if (model.Visible)
				{
					if (model.CanApply)
					{
						result = true;
						break;
					}
				}
			}

			CanAddBatch = result;
		}
		#endregion

		private readonly Property<string> _privateSearchTxtProperty = new Property<string>();
		private readonly Property<string> _privateRecommendTxtProperty = new Property<string>();
		private readonly Property<string> _privateNoResultTipProperty = new Property<string>();
		private readonly BoolProperty _privateIsRecommendingProperty = new BoolProperty();
		private readonly BoolProperty _privateCanAddBatchProperty = new BoolProperty();
		private readonly BoolProperty _privateNoResultProperty = new BoolProperty();
		private readonly Collection<FriendAddContext> _privateResultList = new Collection<FriendAddContext>();
	}
}
