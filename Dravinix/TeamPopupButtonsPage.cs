/*
 * Drives the action pop-up for one team member. TeamPage calls Init with the tapped member's id,
 * team id and source page. Init stores these, sets the promote, demote and kick flags from the
 * viewer's and the target's titles, sizes the background to fit and replays the open tween. Each
 * button handler then hides the pop-up and acts on the stored id: it opens the player profile, or
 * asks for confirmation before sending a title change or a kick to TeamManager. The handlers rely
 * on the id that Init stored.
 */
using UnityEngine;
using UnityEngine.UI;
using EZData;
using Dravinix;


/// <summary>
/// Action pop-up for one member; which buttons show depends on the viewer's title and the target's
/// title.
/// </summary>
public class TeamPopupButtonsPage : PopupButtonsPage {

	/// <summary>
	/// Sprite height when none of the counted buttons is visible.
	/// </summary>
	public int baseHeigh = 166;
	/// <summary>
	/// Each counted button adds this to the sprite height; for example 2 buttons give 166 + 2*100 =
	/// 366.
	/// </summary>
	public int addHeigh = 50*2;

	/// <summary>
	/// Promote, demote and kick each pair a read-only Property&lt;bool&gt; field with a bool
	/// wrapper that reads and writes it through GetValue and SetValue.
	/// </summary>
	private readonly Property<bool> _privatePromoteVisibleProperty = new Property<bool>();
	public Property<bool> PromoteVisibleProperty
	{
		get { return _privatePromoteVisibleProperty; }
	}
	public bool PromoteVisible
	{
		get { return PromoteVisibleProperty.GetValue(); }
		set { PromoteVisibleProperty.SetValue(value); }
	}

	private readonly Property<bool> _privateDemoteVisibleProperty = new Property<bool>();
	public Property<bool> DemoteVisibleProperty
	{
		get { return _privateDemoteVisibleProperty; }
	}
	public bool DemoteVisible
	{
		get { return DemoteVisibleProperty.GetValue(); }
		set { DemoteVisibleProperty.SetValue(value); }
	}

	private readonly Property<bool> _privateKickoutVisibleProperty = new Property<bool>();
	public Property<bool> KickoutVisibleProperty
	{
		get { return _privateKickoutVisibleProperty; }
	}
	public bool KickoutVisible
	{
		get { return KickoutVisibleProperty.GetValue(); }
		set { KickoutVisibleProperty.SetValue(value); }
	}

	public void Init(int id, int teamId, string fromPage, int fromSubPage = -1, int fromSubInnerPage = -1)
	{
		// No pop-up for the player's own row.
		if (id == UserProfile.inst.id)
		{
			PopupButtonVisible = false;
			return;
		}
		PopupButtonVisible = true;
		// Counts the visible optional buttons; only kick, promote and demote are counted.
		int c = 0;
		
		// Stored for the handlers, which act on this member and pass the source page on when
		// opening the profile.
		this.id = id;
		this.teamId = teamId;
		this.fromPage = fromPage;
		this.fromSubPage = fromSubPage;
		this.fromSubInnerPage = fromSubInnerPage;
		// Actions are offered only for members of the viewer's own team; a member of another team,
		// or a viewer with no team, gets all three flags off.
		if (Singleton<TeamManager>.inst.IsInTeam && Singleton<TeamManager>.inst.TeamMembers.ContainsKey(id))
		{
			if (id == UserProfile.inst.id)
			{
				KickoutVisible = false;
				DemoteVisible = false;
				PromoteVisible = false;
			}
			else
			{
				TeamTitleEnum title = Singleton<TeamManager>.inst.GetTeamTitle(id);
				// A commander can always kick. A deputy or officer target also gets promote and
				// demote, and any other title gets promote only; for example, an officer target
				// gives c = 3 and a height of 166 + 3*100 = 466.
				if (Singleton<TeamManager>.inst.TeamTitle == TeamTitleEnum.TITLE_COMMANDER)
				{
					KickoutVisible = true;
					c++;
					if (title == TeamTitleEnum.TITLE_DEPUTYCOMMANDER)
					{
						PromoteVisible = true;
						DemoteVisible = true;
						c++;
						c++;
					}
					else if (title == TeamTitleEnum.TITLE_OFFICER)
					{
						PromoteVisible = true;
						DemoteVisible = true;
						c++;
						c++;
					}
					else
					{
						PromoteVisible = true;
						DemoteVisible = false;
						c++;
					}
				}
				else if (Singleton<TeamManager>.inst.TeamTitle == TeamTitleEnum.TITLE_DEPUTYCOMMANDER)
				{
					// Compares enum order; deputies may kick only lower titles and never promote
					// or demote.
					if (title < Singleton<TeamManager>.inst.TeamTitle)
					{
						KickoutVisible = true;
						c++;
					}
					else
					{
						KickoutVisible = false;
					}
					if (title == TeamTitleEnum.TITLE_TEAMMATE)
					{
						PromoteVisible = false;
						DemoteVisible = false;
					}
					else if (title == TeamTitleEnum.TITLE_OFFICER)
					{
						DemoteVisible = false;
						PromoteVisible = false;
					}
					else
					{
						DemoteVisible = false;
						PromoteVisible = false;
					}
				}
				else
				{
					// Viewers of any other title get no management buttons, so c stays 0 and the
					// sprite keeps its base height.
					PromoteVisible = false;
					DemoteVisible = false;
					KickoutVisible = false;
				}
			}
		}
		else
		{
			KickoutVisible = false;
			DemoteVisible = false;
			PromoteVisible = false;
		}

		// Must be set before Reposition so the background fits the buttons that stay visible.
		sprite.height = baseHeigh + c*addHeigh;

		// Lays the grid out again for the changed flags, then restarts the open tween from its
		// first frame when one is set.
		grid.Reposition();
		if (tweener != null)
		{
			tweener.ResetToBeginning();
			tweener.PlayForward();
		}
	}

	public void ShowTeamPlayerInfo()
	{
		// Each handler hides the pop-up first, so it closes even when the action below returns
		// early.
		PopupButtonVisible = false;
		Singleton<PlayerProfilePool>.inst.ShowPlayerInfo(id, fromPage, fromSubPage, fromSubInnerPage);
	}

	public void ShowPromoteConfirm()
	{
		PopupButtonVisible = false;
		TeamTitleEnum title = Singleton<TeamManager>.inst.GetTeamTitle(id);
		// Titles are treated as 1 to 4, matching the bounds checked here and in demote; promotion
		// above 4 is refused.
		int t = (int)title;
		// For example, a title value of 3 gives t = 4, which is allowed; a value of 4 gives 5, and
		// the method returns without a dialog.
		t++;
		if(t > 4){ return; }
		// The lambda captures t, so Ok sends the title computed here to ChangeTitle; Cancel passes
		// no action.
		ConfirmDialogPage.Show(
			MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Promote"),
			MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PromoteConfirm", Singleton<TeamManager>.inst.TeamMembers[id].UserAlias, UIDataUtils.GetTeamTitle(t)),
			"Cancel",null,
			"Ok", ()=>{Singleton<TeamManager>.inst.ChangeTitle(id, t);}
		);
	}

	public void ShowDeomoteConfirm()
	{
		PopupButtonVisible = false;
		TeamTitleEnum title = Singleton<TeamManager>.inst.GetTeamTitle(id);
		int t = (int)title;
		// For example, a title value of 2 gives t = 1 and the dialog is shown; a value of 1 gives
		// 0, and the method returns.
		t--;
		// Demotion below 1 is refused.
		if(t < 1) {return; }
		ConfirmDialogPage.Show(
			MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Demote"),
			MonoBehaviourSingleton<LanguageManager>.inst.GetValue("DeomoteConfirm", Singleton<TeamManager>.inst.TeamMembers[id].UserAlias, UIDataUtils.GetTeamTitle(t)),
			"Cancel",null,
			"Ok", ()=>{Singleton<TeamManager>.inst.ChangeTitle(id, t);}
		);
	}

	public void ShowKickoutConfirm()
	{
		PopupButtonVisible = false;
		// Kick goes through PageController's dialog instead of ConfirmDialogPage.Show; Ok calls
		// KickoutPlayer with the stored id and an empty string.
		MonoSingleton<PageController>.inst.ShowConfirmDialogPage(
			MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Kickout"),
			MonoBehaviourSingleton<LanguageManager>.inst.GetValue("KickoutConfirm", Singleton<TeamManager>.inst.TeamMembers[id].UserAlias),
			"Cancel",null,
			"Ok", ()=>{Singleton<TeamManager>.inst.KickoutPlayer(id, string.Empty);}
		);
	}
}
