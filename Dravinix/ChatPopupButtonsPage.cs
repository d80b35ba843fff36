using UnityEngine;

/// <summary>
/// Action pop-up on a player of a chat or leaderboard row: see the player, report or block them.
/// It opens at anchor and closes when the list under it is dragged.
/// </summary>
public class ChatPopupButtonsPage : PopupButtonsPage
{
    public UIScrollView scrollView;

    public void Init(int id, int teamId, string alias, string fromPage, int fromSubPage = -1, int fromSubInnerPage = -1)
    {
        // No pop-up for the player's own row.
        if (id == UserProfile.inst.id)
        {
            PopupButtonVisible = false;
            return;
        }
        PopupButtonVisible = true;
        this.id = id;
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

    public void HidePopupPage()
    {
        PopupButtonVisible = false;
    }

    public void ShowPlayerInfo()
    {
        PopupButtonVisible = false;
        Singleton<PlayerProfilePool>.inst.ShowPlayerInfo(id, fromPage, fromSubPage, fromSubInnerPage);
    }

    public void Report()
    {
        PopupButtonVisible = false;
        MonoSingleton<ReportManager>.inst.Report(id);
    }

    public void Block()
    {
        PopupButtonVisible = false;
        MonoSingleton<ReportManager>.inst.Block(id);
    }

    private void Update()
    {
        if (scrollView != null && scrollView.isDragging)
        {
            PopupButtonVisible = false;
        }
    }
}
