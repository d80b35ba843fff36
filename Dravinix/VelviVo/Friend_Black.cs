/*
 * Shows the friend system's blacklist as a scrolling list of FriendAddContext rows. OnBringIn
 * draws the list, subscribes Refresh to the FriendBlackUpdate message and hooks the scroll view;
 * OnDismiss removes each of these hooks in turn. Refresh restarts a coroutine that sorts the
 * blacklist by Medal, fills one row per entry, sets the empty-state flag and hands the final count
 * to PageHepler.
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
	public class Friend_Black : AbstractPage
	{
		#region 数据绑定属性
		/// <summary>
		/// Backs NoBlack, which is true when the blacklist held no entries at the last refresh.
		/// </summary>
		private readonly UIBinding.BoolProperty _privateNoBlackProperty = new UIBinding.BoolProperty();

		public bool NoBlack
		{
			get
			{
				return _privateNoBlackProperty.GetValue();
			}
			set
			{
				_privateNoBlackProperty.SetValue(value);
			}
		}
		#endregion

		#region Components
		/// <summary>
		/// May be left unassigned, so every use checks for null.
		/// </summary>
		public ScrollRect scroll;

		#endregion

		#region 数据绑定集合
		private readonly UIBinding.Collection<FriendAddContext> _privateBlackList = new UIBinding.Collection<FriendAddContext>();

		public UIBinding.Collection<FriendAddContext> BlackList
		{
			get
			{
				return _privateBlackList;
			}
		}
		#endregion

		#region Methods

		public override void OnCreate()
		{
		}

		public override void OnBringIn()
		{
			Refresh();
			// Removed again in OnDismiss; keeping the pair balanced stops repeated bring-ins from
			// stacking duplicate handlers.
			Messenger.AddListener("FriendBlackUpdate", Refresh);
			if (scroll != null)
			{
				scroll.onValueChanged.AddListener(OnScrollMove);
				// A value of 1 puts a vertical ScrollRect at its top, so the list opens at the
				// first row.
				scroll.verticalNormalizedPosition = 1;
			}
		}

		public override void OnDismiss()
		{
			if (scroll != null)
			{
				scroll.onValueChanged.RemoveAllListeners();
			}
			// Unsubscribing before stopping coroutines means no message can start a new refresh
			// after the stop.
			Messenger.RemoveListener("FriendBlackUpdate", Refresh);
			this.StopAllCoroutines();
			if (MonoSingletonAC<BubbleManager>.Exist())
			{
				MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
			}
			base.OnDismiss();
		}

		void Refresh()
		{
			// Stopping first drops any refresh still running before a new one starts, so two
			// coroutines don't write the same rows.
			this.StopAllCoroutines();
			StartCoroutine(RefreshList_Coroutine());
		}

		bool Comparison(PlayerFriendInfo p1, PlayerFriendInfo p2)
		{
			// Reports whether p1's Medal is lower than p2's; the resulting order depends on how
			// Sort.QuikSort uses this test.
			return p1.Medal < p2.Medal;
		}

		IEnumerator RefreshList_Coroutine()
		{
			var datalist = ProfileMgr.FriendSysProfile.GetBlackList();
			Sort.QuikSort(datalist, Comparison);
			int len = datalist.Count;
			List<int> ids = new List<int>();
			for (int i = 0; i < len; i++)
			{
				var item = UIBindingHelper.GetItem(i, BlackList);
				var data = datalist[i];
				ids.Add(data.id);
				item.playerId = data.id;
				item.BgIcon = UIDataUtils.GetListItemBgIcon(i);
				item.Alias = data.UserAlias;
				item.Avatar = data.Avatar;
				// A TeamId of 0 or below counts as having no team.
				item.HasTeam = data.TeamId > 0;
				item.TeamName = data.TeamName;
				// Concatenating with string.Empty always yields a string, and a null TeamAvatar
				// becomes an empty string.
				item.TeamAvatar = data.TeamAvatar + string.Empty;
				item.Medal = data.Medal;
				item.Visible = true;
				if (i + 1 == 0)
				{
					yield return null;
				}
			}
			// An empty blacklist gives len 0, so NoBlack becomes true and no row is filled.
			NoBlack = len <= 0;
			// Runs after rows 0 to len-1 are filled, receiving len as the number of rows in use.
			PageHepler.RemoveMoreoutItem(len, BlackList);
		}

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
