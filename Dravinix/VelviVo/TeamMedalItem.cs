/*
 * Binds one row of the team leaderboard list to the UI and handles a tap on it.
 * TopTeamPage.SetItem writes every bound property and the teamId field each time it fills the row,
 * and each property reads and writes its own private binding property. A tap opens the player's
 * own team page straight from the locally held profile. For any other team it asks the server for
 * that team's details and opens its page once the reply arrives.
 */
namespace VelviVo
{
    using System;
    using System.Runtime.CompilerServices;
    using UIBinding;

    public partial class TeamMedalItem : UIBinding.ItemContext
    {
        /// <summary>
        /// Backing stores for the public properties below, one each.
        /// </summary>
        private readonly BoolProperty _privateIsOutProperty = new BoolProperty();
        private readonly BoolProperty _privateIsMyProperty = new BoolProperty();
        private readonly Property<string> _privateBgIconProperty = new Property<string>();
        private readonly Property<string> _privateTeamNameProperty = new Property<string>();
        private readonly IntProperty _privateMedalNumProperty = new IntProperty();
        private readonly BoolProperty _privateIsFrontProperty = new BoolProperty();
        private readonly Property<string> _privateRankIconProperty = new Property<string>();
        private readonly IntProperty _privateRankProperty = new IntProperty();
        private readonly Property<string> _privateTeamIconProperty = new Property<string>();
        private readonly Property<string> _privatePlayerNumProperty = new Property<string>();
        /// <summary>
        /// A plain field, not a bound property: TopTeamPage.SetItem sets it, and only OnTapItem
        /// reads it, to choose and request the team page.
        /// </summary>
        public int teamId;

        public TeamMedalItem()
        {
        }

        public void OnTapItem()
        {
            // The player's own team opens from Dravinix.ProfileMgr.TeamProfile with no server
            // call; both branches pass IsRankPage as true.
            if (this.teamId == Singleton<UserProfile>.Inst.TeamId)
            {
                PageParam param1 = PageParam.Hash(new object[] { "TeamProfile", Dravinix.ProfileMgr.TeamProfile, "IsRankPage", true });
                PageMgr.ShowBasePage("Team_MyPage", param1, null, null);
            }
            else
            {
                // Other teams need a GetTeamInfo request keyed by teamId; OnTeamInfoReceived is
                // the success handler that builds and shows the page.
                AsyncJsonRPC.OnRequestSuccess(Client.Request("GetTeamInfo", new object[] { this.teamId }), new Action<JsonRPCResult>(OnTeamInfoReceived));
            }
        }

        /// <summary>
        /// The reply holds the team's fields; the team page shows it with a way back to the rank
        /// page.
        /// </summary>
        private void OnTeamInfoReceived(JsonRPCResult result)
        {
            var profile = new Dravinix.TeamProfile();
            profile.LoadTeam(result, -1L);
            PageMgr.ShowBasePage("Team_TeamPage", PageParam.Hash("TeamProfile", profile, "IsRankPage", true));
        }

        /// <summary>
        /// SetItem sets this true on every row it fills, and DisplayItem sets it false on rows left
        /// over beyond the current list length.
        /// </summary>
        public bool IsOut
        {
            get { return this._privateIsOutProperty.GetValue(); }
            set { this._privateIsOutProperty.SetValue(value, false); }
        }

        public bool IsMy
        {
            get { return this._privateIsMyProperty.GetValue(); }
            set { this._privateIsMyProperty.SetValue(value, false); }
        }

        public string BgIcon
        {
            get { return this._privateBgIconProperty.GetValue(); }
            set { this._privateBgIconProperty.SetValue(value, false); }
        }

        public string TeamName
        {
            get { return this._privateTeamNameProperty.GetValue(); }
            set { this._privateTeamNameProperty.SetValue(value, false); }
        }

        public int MedalNum
        {
            get { return this._privateMedalNumProperty.GetValue(); }
            set { this._privateMedalNumProperty.SetValue(value, false); }
        }

        /// <summary>
        /// True when the row's Rank is below 4; then RankIcon is written and Rank is left as it
        /// was, otherwise only Rank is written.
        /// </summary>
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

        /// <summary>
        /// Text of the form members/Teamcount, for example "12/20" for 12 members and a Teamcount
        /// of 20.
        /// </summary>
        public string PlayerNum
        {
            get { return this._privatePlayerNumProperty.GetValue(); }
            set { this._privatePlayerNumProperty.SetValue(value, false); }
        }
    }
}
