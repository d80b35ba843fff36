/*
 * Hosts the friend screen's five tabs: the constructor fixes the tab page keys, OnCreate labels
 * five tab buttons from them, and each selection shows the page whose key matches the button's
 * position. OnBringIn picks the starting tab from the "id" parameter or falls back to the first,
 * then subscribes to button selection and to friend list messenger events, which OnDismiss removes
 * again. Two bound values, the friend count text and the mark on tab 1, are refreshed on entry and
 * whenever those events fire.
 */
using UIBinding;
using Dravinix;

namespace VelviVo
{
	public class FriendPage : AbstractPage
	{
		public string MyFriendCnt
		{
			get { return _privateMyFriendCntProperty.GetValue(); }
			set { _privateMyFriendCntProperty.SetValue(value, false); }
		}

		public int SelectedIndex
		{
			get { return _privateSelectedIndexProperty.GetValue(); }
			set { _privateSelectedIndexProperty.SetValue(value, false); }
		}

		public Collection<CommonTabBtnContext> BtnList
		{
			get { return _privateBtnList; }
		}

		public FriendPage()
		{
			// Order matters here: index i is both the button position built in InitBtnList and the
			// SelectedIndex used to pick the page, so index 1 (Friend_Apply) is the tab that
			// carries the unread mark.
			_tabPages = new System.Collections.Generic.List<string>(5)
			{
				"Friend_My",
				"Friend_Apply",
				"Friend_Add",
				"Friend_Match",
				"Friend_Black"
			};
		}

		#region life cycle

		public override void OnCreate()
		{
			InitBtnList();
		}

		public override void OnBringIn()
		{
			PageHepler.ActiveCamera3D(false);

			if (Param.ContainsKey("id"))
			{
				// The starting tab is applied by calling the handler directly, because the
				// OnItemSelect subscription is only added further down.
				BtnList_OnItemSelect(BtnList.GetItem((int) Param["id"]));
			}
			else
			{
				BtnList_OnItemSelect(BtnList.GetItem(0));
			}

			RefreshMyFriendCount();
			RefreshMark();
			BtnList.OnItemSelect += BtnList_OnItemSelect;
			Messenger.AddListener("FriendMyListUpdate", RefreshMyFriendCount);
			Messenger.AddListener("FriendOthersApplyListUpdate", RefreshMark);
		}

		public override void OnDismiss()
		{
			PageHepler.ActiveCamera3D(true);
			BtnList.OnItemSelect -= BtnList_OnItemSelect;
			Messenger.RemoveListener("FriendMyListUpdate", RefreshMyFriendCount);
			Messenger.RemoveListener("FriendOthersApplyListUpdate", RefreshMark);
			base.OnDismiss();
		}

		#endregion

		private void RefreshMark()
		{
			var btn = BtnList.GetItem(1);
			if (btn != null)
			{
				btn.MarkVisible = MonoSingleton<UIMark.MarkManager>.Inst.MarkVisible_FriendApply();
			}
		}

		private void InitBtnList()
		{
			for (int i = 0; i < 5; i++)
			{
				var context = UIBindingHelper.GetItem<CommonTabBtnContext>(i, BtnList);
				context.BtnName = LanguageManager.GetValue(_tabPages[i]);
			}
		}

		private void BtnList_OnItemSelect(ItemContext itemContext)
		{
			var context = itemContext as CommonTabBtnContext;
			// Only one button is active at a time: the previous one is switched off before the new
			// one is stored.
			if (lastSelectedBtn != null)
				lastSelectedBtn.BtnActive = false;
			context.BtnActive = true;
			SelectedIndex = context.PositionIndex;
			lastSelectedBtn = context;
			ShowTabPage(_tabPages[SelectedIndex]);
			BtnList.SelectedItem = null;

			if (SelectedIndex == 1 && context.MarkVisible)
				context.MarkVisible = false;    //按下该按钮时，标记改为已读状态
		}

		private void RefreshMyFriendCount()
		{
			// Builds text such as "12/50" from the current friend count and the configured
			// MaxFriendCount.
			MyFriendCnt = Dravinix.ProfileMgr.FriendSysProfile.GetFriendsCount() + "/" + CfgDataCollection.GetMiscCfgData(true).MaxFriendCount;
		}

		#region 按钮响应

		public void OnTapReturn()
		{
			Hide();
			PageMgr.ShowBasePage("MainPage");
		}

		#endregion

		private readonly Property<string> _privateMyFriendCntProperty = new Property<string>();
		private readonly IntProperty _privateSelectedIndexProperty = new IntProperty();
		private readonly Collection<CommonTabBtnContext> _privateBtnList = new Collection<CommonTabBtnContext>();
		private readonly System.Collections.Generic.List<string> _tabPages;
		private CommonTabBtnContext lastSelectedBtn;
	}
}
