/*
 * Abstract base for the leaderboard tabs. It reuses or grows a collection of row models, fills a
 * row from a Leaderboard record with rank-based colouring, and opens or toggles a shared popup
 * button panel at a tapped row. After the page finishes coming in, it marks the scroll panel dirty
 * one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyDebug;
using EZData;

public abstract class LeaderboardPageLogic : SubPage
{
	public UIScrollView scrollView;
	public UIGrid grid;
	public ChatPopupButtonsPage popupButtonsPage;
    public ListItemContent listItemContent;

	/// <summary>
	/// Returns the model at index when the table already has one; otherwise it appends a new model.
	/// Callers should walk index upward from 0. With Count 3, index 3 appends at position 3, but
	/// index 5 would also append at position 3.
	/// </summary>
	protected LeaderboardItemModel GetLeaderboardItem (EZData.Collection<LeaderboardItemModel> Table, int index)
	{
		LeaderboardItemModel itemModel;
		if (Table.Count > index) {
			itemModel = Table.GetItem (index);
		} else {
			itemModel = new LeaderboardItemModel();
			Table.Add (itemModel);
		}

		return itemModel;
	}

	/// <summary>
	/// Channels are given on a 0–255 scale and converted by UIDataUtils.ConvertColor. They are used
	/// as RankColor for ranks 1, 2 and 3.
	/// </summary>
	public static readonly Color First_Color = UIDataUtils.ConvertColor(252f, 255f, 0f, 255f);
	public static readonly Color SecondColor_Color = UIDataUtils.ConvertColor(198f, 214f, 248f, 255f);
	public static readonly Color ThirdColor_Color = UIDataUtils.ConvertColor(253f, 165f, 119f, 255f);

	protected void ShowPopupButtonPanel(Vector3 pos, int id, int teamId, string userAlias)
	{
		if (this.popupButtonsPage != null) {
			// Z is zeroed before the distance check, so only the x/y placement decides whether
			// this is the same anchor.
			pos.z = 0;
			// A second tap on the row whose panel is already open closes it. Squared distance
			// under 0.0001 means the points lie within 0.01 units of each other.
			if (popupButtonsPage.PopupButtonVisible && Vector3.SqrMagnitude(popupButtonsPage.anchor.position - pos) < 0.0001f )
			{
				popupButtonsPage.HidePopupPage();
				return;
			}

			// When the tap is not on the open panel's anchor, the panel is moved to the new
			// position and reinitialised with this page's name and sub-page id.
			popupButtonsPage.scrollView = scrollView;
			popupButtonsPage.anchor.position = pos;
			popupButtonsPage.Init(id, teamId, userAlias, pageName, subPageId);
		}
	}

	protected void DisplayLeaderboardItem(LeaderboardItemModel item, Leaderboard dataItem, int index)
	{
		item.Rank = dataItem.rank.ToString ();
		if (dataItem.rank == 1) {
			item.RankColor = First_Color;
			item.IsTop123 = true;
		} else if (dataItem.rank == 2) {
			item.RankColor = SecondColor_Color;
			item.IsTop123 = true;
		} else if (dataItem.rank == 3) {
			item.RankColor = ThirdColor_Color;
			item.IsTop123 = true;
		} else {
			item.RankColor = Color.white;
			item.IsTop123 = false;
		}

		item.UserAlias = dataItem.userAlias;
		// Negative scores are shown as 0.
		item.VSPoint = dataItem.vspoint < 0 ? 0 : dataItem.vspoint;
		item.Level = DataMgrSingleton<ExpDataMgr>.Inst.GetLevel (dataItem.exp);
		item.BKGColor = Color.white;
		// The background sprite depends only on the row index, not on the rank.
		item.BKGSprite = UIDataUtils.GetBottmButtonListItemSprite (index);
		item.NameColor = Color.white;
		item.id = dataItem.id;
		item.TeamId = dataItem.teamId;

		// NameColor is reset to white above, so only the current user's row ends up green on a
		// reused model.
		if (item.id == UserProfile.inst.id) {
			item.NameColor = Color.green;
		}

		item.Visible = true;
	}

	/// <summary>
	/// Starts the Facebook SDK for the friends tab if it is not started yet.
	/// </summary>
	public void InitFacebook()
	{
		if (!FB.IsInitialized) {
			FB.Init(null, null);
		}
	}

	public override void OnFinishBringIn (Hashtable param)
	{
		// Deferred to a coroutine so SetDirty runs at the end of the frame, after that frame's
		// layout changes.
		StartCoroutine (RefershPanel ());
	}

	private IEnumerator RefershPanel()
	{
		yield return new WaitForEndOfFrame ();
		if (scrollView != null) {
			scrollView.panel.SetDirty ();
		}
	}
}
