/*
 * Shows the golden helmet leaderboard with three tabs (0 global, 1 friends, 2 team) plus a summary
 * for the local player. Each time the page opens, it clears the shared requested flags on
 * GoldenHelmetPage if the player's ticket or score changed, selects tab 0 and fills MyData.
 * Selecting a tab reuses the stored list when its flag is set and otherwise asks
 * GoldenHelmetRankProfile for it. The Refresh*List methods store an incoming list, set its flag
 * and redraw. A redraw writes one bound item per entry and deactivates leftover items.
 */
using System;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace VelviVo
{
    using Dravinix;
    public class Helmet_RankPage : AbstractPage
    {
        /// <summary>
        /// Selected tab. Values other than 0, 1 and 2 make RequestData do nothing.
        /// </summary>
        private readonly IntProperty _privateActiveIndexProperty = new IntProperty();

        public int ActiveIndex
        {
            get { return _privateActiveIndexProperty.GetValue(); }
            set { _privateActiveIndexProperty.SetValue(value); }
        }

        private readonly BoolProperty _privateInRankProperty = new BoolProperty();

        public bool InRank
        {
            get { return _privateInRankProperty.GetValue(); }
            set { _privateInRankProperty.SetValue(value); }
        }

        /// <summary>
        /// Summary for the local player. Rank and RankIcon come from the current list; the other
        /// fields come from InitMyData.
        /// </summary>
        public HelmetRankContext MyData = new HelmetRankContext();

        private readonly Collection<HelmetRankContext> _privateRankList = new Collection<HelmetRankContext>();

        public Collection<HelmetRankContext> RankList
        {
            get { return _privateRankList; }
        }

        public ScrollRect scroll;

        public LoopItemWrapperExtend LoopItemWrapper;

        /// <summary>
        /// Cached list per tab, replaced whole by the Refresh*List methods. Each is reused only
        /// while the matching GoldenHelmetPage flag is true.
        /// </summary>
        private List<GoldenHelmetRankPlayerInfo> globalList = new List<GoldenHelmetRankPlayerInfo>();
        private List<GoldenHelmetRankPlayerInfo> friendList = new List<GoldenHelmetRankPlayerInfo>();
        private List<GoldenHelmetRankPlayerInfo> teamList = new List<GoldenHelmetRankPlayerInfo>();

        /// <summary>
        /// Ticket and score seen at the last bring-in. Both start at 0, so the first opening with a
        /// non-zero value also clears the flags.
        /// </summary>
        private int lastTicket;
        private int lastScore;

        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            CheckProfileUpdate();

            // The page always opens on the global tab, which either redraws from cache or starts a
            // request.
            OnTapBtn(new object[] { 0 });
            InitMyData();
        }

        public override void OnDismiss()
        {
            base.OnDismiss();

            // Checked first so that closing the page does not reach the bubble manager when none
            // exists.
            if (BubbleManager.Exist())
            {
                BubbleManager.Inst.HideLastBubble();
            }
        }

        private void CheckProfileUpdate()
        {
            int currentTicket = ProfileMgr.GoldenHelmetProfile.GetTicket();
            int currentScore = ProfileMgr.GoldenHelmetProfile.GetCurrentScore();

            if (currentTicket != lastTicket
                || currentScore != lastScore)
            {
                // Clearing all three makes each tab request fresh data on its next selection, so
                // cached rows never show an old ticket or score.
                GoldenHelmetPage.globalRequested = false;
                GoldenHelmetPage.friendRequested = false;
                GoldenHelmetPage.teamRequested = false;
            }

            lastTicket = currentTicket;
            lastScore = currentScore;
        }

        private void RequestData()
        {
            switch (ActiveIndex)
            {
                case 0:
                {
                    if (GoldenHelmetPage.globalRequested)
                    {
                        RefreshList(globalList);
                    }
                    else
                    {
                        // Nothing is redrawn on this path; the tab changes only when a
                        // Refresh*List method is later called with data.
                        ProfileMgr.GoldenHelmetRankProfile.RequestGetTopPlayers();
                    }
                }
                    break;
                case 1:
                {
                    if (GoldenHelmetPage.friendRequested)
                    {
                        RefreshList(friendList);
                    }
                    else
                    {
                        ProfileMgr.GoldenHelmetRankProfile.RequestGetFriends();
                    }
                }
                    break;
                case 2:
                {
                    if (GoldenHelmetPage.teamRequested)
                    {
                        RefreshList(teamList);
                    }
                    else
                    {
                        ProfileMgr.GoldenHelmetRankProfile.RequestGetTeammates();
                    }
                }
                    break;
            }
        }

        public void RefreshGlobalList(List<GoldenHelmetRankPlayerInfo> infoList)
        {
            globalList = infoList;
            GoldenHelmetPage.globalRequested = true;
            RefreshList(globalList);
        }

        public void RefreshFriendList(List<GoldenHelmetRankPlayerInfo> infoList)
        {
            friendList = infoList;
            GoldenHelmetPage.friendRequested = true;

            // An empty friend result gets a single rank-1 row for the local player, built from the
            // profile, so the tab is never blank. The row is added to the caller's list object,
            // which is also stored here.
            if (friendList.Count <= 0)
            {
                GoldenHelmetRankPlayerInfo newInfo = new GoldenHelmetRankPlayerInfo();
                newInfo.Rank = 1;
                newInfo.id = UserProfile.Inst.id;
                newInfo.UserAlias = UserProfile.Inst.UserAlias;
                newInfo.Avatar = UserProfile.Inst.UserAvatar;
                newInfo.Exp = UserProfile.Inst.Exp;
                newInfo.Ticket = ProfileMgr.GoldenHelmetProfile.GetTicket();

                int curScore = ProfileMgr.GoldenHelmetProfile.GetCurrentScore();
                // Helmet level is derived from the current score through the golden helmet config,
                // the same way InitMyData does it.
                int userLevel = CfgDataCollection.GetGoldenHelmetCfgData().GetLevel(curScore);
                newInfo.HelmetLevel = userLevel;

                friendList.Add(newInfo);
            }

            RefreshList(friendList);
        }

        public void RefreshTeamList(List<GoldenHelmetRankPlayerInfo> infoList)
        {
            teamList = infoList;
            GoldenHelmetPage.teamRequested = true;
            RefreshList(teamList);
        }

        public void RefreshList(List<GoldenHelmetRankPlayerInfo> infoList)
        {
            LoopItemWrapper.SetMaxIndex(infoList.Count);

            if (scroll != null)
            {
                // 1 is the top of a vertical ScrollRect, so each redraw starts at the first rank.
                scroll.verticalNormalizedPosition = 1;
            }

            RefreshList_Coroutine(infoList);
        }

        private void RefreshList_Coroutine(List<GoldenHelmetRankPlayerInfo> infoList)
        {
            int infoCount = infoList.Count;
            bool findSelf = false;

            for (int i = 0; i < infoCount; i++)
            {
                GoldenHelmetRankPlayerInfo info = infoList[i];
                // This first pass only locates the local player, so that MyData and InRank reflect
                // this list. It stops at the first match.
                if (info.id == UserProfile.Inst.id)
                {
                    MyData.Rank = info.Rank;
                    MyData.RankIcon = UIDataUtils.GetRankIcon(MyData.Rank);
                    findSelf = true;
                    break;
                }
            }

            InRank = findSelf;

            if (!findSelf)
            {
                // Used when the player is absent from this list.
                MyData.Rank = 999;
            }

            for (int i = 0; i < infoCount; i++)
            {
                GoldenHelmetRankPlayerInfo info = infoList[i];
                HelmetRankContext item = UIBindingHelper.GetItem<HelmetRankContext>(i, RankList);
                item.playerId = info.id;
                item.Rank = info.Rank;
                item.RankIcon = UIDataUtils.GetRankIcon(info.Rank);

                if (info.id == UserProfile.Inst.id)
                {
                    item.BgIcon = UIDataUtils.GetListItemBgIcon(i, true);
                    item.IsMy = true;
                }
                else
                {
                    item.BgIcon = UIDataUtils.GetListItemBgIcon(i, false);
                    item.IsMy = false;
                }

                // Concatenating an empty string turns the avatar value into the string the item
                // expects.
                item.Avatar = info.Avatar + "";
                item.UserName = info.UserAlias;
                // Row level is computed from experience through the exp config, whereas
                // MyData.Level comes straight from UserProfile.
                item.Level = CfgDataCollection.GetExpCfgData().GetLevel(info.Exp);
                item.HelmetLevel = info.HelmetLevel;

                item.GoldUnlock = info.Ticket > 0;

                item.Active = true;
            }

            // Hides items left from a longer earlier list: with 10 existing items and 4 entries,
            // items 4 to 9 become inactive.
            for (int i = infoCount; i < RankList.Count; i++)
            {
                var item = RankList.GetItem(i);

                item.Active = false;
            }
        }

        private void InitMyData()
        {
            MyData.UserName = UserProfile.Inst.UserAlias;
            MyData.Avatar = UserProfile.Inst.UserAvatar;
            MyData.Level = UserProfile.Inst.Level;

            int curScore = ProfileMgr.GoldenHelmetProfile.GetCurrentScore();
            int userLevel = CfgDataCollection.GetGoldenHelmetCfgData().GetLevel(curScore);

            MyData.HelmetLevel = userLevel;

            MyData.GoldUnlock = ProfileMgr.GoldenHelmetProfile.GetTicket() > 0;
        }

        public void OnTapBtn(object[] param)
        {
            if (param.Length > 0)
            {
                // The first argument must be a boxed int, otherwise the cast throws. An empty
                // array is ignored.
                int btnIdx = (int)param[0];
                ActiveIndex = btnIdx;

                RequestData();
            }
        }
    }
}
