using System.Collections.Generic;
using UIBinding;

namespace VelviVo
{
	/// <summary>
	/// The chat page: one tab button each for the world, the team (or the no-team page outside a
	/// team) and the friends chat. A "BtnId" param picks the tab it opens on, 0 when none; an "id"
	/// param names the friend to chat with.
	/// </summary>
	public class ChatPage : AbstractPage
	{
		private readonly Collection<CommonTabBtnContext> _privateBtnList = new Collection<CommonTabBtnContext>();
		private readonly List<string> _tabPages = new List<string> { "Chat_WorldPage", "Chat_TeamPage", "Chat_FriendPage" };
		private CommonTabBtnContext lastSelectedBtn;

		public Collection<CommonTabBtnContext> BtnList
		{
			get { return _privateBtnList; }
		}

		public override void OnCreate()
		{
			for (int i = 0; i < _tabPages.Count; i++)
			{
				UIBindingHelper.GetItem(i, BtnList).BtnName = LanguageManager.GetValue(_tabPages[i]);
			}
		}

		public override void OnBringIn()
		{
			PageHepler.ActiveCamera3D(false);
			BtnList_OnItemSelect(BtnList.GetItem(Param.ContainsKey("BtnId") ? (int)Param["BtnId"] : 0));
			BtnList.OnItemSelect += BtnList_OnItemSelect;
		}

		public override void OnDismiss()
		{
			PageHepler.ActiveCamera3D(true);
			BtnList.OnItemSelect -= BtnList_OnItemSelect;
		}

		private void BtnList_OnItemSelect(ItemContext itemContext)
		{
			var btn = (CommonTabBtnContext)itemContext;
			if (lastSelectedBtn != null)
			{
				lastSelectedBtn.BtnActive = false;
			}
			btn.BtnActive = true;
			lastSelectedBtn = btn;
			string tab = _tabPages[btn.PositionIndex];
			if (tab == "Chat_TeamPage" && !Singleton<UserProfile>.Inst.InTeam)
			{
				tab = "Chat_NoTeamPage";
			}
			ShowTabPage(tab, PageParam.Hash("id", Param.ContainsKey("id") ? Param["id"] : 0));
			BtnList.SelectedItem = null;
		}

		public void OnTapReturn()
		{
			Hide();
			PageMgr.ShowBasePage("MainPage");
		}
	}
}
