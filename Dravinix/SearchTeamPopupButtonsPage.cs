/// <summary>
/// Action pop-up for one team row of the team search page.
/// </summary>
public class SearchTeamPopupButtonsPage : PopupButtonsPage {

	public void Init(int teamId, string fromPage, int fromSubPage = -1, int fromSubInnerPage = -1)
	{
		PopupButtonVisible = true;
		this.teamId = teamId;
		this.fromPage = fromPage;
		this.fromSubPage = fromSubPage;
		this.fromSubInnerPage = fromSubInnerPage;

		grid.Reposition();
		if (tweener != null)
		{
			tweener.ResetToBeginning();
			tweener.PlayForward();
		}
	}

	public void ShowTeamInfo()
	{
		PopupButtonVisible = false;
		Singleton<TeamInfoPool>.inst.ShowTeamInfo(teamId, fromPage, fromSubPage, fromSubInnerPage);
	}
}
