/*
 * Drives the team search page. Awake binds a SearchTeamModel, fills its medal thresholds, sets
 * defaults, and subscribes to three messenger events plus the advanced-options change, all removed
 * again in OnDestroy. On bring-in, a player without a team and with empty input gets recommended
 * teams requested from TeamSearchResultManager; UpdateCanJoinedTeamsResult then rebuilds the
 * table. Search answers reach UpdateSearchTeamResult, whose coroutine reuses rows, hides leftovers
 * and repositions the grid on later frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Messegers;

public class SearchTeamPageLogic : BasePage
{
    public SearchTeamPopupButtonsPage searchTeamPopupButtonsPage;
    private SearchTeamModel searchTeamModel;
    public GameObject searchResult;
    public UIGrid grid;
    public SpringPanel springPanel;
    public UIScrollView scrollView;
    private void Awake()
    {
        this.searchTeamModel = new SearchTeamModel();
        base.View.SetContext(this.searchTeamModel);
        searchTeamModel.teamMedalList.Clear();
        // Builds the 1001 thresholds 0, 100 ... 100000; UpdateSearchMedal runs only after this
        // because it reads the entry at index 0.
        for (int i = 0; i <= 100000; i += 100)
        {
            searchTeamModel.teamMedalList.Add(i);
        }
        searchTeamModel.UpdateSearchMedal();
        // Assigning through the setter also fills the can-join button text.
        this.searchTeamModel.IsCanJoinOnly = false;
        this.searchTeamModel.MemberMin = 1;
        this.searchTeamModel.MemberMax = 20;
        Messenger<List<SearchTeam>>.AddListener("UpdateSearchTeamResult", new Callback<List<SearchTeam>>(this.UpdateSearchTeamResult));
        Messenger<List<SearchTeam>>.AddListener("UpdateCanJoinedTeamsResult", new Callback<List<SearchTeam>>(this.UpdateCanJoinedTeamsResult));
        Messenger<Vector3, int>.AddListener("ShowSearchTeamPopupButton", new Callback<Vector3, int>(this.ShowSearchTeamPopupButton));
        this.searchTeamModel.ShowAdvancedOptionsProperty.OnChange += new EZData.NotifyPropertyChanged(this.OnChange);
    }
    public override void OnCreate(Hashtable param)
    {
        this.searchTeamModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SearchTeamTitle");
    }
    public override void OnBringIn(Hashtable param)
    {
        this.searchTeamModel.NoResultFoundVisible = false;
        // Only a player outside any team with no search text gets recommendations; otherwise the
        // label is cleared and existing rows stay.
        if (!Singleton<TeamManager>.inst.IsInTeam && string.IsNullOrEmpty(this.searchTeamModel.SearchInput))
        {
            this.searchTeamModel.SearchResultLabel = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("RecommendResultLabel");
            Singleton<TeamSearchResultManager>.inst.GetCanJoinedTeams();
        }
        else
        {
            this.searchTeamModel.SearchResultLabel = string.Empty;
        }   
    }
    public override void OnFinishBringIn(Hashtable param)
    {
            if (base.gameObject.activeInHierarchy)
            {
                base.StartCoroutine(this.RefershPanel());
            }

    }
    private IEnumerator RefershPanel()
    {
        // Waits until the end of the frame before marking the panel dirty.
        yield return new WaitForEndOfFrame();
        if (panel != null)
            panel.SetDirty();
    }
    private void OnChange()
    {
        // The results area is shown only while advanced options are hidden.
        NGUITools.SetActive(this.searchResult, !this.searchTeamModel.ShowAdvancedOptions);
    }
    private void UpdateSearchTeamResult(List<SearchTeam> result)
    {
        // A coroutine needs an active object, so results arriving while the page is inactive are
        // not shown.
        if (base.gameObject.activeInHierarchy)
        {
            base.StartCoroutine(this.UpdatePage_Coroutine(result));
        }
    }
    private IEnumerator UpdatePage_Coroutine(List<SearchTeam> result)
    {
        UnityEngine.Debug.Log("UpdateSearchTeamResult " + result.Count);
        searchTeamModel.SearchResultLabel = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("FindResultLabel");
        bool hasResult = false;
        int index = 0;
        int i = 0;
        for (; i < result.Count; i++)
        {
            if (searchTeamModel.IsCanJoinOnly)
            {
                // With can-join only, teams whose requirement exceeds the player's points are
                // skipped, using SeasonVSPoint or VSPoint when the season value is negative; a
                // requirement of 300 against 250 season points is skipped.
                if (result[i].TeamRequire > (UserProfile.inst.SeasonVSPoint < 0 ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint))
                    continue;
            }
            hasResult = true;
            TeamLeaderboardItemModel item;
            // Existing rows are reused by position, and new ones are added only when there are
            // more results than rows.
            if (this.searchTeamModel.Table.Count > index)
            {
                item = this.searchTeamModel.Table.GetItem(index);
            }
            else
            {
                item = new TeamLeaderboardItemModel();
                this.searchTeamModel.Table.Add(item);
            }
            this.DisplaySearchResultItem(item, result[i], index);
            index++;
        }
        // Rows left over from a larger earlier result are hidden rather than removed, so hidden
        // rows remain in Table.
        while (index < this.searchTeamModel.Table.Count)
        {
            TeamLeaderboardItemModel item = this.searchTeamModel.Table.GetItem(index);
            item.Visible = false;
            index++;
        }
        this.searchTeamModel.NoResultFoundVisible = !hasResult;
        if (this.grid != null)
        {
            // Yields a frame before repositioning so the grid sees the updated rows, and another
            // before springing the scroll view back to the origin.
            yield return null;
            this.grid.repositionNow = true;
        }
        if (this.springPanel != null)
        {
            yield return null;
            SpringPanel.Begin(this.scrollView.gameObject, Vector3.zero, 13f);
        }
    }
    private void UpdateCanJoinedTeamsResult(List<SearchTeam> result)
    {
        this.searchTeamModel.SearchResultLabel = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("RecommendResultLabel");
        this.searchTeamModel.NoResultFoundVisible = false;
        // Unlike the search path, this clears and rebuilds every row and applies no can-join
        // filter.
        this.searchTeamModel.Table.Clear();
        for (int i = 0; i < result.Count; i++)
        {
            TeamLeaderboardItemModel teamLeaderboardItemModel = new TeamLeaderboardItemModel();
            this.DisplaySearchResultItem(teamLeaderboardItemModel, result[i], i);
            this.searchTeamModel.Table.Add(teamLeaderboardItemModel);
        }
        this.grid.repositionNow = true;
    }
    private void DisplaySearchResultItem(TeamLeaderboardItemModel item, SearchTeam dataItem, int index)
    {
      item.TeamId = dataItem.TeamId;
      item.TeamName = dataItem.TeamName;
      item.TeamAvatar = dataItem.TeamAvatar;
      item.TeamPoint = dataItem.SeasonPoint;
      item.TeamType = UIDataUtils.GetTeamType((int) dataItem.TeamType);
      // The leading newline puts the member count on its own line in the label.
      item.TeamMemberCount = "\n" + dataItem.TeamMemberCount;
      // The background sprite is chosen by row position.
      item.BKGSprite = UIDataUtils.GetBottmButtonListItemSprite(index);
      item.BKGColor = Color.white;
      item.Visible = true;
    }
    private void ShowSearchTeamPopupButton(Vector3 pos, int teamId)
    {
        // Zeroes the depth component of the incoming position before the popup anchor is moved
        // there.
        pos.z = 0f;
        this.searchTeamPopupButtonsPage.anchor.transform.position = pos;
        this.searchTeamPopupButtonsPage.Init(teamId, base.pageName, -1, -1);
    }
    private void OnDestroy()
    {
        // Removes the same handlers Awake registered, matched by target method.
        Messenger<List<SearchTeam>>.RemoveListener("UpdateSearchTeamResult", new Callback<List<SearchTeam>>(this.UpdateSearchTeamResult));
        Messenger<List<SearchTeam>>.RemoveListener("UpdateCanJoinedTeamsResult", new Callback<List<SearchTeam>>(this.UpdateCanJoinedTeamsResult));
        Messenger<Vector3, int>.RemoveListener("ShowSearchTeamPopupButton", new Callback<Vector3, int>(this.ShowSearchTeamPopupButton));
        this.searchTeamModel.ShowAdvancedOptionsProperty.OnChange -= new EZData.NotifyPropertyChanged(this.OnChange);
    }
}
