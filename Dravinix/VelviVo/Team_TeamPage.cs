/*
 * Shows one team's profile and its ranked member list, with a join button for players who have no
 * team and a pop-up bubble for tapping a member. OnBringIn reads the team from Param into
 * _teamProfile. UpdateTeamInfo copies its fields into bindable UIBinding properties, and
 * UpdateMemberList orders the members and fills MemberList items. OnCreate must run before
 * OnBringIn or ShowBubble, because it creates the Bubble that both use. While the join button is
 * shown, CheckLeftTime runs once a second and sets CanJoinTeam and the button text, which
 * OnTapJoin then reads. Every member first reads a static XLua DelegateBridge; when that bridge is
 * non-null, the call goes to it and the C# body is skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


namespace VelviVo
{
    using Dravinix;
    public class Team_TeamPage : AbstractPage
    {
        /// <summary>
        /// The constructor does not return after calling its bridge, so field initializers and the
        /// bridge both take effect. When no bridge is set, it does nothing beyond those
        /// initializers.
        /// </summary>
        public Team_TeamPage()
        {
            XLua.DelegateBridge _c_ctor = _c__Hotfix0_ctor;
            if (_c_ctor != null)
            {
                _c_ctor.__Gen_Delegate_Imp70(this);
            }
        }

        #region property
        #region team
        /// <summary>
        /// Each displayed value comes in a pair. A readonly UIBinding property holds the value, and
        /// a plain wrapper reads and writes it. The wrapper goes through the public property getter
        /// rather than the field, so a bridge on that getter also redirects the wrapper.
        /// </summary>
        readonly UIBinding.Property<string> _privateTeamNameProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> TeamNameProperty
        {
            get {
                XLua.DelegateBridge _f_get_TeamNameProperty = __Hotfix0_get_TeamNameProperty;
                if (_f_get_TeamNameProperty != null)
                {
                    return _f_get_TeamNameProperty.__Gen_Delegate_Imp199(this);
                }

                return _privateTeamNameProperty;
            }
        }
        public string TeamName
        {
            get {
                XLua.DelegateBridge _f_get_TeamName = __Hotfix0_get_TeamName;
                if (_f_get_TeamName != null)
                {
                    return _f_get_TeamName.__Gen_Delegate_Imp59(this);
                }

                return TeamNameProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_TeamName = __Hotfix0_set_TeamName;
                if (_f_set_TeamName != null)
                {
                    _f_set_TeamName.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                TeamNameProperty.SetValue(value);
            }
        }
        readonly UIBinding.Property<string> _privateTeamAvatarProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> TeamAvatarProperty
        {
            get {
                XLua.DelegateBridge _f_get_TeamAvatarProperty = __Hotfix0_get_TeamAvatarProperty;
                if (_f_get_TeamAvatarProperty != null)
                {
                    return _f_get_TeamAvatarProperty.__Gen_Delegate_Imp199(this);
                }

                return _privateTeamAvatarProperty;
            }
        }
        public string TeamAvatar
        {
            get {
                XLua.DelegateBridge _f_get_TeamAvatar = __Hotfix0_get_TeamAvatar;
                if (_f_get_TeamAvatar != null)
                {
                    return _f_get_TeamAvatar.__Gen_Delegate_Imp59(this);
                }

                return TeamAvatarProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_TeamAvatar = __Hotfix0_set_TeamAvatar;
                if (_f_set_TeamAvatar != null)
                {
                    _f_set_TeamAvatar.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                TeamAvatarProperty.SetValue(value);
            }
        }
        readonly UIBinding.Property<string> _privateTeamTagProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> TeamTagProperty
        {
            get {
                XLua.DelegateBridge _f_get_TeamTagProperty = __Hotfix0_get_TeamTagProperty;
                if (_f_get_TeamTagProperty != null)
                {
                    return _f_get_TeamTagProperty.__Gen_Delegate_Imp199(this);
                }

                return _privateTeamTagProperty;
            }
        }
        public string TeamTag
        {
            get {
                XLua.DelegateBridge _f_get_TeamTag = __Hotfix0_get_TeamTag;
                if (_f_get_TeamTag != null)
                {
                    return _f_get_TeamTag.__Gen_Delegate_Imp59(this);
                }

                return TeamTagProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_TeamTag = __Hotfix0_set_TeamTag;
                if (_f_set_TeamTag != null)
                {
                    _f_set_TeamTag.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                TeamTagProperty.SetValue(value);
            }
        }
        readonly UIBinding.Property<string> _privateTeamDescProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> TeamDescProperty
        {
            get {
                XLua.DelegateBridge _f_get_TeamDescProperty = __Hotfix0_get_TeamDescProperty;
                if (_f_get_TeamDescProperty != null)
                {
                    return _f_get_TeamDescProperty.__Gen_Delegate_Imp199(this);
                }

                return _privateTeamDescProperty;
            }
        }
        public string TeamDesc
        {
            get {
                XLua.DelegateBridge _f_get_TeamDesc = __Hotfix0_get_TeamDesc;
                if (_f_get_TeamDesc != null)
                {
                    return _f_get_TeamDesc.__Gen_Delegate_Imp59(this);
                }

                return TeamDescProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_TeamDesc = __Hotfix0_set_TeamDesc;
                if (_f_set_TeamDesc != null)
                {
                    _f_set_TeamDesc.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                TeamDescProperty.SetValue(value);
            }
        }
        readonly UIBinding.IntProperty _privateTeamHonorValueProperty = new UIBinding.IntProperty();
        public UIBinding.IntProperty TeamHonorValueProperty
        {
            get {
                XLua.DelegateBridge _f_get_TeamHonorValueProperty = __Hotfix0_get_TeamHonorValueProperty;
                if (_f_get_TeamHonorValueProperty != null)
                {
                    return _f_get_TeamHonorValueProperty.__Gen_Delegate_Imp200(this);
                }

                return _privateTeamHonorValueProperty;
            }
        }
        public int TeamHonorValue
        {
            get {
                XLua.DelegateBridge _f_get_TeamHonorValue = __Hotfix0_get_TeamHonorValue;
                if (_f_get_TeamHonorValue != null)
                {
                    return _f_get_TeamHonorValue.__Gen_Delegate_Imp57(this);
                }

                return TeamHonorValueProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_TeamHonorValue = __Hotfix0_set_TeamHonorValue;
                if (_f_set_TeamHonorValue != null)
                {
                    _f_set_TeamHonorValue.__Gen_Delegate_Imp58(this, value);
                    return;
                }

                TeamHonorValueProperty.SetValue(value);
            }
        }
        readonly UIBinding.Property<string> _privateTeamRankProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> TeamRankProperty
        {
            get {
                XLua.DelegateBridge _f_get_TeamRankProperty = __Hotfix0_get_TeamRankProperty;
                if (_f_get_TeamRankProperty != null)
                {
                    return _f_get_TeamRankProperty.__Gen_Delegate_Imp199(this);
                }

                return _privateTeamRankProperty;
            }
        }
        public string TeamRank
        {
            get {
                XLua.DelegateBridge _f_get_TeamRank = __Hotfix0_get_TeamRank;
                if (_f_get_TeamRank != null)
                {
                    return _f_get_TeamRank.__Gen_Delegate_Imp59(this);
                }

                return TeamRankProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_TeamRank = __Hotfix0_set_TeamRank;
                if (_f_set_TeamRank != null)
                {
                    _f_set_TeamRank.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                TeamRankProperty.SetValue(value);
            }
        }
        readonly UIBinding.Property<string> _privateTeamMemberValueProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> TeamMemberValueProperty
        {
            get {
                XLua.DelegateBridge _f_get_TeamMemberValueProperty = __Hotfix0_get_TeamMemberValueProperty;
                if (_f_get_TeamMemberValueProperty != null)
                {
                    return _f_get_TeamMemberValueProperty.__Gen_Delegate_Imp199(this);
                }

                return _privateTeamMemberValueProperty;
            }
        }
        public string TeamMemberValue
        {
            get {
                XLua.DelegateBridge _f_get_TeamMemberValue = __Hotfix0_get_TeamMemberValue;
                if (_f_get_TeamMemberValue != null)
                {
                    return _f_get_TeamMemberValue.__Gen_Delegate_Imp59(this);
                }

                return TeamMemberValueProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_TeamMemberValue = __Hotfix0_set_TeamMemberValue;
                if (_f_set_TeamMemberValue != null)
                {
                    _f_set_TeamMemberValue.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                TeamMemberValueProperty.SetValue(value);
            }
        }
        readonly UIBinding.IntProperty _privateTeamRequireProperty = new UIBinding.IntProperty();
        public UIBinding.IntProperty TeamRequireProperty
        {
            get {
                XLua.DelegateBridge _f_get_TeamRequireProperty = __Hotfix0_get_TeamRequireProperty;
                if (_f_get_TeamRequireProperty != null)
                {
                    return _f_get_TeamRequireProperty.__Gen_Delegate_Imp200(this);
                }

                return _privateTeamRequireProperty;
            }
        }
        public int TeamRequire
        {
            get {
                XLua.DelegateBridge _f_get_TeamRequire = __Hotfix0_get_TeamRequire;
                if (_f_get_TeamRequire != null)
                {
                    return _f_get_TeamRequire.__Gen_Delegate_Imp57(this);
                }

                return TeamRequireProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_TeamRequire = __Hotfix0_set_TeamRequire;
                if (_f_set_TeamRequire != null)
                {
                    _f_set_TeamRequire.__Gen_Delegate_Imp58(this, value);
                    return;
                }

                TeamRequireProperty.SetValue(value);
            }
        }
        readonly UIBinding.Property<string> _privateTeamTypeProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> TeamTypeProperty
        {
            get {
                XLua.DelegateBridge _f_get_TeamTypeProperty = __Hotfix0_get_TeamTypeProperty;
                if (_f_get_TeamTypeProperty != null)
                {
                    return _f_get_TeamTypeProperty.__Gen_Delegate_Imp199(this);
                }

                return _privateTeamTypeProperty;
            }
        }
        public string TeamType
        {
            get {
                XLua.DelegateBridge _f_get_TeamType = __Hotfix0_get_TeamType;
                if (_f_get_TeamType != null)
                {
                    return _f_get_TeamType.__Gen_Delegate_Imp59(this);
                }

                return TeamTypeProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_TeamType = __Hotfix0_set_TeamType;
                if (_f_set_TeamType != null)
                {
                    _f_set_TeamType.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                TeamTypeProperty.SetValue(value);
            }
        }
        readonly UIBinding.BoolProperty _privateCanJoinTeamProperty = new UIBinding.BoolProperty();
        /// <summary>
        /// Written only by CheckLeftTime and read by OnTapJoin, so it holds whatever the last timer
        /// tick decided.
        /// </summary>
        public bool CanJoinTeam
        {
            get {
                XLua.DelegateBridge _f_get_CanJoinTeam = __Hotfix0_get_CanJoinTeam;
                if (_f_get_CanJoinTeam != null)
                {
                    return _f_get_CanJoinTeam.__Gen_Delegate_Imp67(this);
                }

                return _privateCanJoinTeamProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_CanJoinTeam = __Hotfix0_set_CanJoinTeam;
                if (_f_set_CanJoinTeam != null)
                {
                    _f_set_CanJoinTeam.__Gen_Delegate_Imp76(this, value);
                    return;
                }

                _privateCanJoinTeamProperty.SetValue(value);
            }
        }
        readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
        public UIBinding.Property<string> TitleProperty
        {
            get {
                XLua.DelegateBridge _f_get_TitleProperty = __Hotfix0_get_TitleProperty;
                if (_f_get_TitleProperty != null)
                {
                    return _f_get_TitleProperty.__Gen_Delegate_Imp199(this);
                }

                return _privateTitleProperty;
            }
        }
        public string Title
        {
            get {
                XLua.DelegateBridge _f_get_Title = __Hotfix0_get_Title;
                if (_f_get_Title != null)
                {
                    return _f_get_Title.__Gen_Delegate_Imp59(this);
                }

                return TitleProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_Title = __Hotfix0_set_Title;
                if (_f_set_Title != null)
                {
                    _f_set_Title.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                TitleProperty.SetValue(value);
            }
        }
        /// <summary>
        /// Items are reused by position across refreshes and are never removed; surplus items are
        /// hidden instead.
        /// </summary>
        protected readonly UIBinding.Collection<TeamMemberItem> _privateMemberList = new UIBinding.Collection<TeamMemberItem>();
        public UIBinding.Collection<TeamMemberItem> MemberList
        {
            get {
                XLua.DelegateBridge _f_get_MemberList = __Hotfix0_get_MemberList;
                if (_f_get_MemberList != null)
                {
                    return _f_get_MemberList.__Gen_Delegate_Imp208(this);
                }

                return _privateMemberList;
            }
        }
        readonly UIBinding.Property<string> _privateJoinTeamTextProperty = new UIBinding.Property<string>();
        public string JoinTeamText
        {
            get {
                XLua.DelegateBridge _f_get_JoinTeamText = __Hotfix0_get_JoinTeamText;
                if (_f_get_JoinTeamText != null)
                {
                    return _f_get_JoinTeamText.__Gen_Delegate_Imp59(this);
                }

                return _privateJoinTeamTextProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_JoinTeamText = __Hotfix0_set_JoinTeamText;
                if (_f_set_JoinTeamText != null)
                {
                    _f_set_JoinTeamText.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                _privateJoinTeamTextProperty.SetValue(value);
            }
        }
        readonly UIBinding.BoolProperty _privateJoinTeamVisibleProperty = new UIBinding.BoolProperty();
        public bool JoinTeamVisible
        {
            get {
                XLua.DelegateBridge _f_get_JoinTeamVisible = __Hotfix0_get_JoinTeamVisible;
                if (_f_get_JoinTeamVisible != null)
                {
                    return _f_get_JoinTeamVisible.__Gen_Delegate_Imp67(this);
                }

                return _privateJoinTeamVisibleProperty.GetValue();;
            }
            set {
                XLua.DelegateBridge _f_set_JoinTeamVisible = __Hotfix0_set_JoinTeamVisible;
                if (_f_set_JoinTeamVisible != null)
                {
                    _f_set_JoinTeamVisible.__Gen_Delegate_Imp76(this, value);
                    return;
                }

                _privateJoinTeamVisibleProperty.SetValue(value);
            }
        }
        /// <summary>
        /// Created in OnCreate, so Bubble is null until OnCreate has run.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        TeamBubble bubble;
        public TeamBubble Bubble
        {
            get {
                XLua.DelegateBridge _f_get_Bubble = __Hotfix0_get_Bubble;
                if (_f_get_Bubble != null)
                {
                    return _f_get_Bubble.__Gen_Delegate_Imp209(this);
                }

                return bubble;
            }
            set {
                XLua.DelegateBridge _f_set_Bubble = __Hotfix0_set_Bubble;
                if (_f_set_Bubble != null)
                {
                    _f_set_Bubble.__Gen_Delegate_Imp60(this, value);
                    return;
                }

                bubble = value;
            }
        }
        #endregion

        #endregion
        #region method
        #region event
        /// <summary>
        /// Passes true when the shown team is the player's own team, and false otherwise. Both
        /// branches hand over the same _teamProfile.
        /// </summary>
        public void OnTapCluster()
        {
            XLua.DelegateBridge _f_OnTapCluster = __Hotfix0_OnTapCluster;
            if (_f_OnTapCluster != null)
            {
                _f_OnTapCluster.__Gen_Delegate_Imp70(this);
                return;
            }

            if (Singleton<UserProfile>.Inst.InTeam && _teamProfile.id == Singleton<UserProfile>.Inst.TeamId)
            {
                Dravinix.AirportFleet.EnterAirportFleet_TeamFleet(true, _teamProfile);
            }
            else
            {
                Dravinix.AirportFleet.EnterAirportFleet_TeamFleet(false, _teamProfile);
            }
        }

        /// <summary>
        /// Can be set from outside; if it is still null, OnCreate falls back to the first
        /// ScrollRect found among the children.
        /// </summary>
        public UnityEngine.UI.ScrollRect ScrollRect;

        /// <summary>
        /// Tapping the player's own entry only hides the bubble. Any other member moves the bubble
        /// to the given position, shows it and fills it from that member and the current team.
        /// </summary>
        public void ShowBubble(Vector3 position, Dravinix.TeamMember teamMember)
        {
            XLua.DelegateBridge _f_ShowBubble = __Hotfix0_ShowBubble;
            if (_f_ShowBubble != null)
            {
                _f_ShowBubble.__Gen_Delegate_Imp210(this, position, teamMember);
                return;
            }

            if (teamMember.id != Singleton<UserProfile>.Inst.id)
            {
                Dravinix.UnitsAudioHelper.PlayeUIClip("BubbleAppear");
                Bubble.Position = position;
                Bubble.Visible = true;
                Bubble.SetUp(teamMember,_teamProfile);
            }
            else
            {
                Bubble.Visible = false;
            }
        }

        /// <summary>
        /// If CanJoinTeam is false, the player gets only the wait tip. Otherwise the checks run in
        /// order: point requirement, full team, closed team, blacklist. The first one that fails
        /// shows its own warning, and the request is sent only when all of them pass.
        /// </summary>
        void OnTapJoin()
        {
            XLua.DelegateBridge _f_OnTapJoin = __Hotfix0_OnTapJoin;
            if (_f_OnTapJoin != null)
            {
                _f_OnTapJoin.__Gen_Delegate_Imp70(this);
                return;
            }

            if (CanJoinTeam)
            {
                long newValue;
                // VSPoint is cast to int before the comparison, so a team requiring 500 rejects a
                // player with 499.
                if (_teamProfile.TeamRequire > (int)Singleton<UserProfile>.Inst.VSPoint)
                {
                    MonoSingleton<TipsMar>.Inst.Create("JoinTeamFailed_5", TipsType.Warning);
                }
                else if (_teamProfile.IsFull)
                {
                    MonoSingleton<TipsMar>.Inst.Create("JoinTeamFailed_3", TipsType.Warning);
                }
                else if (_teamProfile.TeamType == TeamTypeEnum.TeamType_Closed)
                {
                    MonoSingleton<TipsMar>.Inst.Create("JoinTeamFailed_2", TipsType.Warning);
                }
                else if (_teamProfile.InBlackList(Singleton<UserProfile>.Inst.id, out newValue))
                {
                    // The division happens on longs before the conversion to double, so it
                    // truncates: 172799 gives 1 and 172800 gives 2.
                    double dayNum = Math.Round((double)(newValue / 86400L));
                    MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("JoinTeamFailed_4", dayNum), TipsType.Warning);
                }
                else
                {
                    // The callback only runs on success: it confirms the application was sent and
                    // returns to the search page. Nothing here handles a failed request.
                    AsyncJsonRPC.OnRequestSuccess(Client.Request("RequestJoinTeam", _teamProfile.id, string.Empty), res =>
                    {
                        MonoSingleton<TipsMar>.Inst.Create("SendApplication");
                        PageMgr.ShowBasePage("Team_SearchPage");
                    });
                }
            }
            else
            {
                MonoSingleton<TipsMar>.Inst.Create("CanNotJoinTeamTip", TipsType.Warning);
            }
        }
        
        /// <summary>
        /// Set on every OnBringIn from the "IsRankPage" parameter.
        /// </summary>
        protected bool IsFromRankPage;
        /// <summary>
        /// Return goes to the rank page or the search page, depending on where OnBringIn said the
        /// page was opened from.
        /// </summary>
        public virtual void OnTapReturn()
        {
            XLua.DelegateBridge _f_OnTapReturn = __Hotfix0_OnTapReturn;
            if (_f_OnTapReturn != null)
            {
                _f_OnTapReturn.__Gen_Delegate_Imp70(this);
                return;
            }

            PageMgr.ShowBasePage(IsFromRankPage ? "RankPage" : "Team_SearchPage");
        }
        #endregion

        #region life cycle
        public override void OnCreate()
        {
            XLua.DelegateBridge _f_OnCreate = __Hotfix0_OnCreate;
            if (_f_OnCreate != null)
            {
                _f_OnCreate.__Gen_Delegate_Imp70(this);
                return;
            }

            // The Bubble is created once per page instance, and all later calls reuse it.
            Title = LanguageManager.GetValue("SearchTeamTitle");
            Bubble = new TeamBubble();
            if (ScrollRect == null)
            {
                ScrollRect = GetComponentInChildren<UnityEngine.UI.ScrollRect>();
            }

            if (ScrollRect != null)
            {
                // Any scroll movement hides an open bubble, so the bubble never stays at a screen
                // position that no longer matches its member row.
                ScrollRect.onValueChanged.AddListener(v2 =>
                {
                    if (Bubble.Visible)
                    {
                        Bubble.Visible = false;
                    }
                });
            }
        }

        /// <summary>
        /// Shows the team passed as "TeamProfile"; "IsRankPage" makes the return button go back to
        /// the rank page. Only a player without a team gets the join button, whose text
        /// CheckLeftTime refreshes every second until joining is allowed.
        /// </summary>
        public override void OnBringIn()
        {
            XLua.DelegateBridge _f_OnBringIn = __Hotfix0_OnBringIn;
            if (_f_OnBringIn != null)
            {
                _f_OnBringIn.__Gen_Delegate_Imp70(this);
                return;
            }

            // The 3D camera is switched off here and back on in OnDismiss, so the two calls must
            // stay paired.
            PageHepler.ActiveCamera3D(false);
            // Cast with "as", a missing or wrongly typed entry leaves _teamProfile null.
            // UpdateTeamInfo and UpdateMemberList then return at once, and the timer is not
            // started.
            _teamProfile = Param.ContainsKey("TeamProfile") ? Param["TeamProfile"] as TeamProfile : null;
            // The direct bool cast throws if the "IsRankPage" entry exists but holds something
            // other than a bool.
            IsFromRankPage = Param.ContainsKey("IsRankPage") && (bool)Param["IsRankPage"];
            Bubble.Visible = false;
            UpdateTeamInfo(_teamProfile);
            UpdateMemberList(_teamProfile);
            JoinTeamVisible = !Singleton<UserProfile>.Inst.InTeam;
            if (JoinTeamVisible && _teamProfile != null)
            {
                // A zero delay means the button text is set at once, and the timer then repeats
                // every second until CheckLeftTime cancels it.
                InvokeRepeating("CheckLeftTime", 0f, 1f);
            }
        }

        public override void OnDismiss()
        {
            XLua.DelegateBridge _f_OnDismiss = __Hotfix0_OnDismiss;
            if (_f_OnDismiss != null)
            {
                _f_OnDismiss.__Gen_Delegate_Imp70(this);
                return;
            }

            Bubble.Visible = false;
            // The timer may already have stopped itself once joining became allowed, so it is only
            // cancelled if it is still running.
            if (IsInvoking("CheckLeftTime"))
            {
                CancelInvoke("CheckLeftTime");
            }
            PageHepler.ActiveCamera3D(true);
        }

        public override void OnDestroy()
        {
            XLua.DelegateBridge _f_OnDestroy = __Hotfix0_OnDestroy;
            if (_f_OnDestroy != null)
            {
                _f_OnDestroy.__Gen_Delegate_Imp70(this);
                return;
            }

            // Removes every listener on onValueChanged, including any added outside this class,
            // not just the one from OnCreate.
            base.OnDestroy();
            if (ScrollRect != null)
            {
                ScrollRect.onValueChanged.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Runs only after OnBringIn has checked that _teamProfile is non-null. Once joining is
        /// allowed, the text shows whether an application is already pending and the timer stops.
        /// Until then, the text shows the remaining time, wrapped in a color tag, and the timer
        /// keeps going.
        /// </summary>
        void CheckLeftTime()
        {
            XLua.DelegateBridge _f_CheckLeftTime = __Hotfix0_CheckLeftTime;
            if (_f_CheckLeftTime != null)
            {
                _f_CheckLeftTime.__Gen_Delegate_Imp70(this);
                return;
            }

            long joinTime;
            CanJoinTeam = ProfileMgr.TeamEtcProfile.CanJoinOrCreatTeam(out joinTime);
            if (CanJoinTeam)
            {
                if (_teamProfile.InPendingList(Singleton<UserProfile>.Inst.id))
                {
                    JoinTeamText = LanguageManager.GetValue("AlreadyRequestJoinTeam");
                }
                else
                {
                    JoinTeamText = LanguageManager.GetValue("Join");
                }

                CancelInvoke("CheckLeftTime");
            }
            else
            {
                JoinTeamText = LanguageManager.GetValue("JoinTimeLeft", "<color=#38D5FEFF>" + Dravinix.TimeFormatter.FormatTime(joinTime, Dravinix.TimeFormatter.TimeUnitType.t3) + "</color>");
            }
        }
        
        /// <summary>
        /// Set by OnBringIn and shared by the tap handlers, the timer and OnUserProfileUpdate.
        /// </summary>
        TeamProfile _teamProfile = null;
        public void UpdateTeamInfo(TeamProfile teamProfile)
        {
            XLua.DelegateBridge _f_UpdateTeamInfo = __Hotfix0_UpdateTeamInfo;
            if (_f_UpdateTeamInfo != null)
            {
                _f_UpdateTeamInfo.__Gen_Delegate_Imp60(this, teamProfile);
                return;
            }

            // A null profile leaves the previously shown values unchanged.
            if (teamProfile == null)
                return;

            TeamName = teamProfile.TeamName;
            TeamAvatar = teamProfile.TeamAvatar;
            TeamTag = teamProfile.TeamTag;
            // An empty description is replaced by a localized placeholder text.
            TeamDesc = teamProfile.TeamDesc == string.Empty ? LanguageManager.GetValue("NoTeamDes") : teamProfile.TeamDesc;
            TeamHonorValue = teamProfile.TotalHonorValue;
            // A rank of zero or below shows a "not ranked" text instead of a number.
            TeamRank = teamProfile.TeamRank > 0 ? teamProfile.TeamRank.ToString() : LanguageManager.GetValue("NotRanked");
            // Shown as current count over capacity, for example 12 members of 30 gives "12/30".
            TeamMemberValue = teamProfile.TeamMembers.Count + "/" + teamProfile.TeamCount;
            TeamRequire = teamProfile.TeamRequire;
            TeamType = Dravinix.LocalizeUtils.GetTeamType((int)teamProfile.TeamType);
        }

        void UpdateMemberList(Dravinix.TeamProfile teamProfile)
        {
            XLua.DelegateBridge _f_UpdateMemberList = __Hotfix0_UpdateMemberList;
            if (_f_UpdateMemberList != null)
            {
                _f_UpdateMemberList.__Gen_Delegate_Imp60(this, teamProfile);
                return;
            }

            // A null profile leaves the existing items unchanged, visible ones included.
            if (teamProfile == null)
                return;

            // The order is commander first, then deputies, officers and teammates. Each of the
            // last three groups is sorted by HonorValue from high to low. Members with any other
            // title are not listed.
            Dictionary<int, int> deputyDic = new Dictionary<int, int>();
            Dictionary<int, int> officerDic = new Dictionary<int, int>();
            Dictionary<int, int> mateDic = new Dictionary<int, int>();

            List<int> memberList = new List<int>();
            foreach (Dravinix.TeamMember teamMember in teamProfile.TeamMembers.Values)
            {
                if (teamMember.TeamTitle == Dravinix.TeamTitleEnum.TITLE_COMMANDER)
                {
                    // Commanders go straight into the list without sorting, so several of them
                    // keep their dictionary enumeration order.
                    memberList.Add(teamMember.id);
                }
                else if (teamMember.TeamTitle == Dravinix.TeamTitleEnum.TITLE_DEPUTYCOMMANDER)
                {
                    // Dictionary.Add throws if the same id turns up twice within one title group.
                    deputyDic.Add(teamMember.id, teamMember.HonorValue);
                }
                else if (teamMember.TeamTitle == Dravinix.TeamTitleEnum.TITLE_OFFICER)
                {
                    officerDic.Add(teamMember.id, teamMember.HonorValue);
                }
                else if (teamMember.TeamTitle == Dravinix.TeamTitleEnum.TITLE_TEAMMATE)
                {
                    mateDic.Add(teamMember.id, teamMember.HonorValue);
                }
            }

            memberList.AddRange(DictionarySort(deputyDic));
            memberList.AddRange(DictionarySort(officerDic));
            memberList.AddRange(DictionarySort(mateDic));

            // Each item gets its member and a 1-based position: the commander at index 0 is shown
            // as 1. New items are only created when the list has grown past its previous size.
            for (int i = 0; i < memberList.Count; i++)
            {
                Dravinix.TeamMember teamMember = teamProfile.GetTeamMember(memberList[i]);

                TeamMemberItem item = null;
                if (MemberList.Count > i)
                {
                    item = MemberList.GetItem(i);
                }
                else
                {
                    item = new TeamMemberItem(this);
                    MemberList.Add(item);
                }

                item.Update(teamMember, i + 1);
            }

            // Items left over from a larger team are hidden rather than removed, so a later bigger
            // team reuses them.
            for (int i = memberList.Count; i < MemberList.Count; i++)
            {
                MemberList.GetItem(i).Visible = false;
            }
        }

        /// <summary>
        /// The descending comparison is built once and then shared by all instances through this
        /// static field.
        /// </summary>
        static Comparison<KeyValuePair<int, int>> __CompareFuncField__;
        /// <summary>
        /// Returns the keys ordered by value, highest first. For example, {5:100, 7:300, 9:200}
        /// gives 7, 9, 5, and an empty dictionary gives an empty list. List.Sort is not stable, so
        /// keys with equal values can come out in any order.
        /// </summary>
        static IEnumerable<int> DictionarySort(Dictionary<int, int> dic)
        {
            XLua.DelegateBridge _f_DictionarySort = __Hotfix0_DictionarySort;
            if (_f_DictionarySort != null)
            {
                return _f_DictionarySort.__Gen_Delegate_Imp211(dic);
            }

            List<int> list = new List<int>();
            if (dic.Count > 0)
            {
                List<KeyValuePair<int, int>> vpairs = new List<KeyValuePair<int, int>>(dic);
                if (__CompareFuncField__ == null)
                {
                    __CompareFuncField__ = (KeyValuePair<int, int> s1, KeyValuePair<int, int> s2) =>
                    {
                        // s2 is compared against s1, which reverses the usual order and puts
                        // larger values first.
                        return s2.Value.CompareTo(s1.Value);
                    };
                }

                vpairs.Sort(__CompareFuncField__);
                foreach (KeyValuePair<int, int> kvp in vpairs)
                {
                    list.Add(kvp.Key);
                }

                return list;
            }
            else
            {
                return list;
            }
        }
        /// <summary>
        /// The subscription lives only while the component is enabled. OnDisable removes the same
        /// handler, so the two must stay paired.
        /// </summary>
        protected virtual void OnEnable()
        {
            XLua.DelegateBridge _f_OnEnable = __Hotfix0_OnEnable;
            if (_f_OnEnable != null)
            {
                _f_OnEnable.__Gen_Delegate_Imp70(this);
                return;
            }

            Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);
        }

        protected virtual void OnDisable()
        {
            XLua.DelegateBridge _f_OnDisable = __Hotfix0_OnDisable;
            if (_f_OnDisable != null)
            {
                _f_OnDisable.__Gen_Delegate_Imp70(this);
                return;
            }

            Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
        }

        /// <summary>
        /// Once the player's profile shows them in the team on display, for example after an
        /// application is accepted, the page switches to the own-team page with the player's
        /// current team profile.
        /// </summary>
        protected virtual void OnUserProfileUpdate()
        {
            XLua.DelegateBridge _f_OnUserProfileUpdate = __Hotfix0_OnUserProfileUpdate;
            if (_f_OnUserProfileUpdate != null)
            {
                _f_OnUserProfileUpdate.__Gen_Delegate_Imp70(this);
                return;
            }

            if (Singleton<UserProfile>.Inst.InTeam
                && Singleton<UserProfile>.Inst.TeamId == _teamProfile.id)
            {
                PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash("TeamProfile", ProfileMgr.TeamProfile));
            }
        }
        #endregion
        #endregion

        #region hotfix
        /// <summary>
        /// Static bridges shared by all instances: one for the constructor and one for each
        /// property accessor and method. Each stays null unless XLua assigns it, and then the
        /// matching member runs the bridge instead of its C# body.
        /// </summary>
        static XLua.DelegateBridge _c__Hotfix0_ctor;
        static XLua.DelegateBridge __Hotfix0_get_TeamNameProperty;
        static XLua.DelegateBridge __Hotfix0_get_TeamName;
        static XLua.DelegateBridge __Hotfix0_set_TeamName;
        static XLua.DelegateBridge __Hotfix0_get_TeamAvatarProperty;
        static XLua.DelegateBridge __Hotfix0_get_TeamAvatar;
        static XLua.DelegateBridge __Hotfix0_set_TeamAvatar;
        static XLua.DelegateBridge __Hotfix0_get_TeamTagProperty;
        static XLua.DelegateBridge __Hotfix0_get_TeamTag;
        static XLua.DelegateBridge __Hotfix0_set_TeamTag;
        static XLua.DelegateBridge __Hotfix0_get_TeamDescProperty;
        static XLua.DelegateBridge __Hotfix0_get_TeamDesc;
        static XLua.DelegateBridge __Hotfix0_set_TeamDesc;
        static XLua.DelegateBridge __Hotfix0_get_TeamHonorValueProperty;
        static XLua.DelegateBridge __Hotfix0_get_TeamHonorValue;
        static XLua.DelegateBridge __Hotfix0_set_TeamHonorValue;
        static XLua.DelegateBridge __Hotfix0_get_TeamRankProperty;
        static XLua.DelegateBridge __Hotfix0_get_TeamRank;
        static XLua.DelegateBridge __Hotfix0_set_TeamRank;
        static XLua.DelegateBridge __Hotfix0_get_TeamMemberValueProperty;
        static XLua.DelegateBridge __Hotfix0_get_TeamMemberValue;
        static XLua.DelegateBridge __Hotfix0_set_TeamMemberValue;
        static XLua.DelegateBridge __Hotfix0_get_TeamRequireProperty;
        static XLua.DelegateBridge __Hotfix0_get_TeamRequire;
        static XLua.DelegateBridge __Hotfix0_set_TeamRequire;
        static XLua.DelegateBridge __Hotfix0_get_TeamTypeProperty;
        static XLua.DelegateBridge __Hotfix0_get_TeamType;
        static XLua.DelegateBridge __Hotfix0_set_TeamType;
        static XLua.DelegateBridge __Hotfix0_get_CanJoinTeam;
        static XLua.DelegateBridge __Hotfix0_set_CanJoinTeam;
        static XLua.DelegateBridge __Hotfix0_get_TitleProperty;
        static XLua.DelegateBridge __Hotfix0_get_Title;
        static XLua.DelegateBridge __Hotfix0_set_Title;
        static XLua.DelegateBridge __Hotfix0_get_MemberList;
        static XLua.DelegateBridge __Hotfix0_get_JoinTeamText;
        static XLua.DelegateBridge __Hotfix0_set_JoinTeamText;
        static XLua.DelegateBridge __Hotfix0_get_JoinTeamVisible;
        static XLua.DelegateBridge __Hotfix0_set_JoinTeamVisible;
        static XLua.DelegateBridge __Hotfix0_get_Bubble;
        static XLua.DelegateBridge __Hotfix0_set_Bubble;
        static XLua.DelegateBridge __Hotfix0_OnTapCluster;
        static XLua.DelegateBridge __Hotfix0_ShowBubble;
        static XLua.DelegateBridge __Hotfix0_OnTapJoin;
        static XLua.DelegateBridge __Hotfix0_OnTapReturn;
        static XLua.DelegateBridge __Hotfix0_OnCreate;
        static XLua.DelegateBridge __Hotfix0_OnBringIn;
        static XLua.DelegateBridge __Hotfix0_OnDismiss;
        static XLua.DelegateBridge __Hotfix0_OnDestroy;
        static XLua.DelegateBridge __Hotfix0_CheckLeftTime;
        static XLua.DelegateBridge __Hotfix0_UpdateTeamInfo;
        static XLua.DelegateBridge __Hotfix0_UpdateMemberList;
        static XLua.DelegateBridge __Hotfix0_DictionarySort;
        static XLua.DelegateBridge __Hotfix0_OnEnable;
        static XLua.DelegateBridge __Hotfix0_OnDisable;
        static XLua.DelegateBridge __Hotfix0_OnUserProfileUpdate;
        #endregion
    }
}
