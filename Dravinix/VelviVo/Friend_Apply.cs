/*
 * Rebuilds the list of friend requests that others sent, from ProfileMgr.FriendSysProfile. Refresh
 * runs once when the page opens and again on each "FriendOthersApplyListUpdate" message while it
 * is open. It reuses rows by index, rewrites every field, then trims rows beyond the new count.
 */
using System.Collections.Generic;
using UIBinding;

namespace VelviVo
{
	using Dravinix;
	/// <summary>
	/// The friend requests that others sent; it rebuilds on open and on "FriendOthersApplyListUpdate".
	/// Each row accepts or refuses its request.
	/// </summary>
	public class Friend_Apply : AbstractPage
	{
		private readonly BoolProperty _privateNoApplyProperty = new BoolProperty();

		public bool NoApply
		{
			get { return _privateNoApplyProperty.GetValue(); }
			set { _privateNoApplyProperty.SetValue(value); }
		}

		private readonly Collection<FriendApplyContext> _privateApplyList = new Collection<FriendApplyContext>();

		public Collection<FriendApplyContext> ApplyList
		{
			get { return _privateApplyList; }
		}

		public override void OnBringIn()
		{
			Refresh();
			// The list is filled before subscribing, so the page shows data even if no update
			// message ever arrives.
			Messenger.AddListener("FriendOthersApplyListUpdate", Refresh);
		}

		public override void OnDismiss()
		{
			// Unsubscribing stops Refresh from rebuilding the rows of a page that has been
			// dismissed.
			Messenger.RemoveListener("FriendOthersApplyListUpdate", Refresh);
			base.OnDismiss();
		}

		void Refresh()
		{
			List<PlayerFriendInfo> datalist = ProfileMgr.FriendSysProfile.GetOthersApplyList();
			for (int i = 0; i < datalist.Count; i++)
			{
				var item = UIBindingHelper.GetItem(i, ApplyList);
				var data = datalist[i];
				item.playerId = data.id;
				item.BgIcon = UIDataUtils.GetListItemBgIcon(i);
				item.Alias = data.UserAlias;
				item.Avatar = data.Avatar;
				item.HasTeam = data.TeamId > 0;
				item.TeamName = data.TeamName;
				// Adding string.Empty turns a null TeamAvatar into "", so the binding never
				// receives null.
				item.TeamAvatar = data.TeamAvatar + string.Empty;
				item.Medal = data.Medal;
			}
			// Together with the trim below, an empty request list gives zero rows and NoApply set
			// to true.
			NoApply = datalist.Count <= 0;
			PageHepler.RemoveMoreoutItem(datalist.Count, ApplyList);
		}
	}
}
