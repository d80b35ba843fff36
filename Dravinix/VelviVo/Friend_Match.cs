/*
 * Shows the players from recent matches as FriendAddContext rows, each with a recommendation
 * reason and an apply state. The list is drawn from whatever the friend profile holds, and it
 * redraws on each FriendMatchUpdate message. A fresh recent-match request is sent only on the
 * first bring-in of this page instance. Sorting, row filling and the empty flag follow the same
 * coroutine path as the other friend pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIBinding;
using XLua;


namespace VelviVo
{
	using Dravinix;
	public class Friend_Match : AbstractPage
	{
		#region 数据绑定属性
		private readonly UIBinding.BoolProperty _privateNoMatchProperty = new UIBinding.BoolProperty();

		public bool NoMatch
		{
			get
			{
				return _privateNoMatchProperty.GetValue();
			}
			set
			{
				_privateNoMatchProperty.SetValue(value);
			}
		}
		#endregion

		#region Components
		public ScrollRect scroll;

		#endregion

		#region 数据绑定集合
		private readonly UIBinding.Collection<FriendAddContext> _privateMatchList = new UIBinding.Collection<FriendAddContext>();

		public UIBinding.Collection<FriendAddContext> MatchList
		{
			get
			{
				return _privateMatchList;
			}
		}
		#endregion

		#region Fields
		/// <summary>
		/// Set on the first OnBringIn and never cleared, so RequestRecentMatchList is called at
		/// most once per page instance.
		/// </summary>
		private bool isRequestRecentMatchList;
		#endregion

		#region Methods

		public override void OnCreate()
		{
		}

		public override void OnBringIn()
		{
			// Refresh runs before the request, so the first draw uses the list GetRecentMatchList
			// already holds; the listener added next redraws when FriendMatchUpdate is sent.
			Refresh();
			Messenger.AddListener("FriendMatchUpdate", Refresh);
			if (scroll != null)
			{
				scroll.onValueChanged.AddListener(OnScrollMove);
				scroll.verticalNormalizedPosition = 1;
			}
			if (!isRequestRecentMatchList)
			{
				isRequestRecentMatchList = true;
				ProfileMgr.FriendSysProfile.RequestRecentMatchList();
			}
		}

		public override void OnDismiss()
		{
			if (scroll != null)
			{
				scroll.onValueChanged.RemoveAllListeners();
			}
			Messenger.RemoveListener("FriendMatchUpdate", Refresh);
			this.StopAllCoroutines();
			if (MonoSingletonAC<BubbleManager>.Exist())
			{
				MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
			}
			base.OnDismiss();
		}

		void Refresh()
		{
			this.StopAllCoroutines();
			StartCoroutine(RefreshList_Coroutine());
		}

		bool Comparison(PlayerFriendInfo p1, PlayerFriendInfo p2)
		{
			return p1.Medal < p2.Medal;
		}

		IEnumerator RefreshList_Coroutine()
		{
			var datalist = ProfileMgr.FriendSysProfile.GetRecentMatchList();
			Sort.QuikSort(datalist, Comparison);
			int len = datalist.Count;
			List<int> ids = new List<int>();
			for (int i = 0; i < len; i++)
			{
				var item = UIBindingHelper.GetItem(i, MatchList);
				var data = datalist[i];
				item.playerId = data.id;
				ids.Add(data.id);
				item.BgIcon = UIDataUtils.GetListItemBgIcon(i);
				item.Alias = data.UserAlias;
				item.Avatar = data.Avatar;
				item.HasTeam = data.TeamId > 0;
				item.TeamName = data.TeamName;
				item.TeamAvatar = data.TeamAvatar + string.Empty;
				item.Medal = data.Medal;
				if (data.commonFriendCount > 0)
				{
					// The key is the count joined to the text; for example, 3 common friends looks
					// up "3CommonFriend".
					item.RecommendReason = LanguageManager.GetValue(data.commonFriendCount + "CommonFriend");
				}
				else if (Mathf.Abs(data.Medal - Singleton<UserProfile>.Inst.VSPoint) < 5)
				{
					// Checked only when there are no common friends: a Medal of 120 against a
					// VSPoint of 123 differs by 3 and picks ClosePower, while 125 differs by 5 and
					// falls through to CloseTime.
					item.RecommendReason = LanguageManager.GetValue("ClosePower");
				}
				else
				{
					item.RecommendReason = LanguageManager.GetValue("CloseTime");
				}
				// The friend check comes first, so an existing friend shows AlreadyFriend even if
				// an application to them is also pending.
				if (ProfileMgr.FriendSysProfile.IsFriend(data.id))
				{
					item.CanApply = false;
					item.ApplyResult = LanguageManager.GetValue("AlreadyFriend");
				}
				else if (ProfileMgr.FriendSysProfile.IsMeApplyFriend(data.id))
				{
					item.CanApply = false;
					// Wraps the localized text in a rich-text color tag for display.
					item.ApplyResult = "<color=#06E0FFFF>" + LanguageManager.GetValue("ApplyAlready") + "</color>";
				}
				else
				{
					// Only players who are neither friends nor already applied to can be applied
					// to, and their result text is cleared.
					item.CanApply = true;
					item.ApplyResult = string.Empty;
				}
				item.Visible = true;
				if (i + 1 == 0)
				{
					yield return null;
				}
			}
			// NoMatch is true when the recent-match list held no entries.
			NoMatch = len <= 0;
			PageHepler.RemoveMoreoutItem(len, MatchList);
		}

		/// <summary>
		/// Any scroll movement hides the player bubble while it is shown, whatever the new scroll
		/// position.
		/// </summary>
		void OnScrollMove(Vector2 vec)
		{
			AbstractPage viewPlayerBubble = PageMgr.GetPage("ViewPlayerBubble");
			if (viewPlayerBubble != null && viewPlayerBubble.Shown)
			{
				BubbleManager.Inst.Hide("ViewPlayerBubble");
			}
		}

		#endregion

	}
}
