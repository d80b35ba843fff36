/*
 * Drives a data-bound popup bubble for one team member, exposing observable values for its alias,
 * position, visibility and which action buttons appear. SetUp must run first: it stores the member
 * and that member's title, which the tap handlers later read, and derives the button flags from
 * the viewing user's own title in the same team. Each tap handler hides the bubble, then either
 * acts at once (profile view, friend request) or opens a confirmation dialog whose OK callback
 * sends a JSON-RPC request and, on success, reopens the team page with a tip. Every member first
 * checks a static XLua DelegateBridge and, when one is set, hands the whole call to it instead of
 * running the C# body.
 */
namespace VelviVo
{
    using UIBinding;
    using UnityEngine;
    using Dravinix;
    using XLua;

    public class TeamBubble : ItemContext
    {
        /// <summary>
        /// Backing observable values for the public properties; each public getter and setter reads
        /// or writes one of these only when its hotfix slot is empty.
        /// </summary>
        private readonly Property<string> _privateUserAliasProperty = new Property<string>();
        private readonly BoolProperty _privateVisibleProperty = new BoolProperty();
        private readonly Vector3Property _privatePositionProperty = new Vector3Property();
        private readonly BoolProperty _privateAddFriendVisibleProperty = new BoolProperty();
        private readonly BoolProperty _privatePromoteVisibleProperty = new BoolProperty();
        private readonly BoolProperty _privateDemoteVisibleProperty = new BoolProperty();
        private readonly BoolProperty _privateKickoutVisibleProperty = new BoolProperty();
        /// <summary>
        /// Member the bubble was last set up for; null until SetUp runs, and the add-friend, view,
        /// promote, demote and kickout paths all read its id.
        /// </summary>
        private TeamMember _teamMember;
        /// <summary>
        /// Title of that member as resolved in SetUp; its integer value is the 'from' title in
        /// title-change requests, and that value plus or minus one is the 'to' title.
        /// </summary>
        private TeamTitleEnum _teamTitle;
        /// <summary>
        /// Per-member XLua hotfix slots: when a slot is non-null, the matching member forwards its
        /// arguments to it and skips its own body entirely, including any property write.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_UserAlias;
        private static DelegateBridge __Hotfix0_set_UserAlias;
        private static DelegateBridge __Hotfix0_get_Visible;
        private static DelegateBridge __Hotfix0_set_Visible;
        private static DelegateBridge __Hotfix0_get_Position;
        private static DelegateBridge __Hotfix0_set_Position;
        private static DelegateBridge __Hotfix0_get_AddFriendVisible;
        private static DelegateBridge __Hotfix0_set_AddFriendVisible;
        private static DelegateBridge __Hotfix0_get_PromoteVisible;
        private static DelegateBridge __Hotfix0_set_PromoteVisible;
        private static DelegateBridge __Hotfix0_get_DemoteVisible;
        private static DelegateBridge __Hotfix0_set_DemoteVisible;
        private static DelegateBridge __Hotfix0_get_KickoutVisible;
        private static DelegateBridge __Hotfix0_set_KickoutVisible;
        private static DelegateBridge __Hotfix0_SetUp;
        private static DelegateBridge __Hotfix0_OnTapClose;
        private static DelegateBridge __Hotfix0_OnTapViewInfo;
        private static DelegateBridge __Hotfix0_OnTapAddFriend;
        private static DelegateBridge __Hotfix0_OnTapPromote;
        private static DelegateBridge __Hotfix0_OnTapDemote;
        private static DelegateBridge __Hotfix0_OnTapKickout;

        /// <summary>
        /// Field initialisers run before this body, so the backing properties exist even when a
        /// hotfix handles construction.
        /// </summary>
        public TeamBubble()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
        }

        /// <summary>
        /// Whether the add-friend button shows; SetUp sets it true only when the member is not
        /// already a friend of the current user.
        /// </summary>
        public bool AddFriendVisible
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_AddFriendVisible;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp67(this);
                }
                return ((Property<bool>) this._privateAddFriendVisibleProperty).GetValue();
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_AddFriendVisible;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp76(this, value);
                }
                else
                {
                    ((Property<bool>) this._privateAddFriendVisibleProperty).SetValue(value, false);
                }
            }
        }

        /// <summary>
        /// Shown to a commander for any member whose title value exceeds 1, and to a deputy
        /// commander only when viewing an officer.
        /// </summary>
        public bool DemoteVisible
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_DemoteVisible;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp67(this);
                }
                return ((Property<bool>) this._privateDemoteVisibleProperty).GetValue();
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_DemoteVisible;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp76(this, value);
                }
                else
                {
                    ((Property<bool>) this._privateDemoteVisibleProperty).SetValue(value, false);
                }
            }
        }

        /// <summary>
        /// True when the viewer is commander, or is deputy commander viewing a member whose title
        /// value is below their own.
        /// </summary>
        public bool KickoutVisible
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_KickoutVisible;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp67(this);
                }
                return ((Property<bool>) this._privateKickoutVisibleProperty).GetValue();
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_KickoutVisible;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp76(this, value);
                }
                else
                {
                    ((Property<bool>) this._privateKickoutVisibleProperty).SetValue(value, false);
                }
            }
        }

        /// <summary>
        /// Sends a friend application for the stored member's id with no confirmation step.
        /// </summary>
        public void OnTapAddFriend()
        {
            DelegateBridge bridge = __Hotfix0_OnTapAddFriend;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                this.Visible = false;
                ProfileMgr.FriendSysProfile.ApplyForFriend(this._teamMember.id);
            }
        }

        /// <summary>
        /// Only hides the bubble; the stored member and title stay as they are until the next
        /// SetUp.
        /// </summary>
        public void OnTapClose()
        {
            DelegateBridge bridge = __Hotfix0_OnTapClose;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                this.Visible = false;
            }
        }

        public void OnTapDemote()
        {
            DelegateBridge bridge = __Hotfix0_OnTapDemote;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                // Hiding first means the bubble is gone whether the user confirms or cancels;
                // Cancel passes no callback.
                this.Visible = false;
                // The alias is wrapped in a rich-text color tag, and the target title name comes
                // from the title value minus one, e.g. a member at value 3 is described as moving
                // to the title at 2.
                ConfirmPage.Show("Tip", LanguageManager.GetValue("DeomoteConfirm", new object[] { "<color=#27D7FFFF>" + this.UserAlias + "</color>", LocalizeUtils.GetTeamTitle(((int) this._teamTitle) - 1) }), "Cancel", null, "OK", delegate {
                    // Runs only on OK and reads the fields at that moment: asks the server to move
                    // the member from the current title value to one lower, e.g. [id, 3, 2]; only
                    // a success handler is attached here.
                    AsyncJsonRPC.OnRequestSuccess(Client.Request("ChangeTeamMemberTitle", new object[] { this._teamMember.id, (int) this._teamTitle, ((int) this._teamTitle) - 1 }), delegate (JsonRPCResult result) {
                        // The team page is reopened with whatever TeamProfile the profile manager
                        // holds when the response arrives; the result itself is not read.
                        PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash(new object[] { "TeamProfile", ProfileMgr.TeamProfile }), null, null);
                        MonoSingleton<TipsMar>.Inst.Create("DemoteSuc", TipsType.Common);
                    });
                }, true, true, null);
            }
        }

        public void OnTapKickout()
        {
            DelegateBridge bridge = __Hotfix0_OnTapKickout;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                this.Visible = false;
                // Same confirm-then-request flow as demote, sending only the member id.
                ConfirmPage.Show("Tip", LanguageManager.GetValue("KickoutConfirm", new object[] { "<color=#27D7FFFF>" + this.UserAlias + "</color>" }), "Cancel", null, "OK", delegate {
                    AsyncJsonRPC.OnRequestSuccess(Client.Request("KickoutTeamPlayer", new object[] { this._teamMember.id }), delegate (JsonRPCResult result) {
                        PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash(new object[] { "TeamProfile", ProfileMgr.TeamProfile }), null, null);
                        // The success tip is a localized message built from the alias as it reads
                        // when the response arrives, not when the dialog opened.
                        MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("BeKickoutMsg", new object[] { this.UserAlias }), TipsType.Common);
                    });
                }, true, true, null);
            }
        }

        public void OnTapPromote()
        {
            DelegateBridge bridge = __Hotfix0_OnTapPromote;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                this.Visible = false;
                // A deputy commander being promoted gets the transfer wording instead, matching
                // the captain-transfer tip chosen below; every other title is described with the
                // name of the title one value higher.
                ConfirmPage.Show("Tip", (this._teamTitle != TeamTitleEnum.TITLE_DEPUTYCOMMANDER) ? LanguageManager.GetValue("PromoteConfirm", new object[] { "<color=#27D7FFFF>" + this.UserAlias + "</color>", LocalizeUtils.GetTeamTitle(((int) this._teamTitle) + 1) }) : LanguageManager.GetValue("TransferConfirm", new object[] { "<color=#27D7FFFF>" + this.UserAlias + "</color>" }), "Cancel", null, "OK", delegate {
                    // Sends the current title value and that value plus one, e.g. [id, 2, 3]; a
                    // transfer uses the same request shape.
                    AsyncJsonRPC.OnRequestSuccess(Client.Request("ChangeTeamMemberTitle", new object[] { this._teamMember.id, (int) this._teamTitle, ((int) this._teamTitle) + 1 }), delegate (JsonRPCResult result) {
                        PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash(new object[] { "TeamProfile", ProfileMgr.TeamProfile }), null, null);
                        // _teamTitle is read again here, so a SetUp call between sending and the
                        // response would change which tip key is chosen.
                        MonoSingleton<TipsMar>.Inst.Create((this._teamTitle != TeamTitleEnum.TITLE_DEPUTYCOMMANDER) ? "PrmoteSuc" : "CaptainTransferSuc", TipsType.Common);
                    });
                }, true, true, null);
            }
        }

        /// <summary>
        /// Hides the bubble and opens the profile view for the stored member id.
        /// </summary>
        public void OnTapViewInfo()
        {
            DelegateBridge bridge = __Hotfix0_OnTapViewInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                this.Visible = false;
                ProfileUtils.ViewPlayerProfile(this._teamMember.id);
            }
        }

        /// <summary>
        /// Observable placement of the bubble; nothing in this class writes it, so callers position
        /// the bubble themselves.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_Position;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp118(this);
                }
                return ((Property<Vector3>) this._privatePositionProperty).GetValue();
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_Position;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp185(this, value);
                }
                else
                {
                    ((Property<Vector3>) this._privatePositionProperty).SetValue(value, false);
                }
            }
        }

        /// <summary>
        /// True for a commander viewing any member, and for a deputy commander viewing a teammate.
        /// </summary>
        public bool PromoteVisible
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_PromoteVisible;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp67(this);
                }
                return ((Property<bool>) this._privatePromoteVisibleProperty).GetValue();
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_PromoteVisible;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp76(this, value);
                }
                else
                {
                    ((Property<bool>) this._privatePromoteVisibleProperty).SetValue(value, false);
                }
            }
        }

        /// <summary>
        /// Records the member, copies its alias, resolves its title from the team, then computes
        /// button visibility from the viewing user's title in that team; call it before showing the
        /// bubble.
        /// </summary>
        public void SetUp(TeamMember teamMember, TeamProfile team)
        {
            DelegateBridge bridge = __Hotfix0_SetUp;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp87(this, teamMember, team);
            }
            else
            {
                this._teamMember = teamMember;
                this.UserAlias = teamMember.UserAlias;
                this._teamTitle = team.GetTeamTitle(teamMember.id);
                // Friend status comes from the friend profile and does not depend on team rank or
                // membership.
                this.AddFriendVisible = !ProfileMgr.FriendSysProfile.IsFriend(teamMember.id);
                if (team.InTeam(Singleton<UserProfile>.Inst.id))
                {
                    TeamTitleEnum teamTitle = team.GetTeamTitle(Singleton<UserProfile>.Inst.id);
                    // A commander sees promote and kickout for every member; demote is hidden only
                    // for title values of 1 or lower.
                    if (teamTitle == TeamTitleEnum.TITLE_COMMANDER)
                    {
                        this.PromoteVisible = true;
                        this.KickoutVisible = true;
                        this.DemoteVisible = ((int) this._teamTitle) > 1;
                    }
                    else if (teamTitle == TeamTitleEnum.TITLE_DEPUTYCOMMANDER)
                    {
                        // Compares raw title values: a member at or above the viewer's value, e.g.
                        // another deputy commander, gets no rank buttons.
                        if (((int) this._teamTitle) >= ((int) teamTitle))
                        {
                            this.PromoteVisible = false;
                            this.KickoutVisible = false;
                            this.DemoteVisible = false;
                        }
                        else
                        {
                            // Any lower-ranked member can be kicked; an officer can only be
                            // demoted and a teammate only promoted by a deputy.
                            this.KickoutVisible = true;
                            // A lower title that is neither officer nor teammate leaves
                            // PromoteVisible and DemoteVisible at whatever the previous SetUp
                            // left.
                            if (this._teamTitle == TeamTitleEnum.TITLE_OFFICER)
                            {
                                this.PromoteVisible = false;
                                this.DemoteVisible = true;
                            }
                            else if (this._teamTitle == TeamTitleEnum.TITLE_TEAMMATE)
                            {
                                this.PromoteVisible = true;
                                this.DemoteVisible = false;
                            }
                        }
                    }
                    else
                    {
                        // Any other viewer title gets no rank buttons.
                        this.DemoteVisible = false;
                        this.PromoteVisible = false;
                        this.KickoutVisible = false;
                    }
                }
                else
                {
                    // Viewer not in this team: no rank buttons, though the add-friend flag above
                    // still applies.
                    this.DemoteVisible = false;
                    this.PromoteVisible = false;
                    this.KickoutVisible = false;
                }
            }
        }

        /// <summary>
        /// Alias shown in the bubble and inserted into the confirmation and tip texts; SetUp copies
        /// it from the member.
        /// </summary>
        public string UserAlias
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_UserAlias;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp59(this);
                }
                return this._privateUserAliasProperty.GetValue();
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_UserAlias;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp60(this, value);
                }
                else
                {
                    this._privateUserAliasProperty.SetValue(value, false);
                }
            }
        }

        /// <summary>
        /// Bubble visibility flag; every tap handler clears it before acting, and nothing in this
        /// class sets it true.
        /// </summary>
        public bool Visible
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_Visible;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp67(this);
                }
                return ((Property<bool>) this._privateVisibleProperty).GetValue();
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_Visible;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp76(this, value);
                }
                else
                {
                    ((Property<bool>) this._privateVisibleProperty).SetValue(value, false);
                }
            }
        }
    }
}
