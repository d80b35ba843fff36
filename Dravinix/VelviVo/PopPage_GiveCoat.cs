/*
 * A popup for giving the current coat to a friend or teammate. On bring-in, Refresh takes the coat
 * id from Param, or from the last coat shown. It fills the bound name, icon, price and
 * affordability fields, then builds the friends tab. Picking a target opens a ConfirmPage and
 * hides this popup; the Ok callback checks coinF again, then either gives the coat or opens the
 * need-more-money popup. OnBringIn and OnDismiss add and remove the same listeners, and OnDismiss
 * keeps coatId in lastCoatId for a later reopen without a coatId parameter.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;
using UIBinding;

namespace VelviVo {
    using Dravinix;
    public class PopPage_GiveCoat : AbstractPage {
        /// <summary>
        /// Each public property below only forwards GetValue and SetValue to one of these backing
        /// properties.
        /// </summary>
        private readonly Property<String> _privateTitleProperty;
        private readonly Property<String> _privateCoatNameProperty;
        private readonly Property<String> _privateCoatIconProperty;
        private readonly IntProperty _privateCostValProperty;
        private readonly IntProperty _privateActiveIndexProperty;
        private readonly BoolProperty _privateHasTargetProperty;
        private readonly BoolProperty _privateMoneyEnoughProperty;
        private readonly Property<String> _privateNoTargetTipProperty;
        private readonly Property<String> _privateTipProperty;
        /// <summary>
        /// The collection instance never changes; RefreshTargetList fetches rows by index from it
        /// and trims the extra rows afterwards.
        /// </summary>
        private readonly Collection<GiveTargetContext> _privateTargetList;
        
        public PopPage_GiveCoat() {
            this._privateTitleProperty = new Property<String>();
            this._privateCoatNameProperty = new Property<String>();
            this._privateCoatIconProperty = new Property<String>();
            this._privateCostValProperty = new IntProperty();
            this._privateActiveIndexProperty = new IntProperty();
            this._privateHasTargetProperty = new BoolProperty();
            this._privateMoneyEnoughProperty = new BoolProperty();
            this._privateNoTargetTipProperty = new Property<String>();
            this._privateTipProperty = new Property<String>();
            this._privateTargetList = new Collection<GiveTargetContext>();
        }
        
        public String Title {
            get {
                return this._privateTitleProperty.GetValue();
            }
            set {
                this._privateTitleProperty.SetValue(value);
            }
        }
        
        public String CoatName {
            get
            {
                return this._privateCoatNameProperty.GetValue();
            }
            set
            {
                this._privateCoatNameProperty.SetValue(value);
            }
        }
        
        public String CoatIcon {
            get
            {
                return this._privateCoatIconProperty.GetValue();
            }
            set
            {
                this._privateCoatIconProperty.SetValue(value);
            }
        }
        
        public Int32 CostVal {
            get
            {
                return this._privateCostValProperty.GetValue();
            }
            set
            {
                this._privateCostValProperty.SetValue(value);
            }
        }
        
        /// <summary>
        /// 1 selects the friends tab and 2 the team tab; RefreshTargetList treats any value other
        /// than 1 as the team tab.
        /// </summary>
        public Int32 ActiveIndex {
            get
            {
                return this._privateActiveIndexProperty.GetValue();
            }
            set
            {
                this._privateActiveIndexProperty.SetValue(value);
            }
        }
        
        public Boolean HasTarget{
            get
            {
                return this._privateHasTargetProperty.GetValue();
            }
            set
            {
                this._privateHasTargetProperty.SetValue(value);
            }
        }
        
        public Boolean MoneyEnough
        {
            get
            {
                return this._privateMoneyEnoughProperty.GetValue();
            }
            set
            {
                this._privateMoneyEnoughProperty.SetValue(value);
            }
        }
        
        public String NoTargetTip
        {
            get
            {
                return this._privateNoTargetTipProperty.GetValue();
            }
            set
            {
                this._privateNoTargetTipProperty.SetValue(value);
            }
        }
        
        public String Tip {
            get
            {
                return this._privateTipProperty.GetValue();
            }
            set
            {
                this._privateTipProperty.SetValue(value);
            }
        }
        
        public Collection<GiveTargetContext> TargetList {
            get {
                return this._privateTargetList;
            }
        }
        
        /// <summary>
        /// Set by Refresh; zero or less means no coat, and Refresh then leaves every bound field as
        /// it was.
        /// </summary>
        int coatId;
        /// <summary>
        /// Copied from coatId in OnDismiss and used by Refresh when Param has no "coatId".
        /// </summary>
        int lastCoatId;
        /// <summary>
        /// Optional; every use checks it for null first.
        /// </summary>
        public ScrollRect scroll;
        public override void OnCreate() {
            Title = LanguageManager.GetValue("GiveCoat");
        }

        public override  void OnBringIn() {
            Refresh();
            if(scroll != null) {
                scroll.onValueChanged.AddListener(OnScrollMove);
            }

            // Removed again in OnDismiss, so each show adds exactly one handler.
            TargetList.OnItemSelect += TargetList_OnItemSelect;
        }

        public override void OnDismiss() {
            if (scroll != null) {
                // This clears every listener on onValueChanged, not only OnScrollMove.
                scroll.onValueChanged.RemoveAllListeners();
            }

            TargetList.OnItemSelect -= TargetList_OnItemSelect;
            // Must run before Param.Clear, because the next Refresh finds no "coatId" and falls
            // back to lastCoatId.
            lastCoatId = coatId;
            Param.Clear();
            if (MonoSingletonAC<BubbleManager>.Exist()) {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
            base.OnDismiss();
        }
        
        void TargetList_OnItemSelect(ItemContext itemContext) {
            var model = itemContext as GiveTargetContext;
            if (model != null) {
                // While giving is locked, only a tip naming the unlock level is shown and the
                // popup stays open.
                if (!GameFuncMgr.IsGiveUnlocked) {
                    MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("GiveLockTip", GameFuncMgr.GiveLimitLev), TipsType.Common);
                }
                else {
                    // The price is read at selection time and captured by value in needCoinF.
                    CoatEtcInfo eInfo = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(coatId);
                    if (eInfo != null) {
                        int needCoinF = eInfo.giftPrice;
                        string msg = LanguageManager.GetValue("GiveCoatConfirmMsg", model.Alias, LocalizeUtils.GetCoatName(coatId));
                        // coatId in the lambda is the field, so the callback uses whatever coatId
                        // holds when Ok is tapped.
                        ConfirmPage.Show("GiveCoat", msg, "Cancel", null, "Ok", () => ConfirmGive(needCoinF, coatId, model.playerId), true, true);
                        Hide();
                    }
                }
            }
            
            // Reached on every path, including an item that is not a GiveTargetContext.
            TargetList.SelectedItem = null;
        }
        
        void ConfirmGive(int needCoinF, int coatId, int playerId) {
            // Affordability is checked again here instead of relying on MoneyEnough from Refresh,
            // since the balance may have changed.
            if (ResHelper.IsResEnough("coinF", needCoinF)) {
                ProfileUtils.GiveCoatToOther(coatId, playerId);
            }
            else {
                PageMgr.ShowPopPage("PopPage_NeedMoreMoney", PageParam.Hash("missingResId", "coinF", "missingResAmt", needCoinF));
            }
        }

        /// <summary>
        /// While the list scrolls, the ViewPlayerBubble bubble is hidden if that page exists and is
        /// shown.
        /// </summary>
        void OnScrollMove(Vector2 vec) {
            AbstractPage page = PageMgr.GetPage("ViewPlayerBubble");
            if (page != null && page.Shown)
                MonoSingletonAC<BubbleManager>.Inst.Hide("ViewPlayerBubble");
        }
        
        void Refresh() {
            // A "coatId" parameter wins over lastCoatId. Example: open with coatId 5 → 5; dismiss
            // stores 5; a reopen with no parameter shows 5 again.
            coatId = Param.ContainsKey("coatId") ? (int)Param["coatId"] : lastCoatId;
            if (coatId > 0) {
                CoatEtcInfo eInfo = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(coatId);
                CoatName = LocalizeUtils.GetCoatName(coatId);
                CoatIcon = UIDataUtils.GetCoatIcon(coatId);
                CostVal = eInfo.giftPrice;
                MoneyEnough = ResHelper.IsResEnough("coinF", eInfo.giftPrice);
                Tip = GameFuncMgr.IsGiveUnlocked ? string.Empty : LanguageManager.GetValue("GiveLockTip", GameFuncMgr.GiveLimitLev);
                // Each refresh starts on the friends tab.
                OnTapFriend();
            }
        }

        void RefreshTargetList() {
            if (scroll != null) {
                // 1 is the top of the vertical range, so each tab switch starts the list at its
                // first row.
                scroll.verticalNormalizedPosition = 1;
            }
            // count is both the index of the next row and, at the end, the number of rows used.
            int count = 0;
            if (ActiveIndex == 1) {
                List<PlayerFriendInfo> list = ProfileMgr.FriendSysProfile.GetFriendList();
                for (int i = 0, n = list.Count; i < n; i++) {
                    GiveTargetContext item = UIBindingHelper.GetItem<GiveTargetContext>(count, TargetList);
                    // The background is chosen by row position, not by player.
                    item.BgIcon = UIDataUtils.GetListItemBgIcon(count);
                    PlayerFriendInfo target = list[i];
                    item.playerId = target.id;
                    item.Alias = target.UserAlias;
                    item.Avatar = target.Avatar;
                    int teamId = target.TeamId;
                    // Team name and avatar are set only when teamId is above zero; otherwise
                    // ShowTeamAvatar is false and TeamName is blanked.
                    if (teamId > 0) {
                        item.TeamName = target.TeamName;
                        item.ShowTeamAvatar = true;
                        // Appending an empty string turns the avatar value into a string.
                        item.TeamAvatar = target.TeamAvatar + string.Empty;
                    }
                    else {
                        item.ShowTeamAvatar = false;
                        item.TeamName = string.Empty;
                    }
                    count++;
                }
                // On this tab, HasTarget is true only when there is at least one friend.
                HasTarget = list.Count > 0;
            }
            else {
                Dictionary<int, TeamMember> dict = ProfileMgr.TeamProfile.TeamMembers;
                if (dict != null) {
                    foreach (KeyValuePair<int, TeamMember> member in dict) {
                        int playerId = member.Key;
                        // The player's own entry is skipped without advancing count, so row
                        // indexes stay contiguous.
                        if (playerId == Singleton<UserProfile>.Inst.id) {
                            continue;
                        }
                        GiveTargetContext item = UIBindingHelper.GetItem<GiveTargetContext>(count, TargetList);
                        item.BgIcon = UIDataUtils.GetListItemBgIcon(count);
                        TeamMember target = member.Value;
                        item.playerId = playerId;
                        item.Avatar = target.UserAvatar;
                        item.Alias = target.UserAlias;
                        item.ShowTeamAvatar = false;
                        // On this tab, the TeamName slot shows the member's team title instead of
                        // a team name.
                        item.TeamName = LocalizeUtils.GetTeamTitle((int) target.TeamTitle);
                        count++;
                    }
                }
                // Here HasTarget follows InTeam, not the row count: a team holding only the player
                // gives HasTarget true with zero rows.
                HasTarget = Singleton<UserProfile>.Inst.InTeam;
            }
            NoTargetTip = ActiveIndex == 1 ? LanguageManager.GetValue("NoFriendTip") : LanguageManager.GetValue("NoTeamTip");
            // Drops rows from index count on. Example: 5 friend rows, then a team tab with 2 other
            // members → rows 2 to 4 are removed.
            PageHepler.RemoveMoreoutItem(count,TargetList);
        }
        

        public void OnTapFriend() {
            ActiveIndex = 1;
            RefreshTargetList();
        }

        public void OnTapTeam() {
            ActiveIndex = 2;
            RefreshTargetList();
        }
        

        public void OnTapClose() {
            Hide();
        }

        public void OnTapPlaneInfo() {
            // Opens CloseUpPage with the coat's plane from config plus coatId, passing this page's
            // name along with the other page names, then hides the popup.
            PageHepler.RedircetToBasePage("CloseUpPage", "HypermarketPage",null, "Give_CoatPage", PageName, 
                PageParam.Hash("planeId", CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(coatId).plane, 
                    "coatId", coatId));
            Hide();
        }
    }
}
