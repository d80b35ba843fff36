/*
 * Shows the player's friend list as FriendContext rows, refreshed when the page is brought in and
 * again on each FriendMyListUpdate message. OnBringIn and OnDismiss add and remove the message
 * listener, the scroll callback and any running coroutine as a pair. Each refresh sorts the
 * friends by Medal, copies identity, avatar, team and medal data into the row at the same index,
 * sets NoFriend from the count and passes that count to PageHepler.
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
	public class Friend_My : AbstractPage
	{
		#region 数据绑定属性
		private readonly UIBinding.BoolProperty _privateNoFriendProperty = new UIBinding.BoolProperty();

		/// <summary>
		/// True when the friend list was empty at the last refresh; bound UI can use it to show an
		/// empty state.
		/// </summary>
		public bool NoFriend
		{
			get
			{
				return _privateNoFriendProperty.GetValue();
			}
			set
			{
				_privateNoFriendProperty.SetValue(value);
			}
		}
		#endregion

		#region Components
		public ScrollRect scroll;

		#endregion

		#region 数据绑定集合
		private readonly UIBinding.Collection<FriendContext> _privateFriendList = new UIBinding.Collection<FriendContext>();

		public UIBinding.Collection<FriendContext> FriendList
		{
			get
			{
				return _privateFriendList;
			}
		}
		#endregion

		#region Methods

		public override void OnCreate()
		{
		}

		/// <summary>
		/// Draws immediately and then subscribes, so later FriendMyListUpdate messages redraw the
		/// list while the page is shown.
		/// </summary>
		public override void OnBringIn()
		{
			Refresh();
			Messenger.AddListener("FriendMyListUpdate", Refresh);
			if (scroll != null)
			{
				scroll.onValueChanged.AddListener(OnScrollMove);
				scroll.verticalNormalizedPosition = 1;
			}
		}

		public override void OnDismiss()
		{
			if (scroll != null)
			{
				scroll.onValueChanged.RemoveAllListeners();
			}
			Messenger.RemoveListener("FriendMyListUpdate", Refresh);
			// Stops an unfinished refresh so it cannot keep writing rows after the page is
			// dismissed.
			this.StopAllCoroutines();
			// BubbleManager is only touched when Exist() reports an instance.
			if (MonoSingletonAC<BubbleManager>.Exist())
			{
				MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
			}
			base.OnDismiss();
		}

		void Refresh()
		{
			// Restarting rather than queuing means only the latest friend data is drawn when
			// updates arrive close together.
			this.StopAllCoroutines();
			StartCoroutine(RefreshList_Coroutine());
		}

		bool Comparison(PlayerFriendInfo p1, PlayerFriendInfo p2)
		{
			return p1.Medal < p2.Medal;
		}

		IEnumerator RefreshList_Coroutine()
		{
			var datalist = ProfileMgr.FriendSysProfile.GetFriendList();
			Sort.QuikSort(datalist, Comparison);
			List<int> ids = new List<int>();
			int len = datalist.Count;
			for (int i = 0; i < len; i++)
			{
				// Row i is fetched from FriendList and overwritten with friend i's data, so rows
				// are reused across refreshes.
				var item = UIBindingHelper.GetItem(i, FriendList);
				var data = datalist[i];
				item.playerId = data.id;
				ids.Add(data.id);
				item.BgIcon = UIDataUtils.GetListItemBgIcon(i);
				item.Alias = data.UserAlias;
				item.Avatar = data.Avatar;
				// Friends with a TeamId of 0 or below show as having no team.
				item.HasTeam = data.TeamId > 0;
				item.TeamName = data.TeamName;
				item.TeamAvatar = data.TeamAvatar + string.Empty;
				item.Medal = data.Medal;
				if (i + 1 == 0)
				{
					yield return null;
				}
			}
			// For example, three friends give len 3 and NoFriend false, while none gives NoFriend
			// true.
			NoFriend = len <= 0;
			PageHepler.RemoveMoreoutItem(len, this.FriendList);
		}

		void OnScrollMove(Vector2 vec)
		{
			// The bubble is looked up by page name and hidden only if it exists and is currently
			// shown.
			AbstractPage viewPlayerBubble = PageMgr.GetPage("ViewPlayerBubble");
			if (viewPlayerBubble != null && viewPlayerBubble.Shown)
			{
				BubbleManager.Inst.Hide("ViewPlayerBubble");
			}
		}

		#endregion
	}
}
