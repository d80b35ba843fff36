/*
 * Shows the player's stored resources as a list of selectable rows, with an info panel for the
 * selected row and counters for diamond and gold. Each public property wraps a UIBinding value
 * that the page's view reads. OnCreate builds the counters and subscribes to money and profile
 * updates. OnBringIn rebuilds the view, listens for selection changes and starts a one-second
 * duration refresh; OnDismiss undoes these. The fields allRes, SelectedIndex and currentItemId are
 * shared by the row list, the info panel, the timer and the use and sell buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    public class RepositoryPage : AbstractPage
    {
		#region BindVariable
		/// <summary>
		/// Row index shown in the info panel, and also an index into allRes. It starts at -1, which
		/// OnRepoInfoPanelChange turns into the first row.
		/// </summary>
		private int SelectedIndex { get; set; }
		
		public string ItemInfoIcon
		{
			get { return _privateItemInfoIconProperty.GetValue(); }
			set
			{
				_privateItemInfoIconProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.Property<string> _privateItemInfoIconProperty = new UIBinding.Property<string>();

		public string ItemInfoName
		{
			get { return _privateItemInfoNameProperty.GetValue(); }
			set
			{
				_privateItemInfoNameProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.Property<string> _privateItemInfoNameProperty = new UIBinding.Property<string>();

		public string ItemInfoAmount
		{
			get { return _privateItemInfoAmountProperty.GetValue(); }
			set
			{
				_privateItemInfoAmountProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.Property<string> _privateItemInfoAmountProperty = new UIBinding.Property<string>();

		public string ItemInfoDescription
		{
			get { return _privateItemInfoDescriptionProperty.GetValue(); }
			set
			{
				_privateItemInfoDescriptionProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.Property<string> _privateItemInfoDescriptionProperty = new UIBinding.Property<string>();

		public string ItemInfoDuration
		{
			get { return _privateItemInfoDurationProperty.GetValue(); }
			set
			{
				_privateItemInfoDurationProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.Property<string> _privateItemInfoDurationProperty = new UIBinding.Property<string>();



		public UIBinding.Collection<RepositoryItem> RepositoryItemList
		{
			get { return _privateRepositoryItemList; }
		}

		private readonly UIBinding.Collection<RepositoryItem> _privateRepositoryItemList = new UIBinding.Collection<RepositoryItem>();

		public Vector3 ItemInfoIconRotation
		{
			get { return _privateItemInfoIconRotationProperty.GetValue(); }
			set
			{
				_privateItemInfoIconRotationProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.Vector3Property _privateItemInfoIconRotationProperty = new UIBinding.Vector3Property();
		
		public bool IsEmpty
		{
			get { return _privateIsEmptyProperty.GetValue(); }
			set
			{
				_privateIsEmptyProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.BoolProperty _privateIsEmptyProperty = new UIBinding.BoolProperty();

		public bool DurationActive
		{
			get { return _privateDurationActiveProperty.GetValue(); }
			set
			{
				_privateDurationActiveProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.BoolProperty _privateDurationActiveProperty = new UIBinding.BoolProperty();

		public bool IsCanSell
		{
			get { return _privateIsCanSellProperty.GetValue(); }
			set
			{
				_privateIsCanSellProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.BoolProperty _privateIsCanSellProperty = new UIBinding.BoolProperty();


		public UIBinding.Collection<ResContext> ResList
		{
			get { return _privateResList; }
		}

		private readonly UIBinding.Collection<ResContext> _privateResList = new UIBinding.Collection<ResContext>();
		#endregion

		#region VariableHeader
		public ScrollRect scrollRect;
		#endregion

		/// <summary>
		/// Tilts an icon 45 degrees about z. It is used only for ids whose part before the first
		/// '_' is "YG"; other icons get Vector3.zero.
		/// </summary>
		private Vector3 iconRotation = new Vector3(0f, 0f, 45f);

		/// <summary>
		/// Snapshot of the profile's resources from the last refresh. Row i of RepositoryItemList
		/// always shows allRes[i], so one index serves both.
		/// </summary>
		private List<RepositoryRes> allRes = new List<RepositoryRes>();

		/// <summary>
		/// The row now marked as selected, kept so the next selection can clear its highlight.
		/// </summary>
		private RepositoryItem lastItem = null;
		/// <summary>
		/// Id shown in the info panel. It is null until something is selected, and GetDurationLabel
		/// and OnSellClick return early while it is empty.
		/// </summary>
		private string currentItemId;

		#region ProtoMemberOnCreateHandlerWithAttributes
		public override void OnCreate()
		{
			SelectedIndex = -1;
			InitResList();
			// Added once here and removed in OnDestroy, so these listeners stay for the page's
			// whole life, not only while it is shown.
			Messenger.AddListener("MoneyUpdate", OnRefreshMoney);
			Messenger.AddListener("UserProfileUpdated", UpdateView);
		}
		#endregion

		#region ProtoMemberOnBringInHandlerWithAttributes
		public override void OnBringIn()
		{
			PageHepler.ActiveCamera3D(false);
			UpdateView();
			// Added each time the page is shown and removed in OnDismiss. InvokeRepeating calls
			// SetDurationLabel by name at once and then every second until CancelInvoke.
			Messenger<int>.AddListener("ChangeRepositoryInfoPanel", OnRepoInfoPanelChange);
			InvokeRepeating("SetDurationLabel", 0f, 1f);
			// A normalized position of 1 scrolls the list to its top.
			if(scrollRect != null) scrollRect.verticalNormalizedPosition = 1f;
		}
		#endregion

		#region ProtoMemberOnDismissHandlerWithAttributes
		public override void OnDismiss()
		{
			// Turns the 3D camera back on, which OnBringIn turned off.
			PageHepler.ActiveCamera3D(true);
            Messenger<int>.RemoveListener("ChangeRepositoryInfoPanel", OnRepoInfoPanelChange);
			CancelInvoke();
			// Leaving the page asks the repository profile to auto-sell expired items.
			ProfileMgr.RepositoryProfile.TryAutoSellOutdateExpiredDB();
		}
		#endregion

		#region ProtoMemberOnDestroyHandlerWithAttributes
		public override void OnDestroy()
		{
			Messenger.RemoveListener("MoneyUpdate", OnRefreshMoney);
            Messenger.RemoveListener("UserProfileUpdated", UpdateView);
            base.OnDestroy();
		}
		#endregion


		#region OnBindHandler
		private void UpdateView()
		{
			IsEmpty = ProfileMgr.RepositoryProfile.IsRepositoryEmpty();
			OnRefreshMoney();
			// Rows must be rebuilt before the reselect call, because OnRepoInfoPanelChange reads
			// the row at SelectedIndex.
			RefreshRepositoryItemList();
			OnRepoInfoPanelChange(SelectedIndex);
		}
		#endregion

		private void InitResList()
		{
			List<string> RepositoryResId = new List<string>()
			{
				"diamond","gold"
			};

			int ResCount = RepositoryResId.Count;
			for(int i=0;i<ResCount;i++)
			{
				// Takes the entry at position i of ResList, so the counters follow the order of
				// the id list.
				ResContext ResSingle = UIBinding.UIBindingHelper.GetItem<ResContext>(i, ResList);
				ResSingle.Init(RepositoryResId[i], true);
				ResSingle.Active = true;
				ResSingle.fromBasePage = "RepositoryPage"; 
				ResSingle.Refresh();
			}
		}

		/// <summary>
		/// Refreshes every counter in ResList; runs on each MoneyUpdate message.
		/// </summary>
		private void OnRefreshMoney()
		{
			for (int i = 0, iMax = ResList.Count; i < iMax; i++)
			{
				var item = ResList.GetItem(i);
				item.Refresh();
			}
		}

		private void RefreshRepositoryItemList()
		{
			allRes = ProfileMgr.RepositoryProfile.GetAllRes();
			for (int i = 0; i < allRes.Count; i++) 
			{
                // Entries with zero amount get no row, yet rows keep the index of allRes. A zero
                // entry hides a row built at that position on an earlier refresh.
                if (allRes[i].amount == 0)
                {
                    if (i < RepositoryItemList.Count)
                        UpdateRepositoryItem(RepositoryItemList.GetItem(i), null, false);
                    continue;
                }
				RepositoryItem item = UIBinding.UIBindingHelper.GetItem<RepositoryItem>(i, RepositoryItemList);
				item.Index = i;
				UpdateRepositoryItem(item, allRes[i]);
			}
			// Hides rows left over from a longer earlier list. With 5 old rows and 3 entries now,
			// rows 3 and 4 get a null resource and keep their old text, but are set inactive.
			if (allRes.Count < RepositoryItemList.Count)
			{
				for (int i = allRes.Count; i < RepositoryItemList.Count; i++)
				{
					RepositoryItem item = UIBinding.UIBindingHelper.GetItem<RepositoryItem>(i, RepositoryItemList);
					UpdateRepositoryItem(item, null, false);
				}
			}
		}

		/// <summary>
		/// Clamps the requested index into allRes. -1 becomes 0; a number past the end becomes the
		/// last index; with 4 entries, 7 becomes 3. With no resources it returns before touching
		/// the selection or the panel.
		/// </summary>
		private void OnRepoInfoPanelChange(int index)
		{
			if(allRes.Count == 0) return;
			
			if (index == -1)
			{
				if(RepositoryItemList.Count > 0)
					SelectedIndex = 0;
			}
			else if(index > allRes.Count - 1)
			{
				if(allRes.Count > 0)
					SelectedIndex = allRes.Count - 1;
			}
			else
				SelectedIndex = index;

			// Moves the highlight: the earlier row is cleared before the new row is marked.
			if (lastItem != null) lastItem.IsSelect = false;
			lastItem = RepositoryItemList.GetItem(SelectedIndex);
			lastItem.IsSelect = true;
			UpdateInfoPanel(SelectedIndex);
		}
		
		private void UpdateInfoPanel(int index)
		{
			RepositoryRes item = allRes[index];
			if (item == null) return;
			
			currentItemId = item.id;
			// Selling is offered for any item whose usage is not 0.
			IsCanSell = item.usage != 0;
			ItemInfoIcon = UIDataUtils.GetRespositoryResIcon(item.id);
			ItemInfoIconRotation = item.id.Split('_')[0] == "YG" ? iconRotation : Vector3.zero;
			ItemInfoName = LocalizeUtils.GetResNameByResId(item.id);
			// The amount follows the localized colon text from LanguageManager.
			ItemInfoAmount = LanguageManager.GetLanguageColon() + item.amount;
			ItemInfoDescription = LocalizeUtils.GetItemDes(CfgDataCollection.GetRepositoryCfgData(true).GetRepoCfgRes(item.id));
			ItemInfoDuration = GetDurationLabel();
		}
		
		/// <summary>
		/// Called by name through InvokeRepeating in OnBringIn, so a rename would silently stop the
		/// per-second refresh.
		/// </summary>
		private void SetDurationLabel()
		{
			ItemInfoDuration = GetDurationLabel();
		}
		
		/// <summary>
		/// Returns null when nothing is selected and an empty string when no time is left.
		/// Otherwise it returns the "LeftIn" label with a colon, then the remaining time in a
		/// colored tag.
		/// </summary>
		private string GetDurationLabel()
		{
			if(string.IsNullOrEmpty(currentItemId)) return null;
			var duration = GetDuration(currentItemId);
			return duration == string.Empty ? string.Empty : LanguageManager.GetAddColonValue("LeftIn", AppendPos.Rear) + "<color=#93BFF4FF>" + duration + "</color>";
		}

		/// <summary>
		/// The id prefix before '_' picks the timer. "VIP" uses the VIP profile's time left. "DJ"
		/// parses the second part as an int: below 4 reads Exp, 4 to 13 Gold, 14 to 23 Attack, and
		/// anything higher Armor, so "DJ_15" reads Attack. Any other prefix, or a time that is not
		/// positive, gives an empty string.
		/// </summary>
		private string GetDuration(string currentItem)
		{
			var tmpStr = currentItem.Split('_');
			switch (tmpStr[0])
			{
				case "VIP":
					var vipTime = ProfileMgr.VipProfile.GetLeftTime();
					return vipTime > 0 ? TimeFormatter.FormatTimeForPvpBounds(vipTime, TimeFormatter.TimeUnitType.t3) : string.Empty;
				case "DJ":
					var type = int.Parse(tmpStr[1]);
					var djTime = 0f;
					if (type < 4) djTime = ProfileMgr.PremiumProfile.GetTimeLeft(PremiumType.Exp);
					else if (type < 14) djTime = ProfileMgr.PremiumProfile.GetTimeLeft(PremiumType.Gold);
					else if (type < 24) djTime = ProfileMgr.PremiumProfile.GetTimeLeft(PremiumType.Attack);
					else djTime = ProfileMgr.PremiumProfile.GetTimeLeft(PremiumType.Armor);
					return djTime > 0 ? TimeFormatter.FormatTimeForPvpBounds(djTime, TimeFormatter.TimeUnitType.t3) : string.Empty;
			}

			return string.Empty;
		}

		/// <summary>
		/// With a null resource only the active flag changes, and the row keeps its earlier text.
		/// </summary>
		private void UpdateRepositoryItem(RepositoryItem item, RepositoryRes res, bool isActive = true)
		{
			if (res != null)
			{
				item.id = res.id;
				item.RepositoryItemName = LocalizeUtils.GetResNameByResId(res.id);
				item.RepositoryItemAmount = res.amount.ToString();
				item.RepositoryItemIcon = UIDataUtils.GetRespositoryResIcon(res.id);
				item.RepositoryIconRotation = res.id.Split('_')[0] == "YG" ? iconRotation : Vector3.zero;

				item.HasDuration = false;
				// A nonzero effectDuration shows the formatted time with IsOverdue true.
				if (res.effectDuration != 0)
				{
					item.HasDuration = true;
					item.IsOverdue = true;
					item.DurationTime = TimeFormatter.FormatTimeForPvpBounds(res.effectDuration, TimeFormatter.TimeUnitType.t3);
				}

				// An expiry date before the client's trusted time overrides the duration. It shows
				// the "Overdue" text and sets IsOverdue to false.
				if (res.hasExpiry && res.expiryDate <
					MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime)
				{
					item.HasDuration = true;
					item.IsOverdue = false;
					item.DurationTime = LanguageManager.GetValue("Overdue");
				}

				// Shows the mark when the mark manager reports this id as a new repository item.
				item.MarkVisible = MonoSingleton<UIMark.MarkManager>.Inst.IsNewReposItem(res.id);
			}

			item.RepositoryItemActive = isActive;
		}

		public void OnSellClick()
		{
			if(string.IsNullOrEmpty(currentItemId)) return;
            // Opens the sell popup for the current item with IsUse set to true.
            PageMgr.ShowPopPage("Repository_SellPage", PageParam.Hash("resId", currentItemId, "IsUse", true));
		}

		/// <summary>
		/// Acts on allRes[SelectedIndex] by id. "GMK_1" opens the alias popup. "GMK_2" opens team
		/// rename only when the player is level 6 or higher, in a team and allowed to edit it;
		/// otherwise it shows a tip. Items with usage 1 are used directly. Anything else opens the
		/// sell popup with IsUse set to false.
		/// </summary>
		public void OnUseClick()
		{
			var item = allRes[SelectedIndex];
			if (item.id == "GMK_1")
			{
				PageMgr.ShowPopPage("PopPage_ChangeAlias", null);
				return;
			}
			else if (item.id == "GMK_2")
			{
                if (Singleton<UserProfile>.Inst.Level < 6)
                {
                    MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("LevelForTeam", 6), TipsType.Common);
                    return;
                }

                if (!Singleton<UserProfile>.Inst.InTeam)
                {
                    MonoSingleton<TipsMar>.Inst.Create("JoinTeamTip", TipsType.Common);
                    return;
                }

				if (!ProfileMgr.TeamProfile.CanEditTeam(Singleton<UserProfile>.Inst.id))
                {
                    MonoSingleton<TipsMar>.Inst.Create("ChangeTeamNameFailedTip", TipsType.Warning);
                    return;
                }

                var param = PageParam.Hash("TeamName", ProfileMgr.TeamProfile.TeamName, "IsBackTeam", false);
				PageMgr.ShowPopPage("Team_RenamePage", param);
				return;
			}
			else if (item.usage == 1)
			{
				// Asks the server to use one unit of the item.
				Client.Request("UseRepositoryRes", item.id, 1);
			}
			else
			{
                if(string.IsNullOrEmpty(currentItemId)) return;
                PageMgr.ShowPopPage("Repository_SellPage", PageParam.Hash("resId", currentItemId, "IsUse", false));
			}
		}

		/// <summary>
		/// Hides this page, then shows MainPage as the base page.
		/// </summary>
		public void OnTapReturn()
		{
			Hide();
			PageMgr.ShowBasePage("MainPage", null, null, null);
		}
    }
}
