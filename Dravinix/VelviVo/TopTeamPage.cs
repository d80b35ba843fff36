/*
 * Shows the season's top-team leaderboard, the player's own team line, the season's start and time
 * left, and a reward flag. OnBringIn sets the season start text, starts a once-per-second
 * SetLimitTime timer and sends GetSeasonTopTeams. The reply is parsed entry by entry into
 * TeamLeaderboard objects, sorted with CompareRank and handed to DisplayItem. DisplayItem fills
 * one TeamMedalItem per entry through SetItem, picks out the player's own team for SetMyRank, then
 * marks any leftover rows. OnDestroy cancels the timer.
 */
namespace VelviVo
{
    using LeanCloud;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UIBinding;
    using UnityEngine;
    using UnityEngine.UI;

    public class TopTeamPage : AbstractPage
    {
        /// <summary>
        /// Backing stores for the page-level properties below; the group from Rank to RankIcon
        /// describes the player's own team, and only SetMyRank writes it.
        /// </summary>
        private readonly Property<string> _privateMyRankProperty = new Property<string>();
        private readonly BoolProperty _privateHasRewardProperty = new BoolProperty();
        private readonly Property<string> _privateSeasonTimeProperty = new Property<string>();
        private readonly Property<string> _privateSeasonLeftTimeProperty = new Property<string>();
        private readonly BoolProperty _privateIsNotListedProperty = new BoolProperty();
        private readonly IntProperty _privateRankProperty = new IntProperty();
        private readonly Property<string> _privateTeamIconProperty = new Property<string>();
        private readonly Property<string> _privateTeamNameProperty = new Property<string>();
        private readonly Property<string> _privatePlayerNumProperty = new Property<string>();
        private readonly IntProperty _privateMedalNumProperty = new IntProperty();
        /// <summary>
        /// Row items for the list; DisplayItem reaches them by index through
        /// UIBindingHelper.GetItem.
        /// </summary>
        private readonly Collection<TeamMedalItem> _privateItemList = new Collection<TeamMedalItem>();
        private readonly BoolProperty _privateIsFrontProperty = new BoolProperty();
        private readonly Property<string> _privateRankIconProperty = new Property<string>();
        /// <summary>
        /// OnBringIn scrolls rect to the top each time; LoopItemWrapper is told how many valid
        /// entries the reply held.
        /// </summary>
        public ScrollRect rect;
        public LoopItemWrapper LoopItemWrapper;

        public TopTeamPage()
        {
        }

        public void DetailInfo()
        {
            PageMgr.ShowPopPage("PopPage_TopTeamInfo", null);
        }

        /// <summary>
        /// Only forwards to SeasonProfile; the next SetLimitTime tick refreshes HasReward, not this
        /// method.
        /// </summary>
        public void ClickReward()
        {
            Dravinix.ProfileMgr.SeasonProfile.ReceiveTeamSeasonReward();
        }

        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            this.SeasonTime = Dravinix.LocalizeUtils.GetSeasonTime(Dravinix.ProfileMgr.SeasonProfile.StartAt);
            // Unity's InvokeRepeating calls SetLimitTime by name at once and then every second,
            // and CancelInvoke in OnDestroy stops it; renaming the method would stop the timer
            // without any compile error.
            base.InvokeRepeating("SetLimitTime", 0f, 1f);
            this.GetTopTeamInfo();
            // A normalized vertical position of 1 is the top of a Unity ScrollRect.
            this.rect.verticalNormalizedPosition = 1f;
            // The own-team line starts not listed with empty text; SetMyRank changes it only when
            // the reply holds at least one valid entry.
            this.MyRank = string.Empty;
            this.IsNotListed = true;
        }

        public override void OnDestroy()
        {
            base.CancelInvoke();
        }

        private void GetTopTeamInfo()
        {
            AsyncJsonRPC.OnRequestSuccess(Client.RequestWithoutMask("GetSeasonTopTeams", new object[0]), new Action<JsonRPCResult>(result =>
            {
                // A reply without a TopTeams list returns here, leaving the rows and the own-team
                // line as they were.
                List<object> topTeams = result["TopTeams"] as List<object>;
                if (topTeams == null)
                {
                    return;
                }
                List<TeamLeaderboard> pList = new List<TeamLeaderboard>(topTeams.Count);
                // Entries that are not dictionaries, or that ParseLeaderboardItemData rejects, are
                // skipped, so pList may be shorter than TopTeams.
                foreach (object entry in topTeams)
                {
                    Dictionary<string, object> tempDict = entry as Dictionary<string, object>;
                    if (tempDict == null)
                    {
                        continue;
                    }
                    TeamLeaderboard team = ParseLeaderboardItemData(tempDict);
                    if (team != null)
                    {
                        pList.Add(team);
                    }
                }
                // The count is taken before sorting; sorting only reorders, so the count stays the
                // same.
                this.LoopItemWrapper.SetMaxIndex(pList.Count);
                // CompareRank tells whether the first entry's Rank is greater than the second's;
                // the order that results gives the row positions DisplayItem uses.
                Sort.QuikSort<TeamLeaderboard>(pList, new Func<TeamLeaderboard, TeamLeaderboard, bool>(this.CompareRank));
                if (pList.Count > 0)
                {
                    this.DisplayItem(pList);
                }
            }));
        }

        /// <summary>
        /// Builds the localized SeasonExpireIn label, the localized colon, then the remaining time
        /// inside a rich-text color tag.
        /// </summary>
        private void SetLimitTime()
        {
            this.SeasonLeftTime = LanguageManager.GetValue("SeasonExpireIn") + LanguageManager.GetValue(":") + "<color=#93BFF4FF>" + Dravinix.TimeFormatter.FormatTime(Dravinix.ProfileMgr.SeasonProfile.SeasonLeftTime, Dravinix.TimeFormatter.TimeUnitType.t3) + "</color>";
            this.HasReward = Dravinix.ProfileMgr.SeasonProfile.HasTeamSeasonReward();
        }

        /// <summary>
        /// Strict greater-than: equal ranks compare false both ways.
        /// </summary>
        private bool CompareRank(TeamLeaderboard l1, TeamLeaderboard l2) => 
            (l1.Rank > l2.Rank);

        /// <summary>
        /// Fills rows 0 to pList.Count-1 in list order, then calls SetMyRank. The own team is the
        /// last entry whose TeamId equals the player's TeamId.
        /// </summary>
        private void DisplayItem(List<TeamLeaderboard> pList)
        {
            TeamLeaderboard myTeam = null;
            int index = 0;
            while (true)
            {
                if (index >= pList.Count)
                {
                    this.SetMyRank(myTeam);
                    // Here index carries on from pList.Count, so only rows past the new list
                    // length are marked; with 10 items and 7 teams, rows 0 to 6 are filled and
                    // rows 7 to 9 get IsOut false.
                    while (true)
                    {
                        if (index >= this.ItemList.Count)
                        {
                            return;
                        }
                        TeamMedalItem item = UIBinding.UIBindingHelper.GetItem<TeamMedalItem>(index, this.ItemList);
                        item.IsOut = false;
                        index++;
                    }
                }
                if (pList[index].TeamId == Singleton<UserProfile>.Inst.TeamId)
                {
                    myTeam = pList[index];
                }
                TeamMedalItem pItem = UIBinding.UIBindingHelper.GetItem<TeamMedalItem>(index, this.ItemList);
                TeamLeaderboard pCfg = pList[index];
                this.SetItem(pItem, pCfg);
                index++;
            }
        }

        /// <summary>
        /// Three outcomes: not in a team, in a team that is absent from the list, or listed, with
        /// its details copied from myTeam.
        /// </summary>
        private void SetMyRank(TeamLeaderboard myTeam)
        {
            if (!Singleton<UserProfile>.Inst.InTeam)
            {
                this.IsNotListed = true;
                this.MyRank = LanguageManager.GetValue("NotAdmittedToTheTeam");
            }
            else if (myTeam == null)
            {
                this.IsNotListed = true;
                this.MyRank = LanguageManager.GetValue("NotListed");
            }
            else
            {
                this.IsNotListed = false;
                // Ranks 1 to 3 show an icon, and 0, the parser's default for a missing Rank, shows
                // as a number; Rank 2 gives an icon, while Rank 5 sets Rank to 5.
                this.IsFront = (myTeam.Rank < 4) && (myTeam.Rank != 0);
                if (this.IsFront)
                {
                    this.RankIcon = Dravinix.UIDataUtils.GetRankIcon(myTeam.Rank);
                }
                else
                {
                    this.Rank = myTeam.Rank;
                }
                this.TeamIcon = myTeam.TeamAvatar;
                this.TeamName = myTeam.TeamName;
                // With TMC 12 and TC 20 this gives "12/20".
                this.PlayerNum = myTeam.TeamMemberCount.ToString() + "/" + myTeam.Teamcount;
                this.MedalNum = myTeam.HonorValue;
            }
        }

        private void SetItem(TeamMedalItem pItem, TeamLeaderboard pCfg)
        {
            pItem.IsOut = true;
            // Unlike SetMyRank there is no zero check here, so any Rank below 4, including 0,
            // counts as front.
            pItem.IsFront = pCfg.Rank < 4;
            pItem.IsMy = Singleton<UserProfile>.Inst.TeamId == pCfg.TeamId;
            // The background depends on the item's PositionIndex and on whether it is the player's
            // team, so IsMy must be set before this line.
            pItem.BgIcon = Dravinix.UIDataUtils.GetListItemBgIcon(pItem.PositionIndex, pItem.IsMy);
            if (pItem.IsFront)
            {
                pItem.RankIcon = Dravinix.UIDataUtils.GetRankIcon(pCfg.Rank);
            }
            else
            {
                pItem.Rank = pCfg.Rank;
            }
            pItem.TeamIcon = pCfg.TeamAvatar;
            pItem.TeamName = pCfg.TeamName;
            pItem.MedalNum = pCfg.HonorValue;
            pItem.PlayerNum = pCfg.TeamMemberCount.ToString() + "/" + pCfg.Teamcount;
            // OnTapItem reads this to decide which team page to open.
            pItem.teamId = pCfg.TeamId;
        }

        /// <summary>
        /// Returns null when the id key is missing or its value reads as 0, the default passed to
        /// TryGetInt; any other missing key falls back to 0 or an empty string.
        /// </summary>
        public static TeamLeaderboard ParseLeaderboardItemData(Dictionary<string, object> tempDict)
        {
            if (!tempDict.ContainsKey("id"))
            {
                return null;
            }
            int num = Dravinix.DataUtil.TryGetInt(tempDict, "id", 0);
            if (num == 0)
            {
                return null;
            }
            return new TeamLeaderboard { 
                TeamId = num,
                TeamName = Dravinix.DataUtil.TryGetString(tempDict, "TN", string.Empty),
                Rank = Dravinix.DataUtil.TryGetInt(tempDict, "Rank", 0),
                HonorValue = Dravinix.DataUtil.TryGetInt(tempDict, "HV", 0),
                Teamcount = Dravinix.DataUtil.TryGetInt(tempDict, "TC", 0),
                TeamMemberCount = Dravinix.DataUtil.TryGetInt(tempDict, "TMC", 0),
                TeamAvatar = Dravinix.DataUtil.TryGetString(tempDict, "TA", string.Empty)
            };
        }

        /// <summary>
        /// Text shown when the player's team has no list row; SetMyRank sets it, and OnBringIn
        /// clears it.
        /// </summary>
        public string MyRank
        {
            get { return this._privateMyRankProperty.GetValue(); }
            set { this._privateMyRankProperty.SetValue(value, false); }
        }

        /// <summary>
        /// Refreshed every second from SeasonProfile.HasTeamSeasonReward.
        /// </summary>
        public bool HasReward
        {
            get { return this._privateHasRewardProperty.GetValue(); }
            set { this._privateHasRewardProperty.SetValue(value, false); }
        }

        public string SeasonTime
        {
            get { return this._privateSeasonTimeProperty.GetValue(); }
            set { this._privateSeasonTimeProperty.SetValue(value, false); }
        }

        public string SeasonLeftTime
        {
            get { return this._privateSeasonLeftTimeProperty.GetValue(); }
            set { this._privateSeasonLeftTimeProperty.SetValue(value, false); }
        }

        public bool IsNotListed
        {
            get { return this._privateIsNotListedProperty.GetValue(); }
            set { this._privateIsNotListedProperty.SetValue(value, false); }
        }

        public int Rank
        {
            get { return this._privateRankProperty.GetValue(); }
            set { this._privateRankProperty.SetValue(value, false); }
        }

        public string TeamIcon
        {
            get { return this._privateTeamIconProperty.GetValue(); }
            set { this._privateTeamIconProperty.SetValue(value, false); }
        }

        public string TeamName
        {
            get { return this._privateTeamNameProperty.GetValue(); }
            set { this._privateTeamNameProperty.SetValue(value, false); }
        }

        public string PlayerNum
        {
            get { return this._privatePlayerNumProperty.GetValue(); }
            set { this._privatePlayerNumProperty.SetValue(value, false); }
        }

        public int MedalNum
        {
            get { return this._privateMedalNumProperty.GetValue(); }
            set { this._privateMedalNumProperty.SetValue(value, false); }
        }

        public Collection<TeamMedalItem> ItemList =>
            this._privateItemList;

        public bool IsFront
        {
            get { return this._privateIsFrontProperty.GetValue(); }
            set { this._privateIsFrontProperty.SetValue(value, false); }
        }

        public string RankIcon
        {
            get { return this._privateRankIconProperty.GetValue(); }
            set { this._privateRankIconProperty.SetValue(value, false); }
        }
    }
}
