/*
 * Drives a team search page. When the page is shown, it reads filter settings from the page
 * parameters, loads a page of recommended teams and starts a once-per-second check of whether the
 * user may create a team. A text search or a change-batch tap sends a JSON-RPC request, parses the
 * returned dictionaries into TeamProfile lists, and UpdateTeamList writes them into the bound
 * TeamList through the loop scroll wrapper. The _isRecommend flag records which list is on screen,
 * so a tapped item is looked up in the matching list. OnDismiss undoes the event subscription and
 * the repeating check that OnBringIn set up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UGUIBinding;
using XLua;

namespace VelviVo {
    using Dravinix;
    [Hotfix]
    public class Team_SearchPage : AbstractPage {
        private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateSearchTextProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateSearchResultLabelProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateSearchResultHeaderProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateCreateTextProperty = new UIBinding.Property<string>();
        private readonly UIBinding.BoolProperty _privateCanCreateTeamProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Collection<TeamItem> _privateTeamList = new UIBinding.Collection<TeamItem>();
        private readonly UIBinding.FloatProperty _privateScrollViewPositionProperty = new UIBinding.FloatProperty();
        /// <summary>
        /// Search filters sent with each SearchTeam request. These initial values are replaced in
        /// OnBringIn every time the page is shown.
        /// </summary>
        private bool _canJoinOnly = false;
        private int _memberMin = 1;
        private int _memberMax = 30;
        private int _minHonorValue = 0;
        public string Title {
            get {
                return _privateTitleProperty.GetValue();
            }
            set {
                _privateTitleProperty.SetValue(value, false);
            }
        }
        public string SearchText {
            get {
                return _privateSearchTextProperty.GetValue();
            }
            set {
                _privateSearchTextProperty.SetValue(value, false);
            }
        }
        public string SearchResultLabel {
            get {
                return _privateSearchResultLabelProperty.GetValue();
            }
            set {
                _privateSearchResultLabelProperty.SetValue(value, false);
            }
        }
        public string SearchResultHeader {
            get {
                return _privateSearchResultHeaderProperty.GetValue();
            }
            set {
                _privateSearchResultHeaderProperty.SetValue(value, false);
            }
        }
        public string CreateText {
            get {
                return _privateCreateTextProperty.GetValue();
            }
            set {
                _privateCreateTextProperty.SetValue(value, false);
            }
        }
        public bool CanCreateTeam {
            get {
                return _privateCanCreateTeamProperty.GetValue();
            }
            set {
                _privateCanCreateTeamProperty.SetValue(value, false);
            }
        }
        public UIBinding.Collection<TeamItem> TeamList {
            get {
                return _privateTeamList;
            }
        }
        public float ScrollViewPosition {
            get {
                return _privateScrollViewPositionProperty.GetValue();
            }
            set {
                _privateScrollViewPositionProperty.SetValue(value, false);
            }
        }
        /// <summary>
        /// Empty or null search text only shows a warning and sends nothing. Otherwise the callback
        /// replaces _searchTeams with the parsed, sorted results, or clears it when the reply has
        /// no list or an empty one, and then displays it.
        /// </summary>
        public void OnTapSearch() {
            if (string.IsNullOrEmpty(SearchText)) {
                MonoSingleton<TipsMar>.Inst.Create("SearchTip", TipsType.Warning);
            }
            else {
                // The can-join filter is sent as 1 or 0, and search results are parsed without
                // blacklist filtering.
                AsyncJsonRPC.OnRequestSuccess(Client.Request("SearchTeam", SearchText, _minHonorValue, _memberMin, _memberMax, _canJoinOnly ? 1 : 0), delegate(JsonRPCResult result)
                {
                    if (result["SeachedTeams"] is List<object> teamsObj && teamsObj.Count > 0) {
                        _searchTeams = ParseTeams(teamsObj, false);
                    }
                    else {
                        _searchTeams.Clear();
                    }
                    UpdateTeamList(_searchTeams, false);
                });
                // Set as soon as the request is sent, before the reply arrives.
                SearchResultHeader = LanguageManager.GetAddColonValue("SearchResultLabel", AppendPos.Rear);
            }
        }
        /// <summary>
        /// Passes the current filters under the same keys that OnBringIn reads back, so renaming a
        /// key on only one side breaks the round trip.
        /// </summary>
        public void OnTapAdvanceSearch() {
            PageMgr.ShowPopPage("Team_AdvancedSearchPage", PageParam.Hash("MinMember", _memberMin, "MaxMember", _memberMax, "MinHonorValue", _minHonorValue, "CanJoinOnly", _canJoinOnly));
        }
        private int _recommendPage = 1;
        private bool _isRecommend = false;
        /// <summary>
        /// Example: from page 1 a tap requests page 2 with forceUpdate, so the cached batch is
        /// always fetched again.
        /// </summary>
        public void OnTapChangeBatch() {
            _recommendPage++;
            GetRecommendTeams(_recommendPage, true);
        }
        /// <summary>
        /// CanCreateTeam is refreshed by CheckLeftTime, so this acts on the result of its last
        /// check.
        /// </summary>
        public void OnTapCreateTeam() {
            if (CanCreateTeam) {
                PageMgr.ShowPopPage("Team_CreatePage", null);
            }
            else {
                MonoSingleton<TipsMar>.Inst.Create("CanNotCreatTeamTip", TipsType.Warning);
            }
        }
        public override void OnCreate() {
            Title = LanguageManager.GetValue("SearchTeamTitle");
        }
        /// <summary>
        /// Every time the page is shown, the filters take those that the advanced search passes, or
        /// their defaults, and the recommendation paging restarts at page 1.
        /// </summary>
        public override void OnBringIn() {
            PageHepler.ActiveCamera3D(false);
            ScrollViewPosition = 0f;
            _canJoinOnly = Param.ContainsKey("CanJoinOnly") && (bool)Param["CanJoinOnly"];
            _memberMin = Param.ContainsKey("MinMember") ? (int)Param["MinMember"] : 1;
            // Without a passed MaxMember, the upper bound comes from the misc config entry
            // MaxTeamMembers.
            _memberMax = Param.ContainsKey("MaxMember") ? (int)Param["MaxMember"] : CfgDataCollection.GetMiscCfgData(true).Get("MaxTeamMembers", 0);
            _minHonorValue = Param.ContainsKey("MinHonorValue") ? (int)Param["MinHonorValue"] : 0;
            // The guard keeps a second repeating check from stacking if the page is brought in
            // while one still runs. The first call happens at once, then once every second.
            if (!IsInvoking("CheckLeftTime")) {
                InvokeRepeating("CheckLeftTime", 0f, 1f);
            }
            _recommendPage = 1;
            // Subscribed here and removed in OnDismiss. Each show must be paired with a dismiss,
            // or the handler would run twice per selection.
            TeamList.OnItemSelect += TeamList_OnItemSelect;
            // Not forced, so a recommendation list cached from an earlier show is displayed again
            // without a request.
            GetRecommendTeams(_recommendPage);
        }
        public override void OnDismiss() {
            TeamList.OnItemSelect -= TeamList_OnItemSelect;
            // Cancels every Invoke on this object, including CheckLeftTime if it has not already
            // stopped itself.
            CancelInvoke();
            PageHepler.ActiveCamera3D(true);
        }
        private static void FilterSearchTeams(List<TeamProfile> list, bool canJoinOnly, int minHonorValue, int memberMin, int memberMax) {
            if (list != null && list.Count > 0) {
                var needRemoveIds = new List<int>();
                foreach (var info in list) {
                    if (canJoinOnly && info.TeamType != 0)
                    {
                        needRemoveIds.Add(info.id);
                        continue;
                    }
                    if (minHonorValue > 0 && info.TotalHonorValue < minHonorValue)
                    {
                        needRemoveIds.Add(info.id);
                        continue;
                    }
                    if (memberMin > 1 && info.TeamMemberCount < memberMin)
                    {
                        needRemoveIds.Add(info.id);
                        continue;
                    }
                    if (info.TeamMemberCount > memberMax)
                    {
                        needRemoveIds.Add(info.id);
                        continue;
                    }
                    if (info.InBlackList(Singleton<UserProfile>.Inst.id)) {
                        needRemoveIds.Add(info.id);
                        continue;
                    }
                }
                if (needRemoveIds.Count > 0) {
                    list.RemoveAll(team => needRemoveIds.Contains(team.id));
                }
            }
        }
        /// <summary>
        /// Search and recommendation results are kept in separate lists, so loading one does not
        /// discard the other. _isRecommend decides which list a tap refers to.
        /// </summary>
        private List<TeamProfile> _searchTeams = new List<TeamProfile>();
        private List<TeamProfile> _recommendTeams = new List<TeamProfile>();
        /// <summary>
        /// Requests the given page from the server when forced or when nothing is cached, so an
        /// empty cache always triggers a request. A reply without a non-empty list clears the
        /// cache. Parsed recommended teams are filtered against the blacklist.
        /// </summary>
        private void GetRecommendTeams(int page, bool forceUpdate = false) {
            if (forceUpdate || _recommendTeams.Count <= 0) {
                AsyncJsonRPC.OnRequestSuccess(Client.Request("GetCanJoinedTeams", page), delegate(JsonRPCResult result)
                {
                    if (result["CanJoinedTeams"] is List<object> teamsObj && teamsObj.Count > 0)
                    {
                        _recommendTeams = ParseTeams(teamsObj, true);
                    }
                    else
                    {
                        _recommendTeams.Clear();
                    }
                    UpdateTeamList(_recommendTeams, true);
                });
            }
            else {
                UpdateTeamList(_recommendTeams, true);
            }
        }
        public UGUILoopItemWrapper LoopItemWrapper;
        private void UpdateTeamList(List<TeamProfile> teams, bool isRecommend) {
            // Tells the loop scroll view how many rows exist before the items are filled.
            LoopItemWrapper.SetMaxIndex(teams.Count);
            for (int i = 0; i < teams.Count; ++i) {
                // Items 0 to Count-1 are fetched from TeamList by index through
                // UIBindingHelper.GetItem and refilled. Items past the new count are hidden rather
                // than removed.
                TeamItem item = UIBinding.UIBindingHelper.GetItem<TeamItem>(i, TeamList);
                item.Update(teams[i]);
            }
            for (int i = teams.Count; i < TeamList.Count; ++i) {
                TeamList.GetItem(i).Visible = false;
            }
            // With no teams, the not-found message is set only after the page has finished coming
            // in; until then the label keeps its previous text. Example: an empty search gives
            // SearchTeamNotExist, and an empty recommendation page gives RecommendTeamNotExist.
            if (teams.Count == 0) {
                if (IsFinishedBringIn) {
                    SearchResultLabel = LanguageManager.GetValue(isRecommend ? "RecommendTeamNotExist" : "SearchTeamNotExist");
                }
            }
            else {
                SearchResultLabel = string.Empty;
            }
            // Scrolls back to the top and records which list is now shown, which
            // TeamList_OnItemSelect relies on.
            ScrollViewPosition = 0f;
            _isRecommend = isRecommend;
        }
        /// <summary>
        /// Entries that are not string-keyed dictionaries are skipped. The result is sorted with
        /// CompareHonorValue before it is returned.
        /// </summary>
        private List<TeamProfile> ParseTeams(List<object> teams, bool filterBlackList) {
            var list = new List<TeamProfile>(teams.Count);
            foreach (var obj in teams) {
                if (obj is Dictionary<string, object> team) {
                    var profile = new TeamProfile();
                    profile.LoadTeam(team, -1L);
                    //如果在黑名单中则不加入列表
                    if (filterBlackList && !profile.InBlackList(Singleton<UserProfile>.Inst.id)) {
                        list.Add(profile);
                    }
                    else if (!filterBlackList) {
                        list.Add(profile);
                    }
                }
            }
            Sort.QuikSort(list, CompareHonorValue);
            return list;
        }
        /// <summary>
        /// A team tapped in the list (once the server has it still) opens its team page.
        /// </summary>
        private void TeamList_OnItemSelect(UIBinding.ItemContext itemContext) {
            // The selection is cleared before it is acted on.
            TeamList.SelectedItem = null;
            var teams = _isRecommend ? _recommendTeams : _searchTeams;
            // Ignores an index beyond the current list, such as an item left over after a shorter
            // list was loaded.
            if (itemContext.PositionIndex < teams.Count) {
                PageMgr.ShowBasePage("Team_TeamPage", PageParam.Hash("TeamProfile", teams[itemContext.PositionIndex], "IsRankPage", false));
            }
        }
        /// <summary>
        /// Returns true when the first team has the lower total honor value. The resulting order is
        /// decided by Sort.QuikSort.
        /// </summary>
        private bool CompareHonorValue(TeamProfile l1, TeamProfile l2) {
            return l1.TotalHonorValue < l2.TotalHonorValue;
        }
        /// <summary>
        /// Runs every second from OnBringIn. While creation is blocked, it shows the remaining time
        /// formatted by TimeFormatter inside a color tag; once creation is allowed, it shows the
        /// create label and cancels its own repeat.
        /// </summary>
        private void CheckLeftTime() {
            long leftTime;
            CanCreateTeam = ProfileMgr.TeamEtcProfile.CanJoinOrCreatTeam(out leftTime);
            if (CanCreateTeam) {
                CreateText = LanguageManager.GetValue("CreateTeam");
                CancelInvoke("CheckLeftTime");
            }
            else {
                CreateText = LanguageManager.GetValue("CreateTimeLeft", "<color=#38D5FEFF>" + TimeFormatter.FormatTime(leftTime, TimeFormatter.TimeUnitType.t3) + "</color>");
            }
        }
        public void OnTapReturn() {
            // Hides this page, then shows the main page as the base page.
            Hide();
            PageMgr.ShowBasePage("MainPage");
        }
    }
}
