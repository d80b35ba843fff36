/*
 * Shows a medal leaderboard. Each time the page is brought in, it copies the current user's
 * avatar, level, alias and VSPoint into bindable header values and sends a "GetTopPlayers"
 * request. The response is parsed, sorted and written into a reusable list of TotalMedalItem rows.
 * UpdatePage marks the user's own row and finds the user's rank, which SetMyRank turns into either
 * an icon or a text rank. Rows left over from earlier, longer responses have IsOut cleared.
 * TotalMedalItem holds one row's values and opens a player bubble when another player's avatar is
 * tapped.
 */
using System;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Leaderboard = VelviVo.Leaderboard;
namespace VelviVo
{
    using Dravinix;
    public class TotalMedalPage : AbstractPage
    {
        /// <summary>
        /// Each public value on this page is stored in a readonly property object, and its wrapper
        /// reads and writes it only through GetValue and SetValue.
        /// </summary>
        private readonly Property<string>    _privateAvatarProperty = new Property<string>();        
        
        public string Avatar
        {
            get { return _privateAvatarProperty.GetValue();}
            set { _privateAvatarProperty.SetValue(value); }
        }          

        private readonly Property<string>    _privateMyRankProperty = new Property<string>();        
        
        public string MyRank
        {
            get { return _privateMyRankProperty.GetValue();}
            set { _privateMyRankProperty.SetValue(value); }
        }          

        private readonly IntProperty _privateLevelProperty = new IntProperty();        
        
        public int Level
        {
            get { return _privateLevelProperty.GetValue();}
            set { _privateLevelProperty.SetValue(value); }
        }          

        private readonly Property<string>    _privateNameProperty = new Property<string>();        
        
        public string Name
        {
            get { return _privateNameProperty.GetValue();}
            set { _privateNameProperty.SetValue(value); }
        }          

        private readonly IntProperty _privateMedalNumProperty = new IntProperty();        
        
        public int MedalNum
        {
            get { return _privateMedalNumProperty.GetValue();}
            set { _privateMedalNumProperty.SetValue(value); }
        }          

        /// <summary>
        /// Rows are fetched by index through UIBindingHelper.GetItem and are never removed in this
        /// class, so the list can hold more rows than the latest response.
        /// </summary>
        private readonly Collection<TotalMedalItem> _privateItemList = new Collection<TotalMedalItem>();

        public Collection<TotalMedalItem> ItemList
        {
            get { return _privateItemList; }
        }

        private readonly BoolProperty    _privateIsFrontProperty = new BoolProperty();        
        
        public bool IsFront
        {
            get { return _privateIsFrontProperty.GetValue();}
            set { _privateIsFrontProperty.SetValue(value); }
        }          

        private readonly Property<string>    _privateRankIconProperty = new Property<string>();        
        
        public string RankIcon
        {
            get { return _privateRankIconProperty.GetValue();}
            set { _privateRankIconProperty.SetValue(value); }
        }          

        /// <summary>
        /// Setting verticalNormalizedPosition to 1 on bring-in moves this scroll view back to the
        /// top.
        /// </summary>
        public ScrollRect rect;

        /// <summary>
        /// This wrapper is given the raw entry count from the response, which includes entries that
        /// failed to parse.
        /// </summary>
        public LoopItemWrapper LoopItemWrapper;
        
        public override void OnCreate()
        {

        }

        public override void OnBringIn()
        {
            // The header is refreshed from the profile on every bring-in, and MedalNum takes the
            // profile's VSPoint value.
            Avatar = Singleton<UserProfile>.Inst.UserAvatar;
            Level = Singleton<UserProfile>.Inst.Level;
            Name = Singleton<UserProfile>.Inst.UserAlias;
            MedalNum = Singleton<UserProfile>.Inst.VSPoint;
            // This call only sends the request, and the rows are filled later in its callback, so
            // the scroll reset below runs before the new rows arrive.
            GetListInfo();
            rect.verticalNormalizedPosition = 1;
        }

        public override void OnDismiss()
        {
            base.OnDismiss();
            // Exist is checked before Inst is used, so the hide is skipped when no bubble manager
            // exists.
            if (MonoSingletonAC<BubbleManager>.Exist())
            {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
        }

        private void GetListInfo()
        {
            AsyncJsonRPC.OnRequestSuccess(Client.RequestWithoutMask("GetTopPlayers"), result =>
            {
                // If "TopPlayers" is missing or is not a List<object>, the callback returns and
                // the page keeps its previous rows.
                var allCountInfo = result["TopPlayers"] as List<object>;
                if (allCountInfo == null) return;
                var list = new List<Leaderboard>(allCountInfo.Count);
                for (int i = 0; i < allCountInfo.Count; i++)
                {
                    // An entry is skipped if it is not a dictionary or if ParseLeaderboardItemData
                    // returns null, so the list can be shorter than the response.
                    var info = allCountInfo[i] as Dictionary<string, object>;
                    if (info != null)
                    {
                        var temp = TopPlayerPage.ParseLeaderboardItemData(info);
                        if (temp != null)
                        {
                            list.Add(temp);
                        }
                    }
                }
                // With 10 entries of which 2 cannot be parsed, the wrapper is given 10 while only
                // 8 rows are filled.
                LoopItemWrapper.SetMaxIndex(allCountInfo.Count);
                // After sorting with CompareMedal, row index follows medal order rather than
                // response order, while the rank shown comes from each entry's rank field.
                Sort.QuikSort(list, TopPlayerPage.CompareMedal);
                // An empty parsed list leaves the previous rows and the user's rank unchanged.
                if (list.Count != 0)
                {
                    UpdatePage(list);
                }
            });
        }

        private void UpdatePage(List<Leaderboard> topPlayers)
        {
            // The rank stays 0 when the user's id is not found, and SetMyRank treats 0 as not
            // listed.
            var myRank = 0;
            for (int i = 0; i < topPlayers.Count; i++)
            {
                var item = UIBindingHelper.GetItem<TotalMedalItem>(i, ItemList);
                if (topPlayers[i].id == Singleton<UserProfile>.Inst.id)
                {
                    myRank = topPlayers[i].rank;
                    item.IsMy = true;
                }
                else
                {
                    item.IsMy = false;
                }

                // The background depends on both the position and whether the row is the user's,
                // so it is set after IsMy.
                item.BgIcon = UIDataUtils.GetListItemBgIcon(i, item.IsMy);

                DisplayLeaderboardItem(item, topPlayers[i], i);
            }

            // Rows past the new count stay in ItemList but have IsOut cleared, whereas
            // DisplayLeaderboardItem sets IsOut true on every filled row.
            for (int i = topPlayers.Count; i < ItemList.Count; i++)
            {
                var item = UIBindingHelper.GetItem<TotalMedalItem>(i, ItemList);
                item.IsOut = false;
            }

            SetMyRank(myRank);
        }

        private void SetMyRank(int pRank)
        {
            // Rank 2 gives an icon, rank 7 gives "7", and rank 0 gives the localized "NotListed"
            // text. Only one of RankIcon and MyRank is written each time, so the other keeps its
            // earlier value.
            IsFront = pRank < 4 && pRank != 0;
            if (IsFront)
            {
                RankIcon = UIDataUtils.GetRankIcon(pRank);
            }
            else
            {
                MyRank = pRank != 0 ? pRank.ToString() : LanguageManager.GetValue("NotListed");
            }
        }

        private void DisplayLeaderboardItem(TotalMedalItem item,  Leaderboard dataItem, int index)
        {
            item.IsOut = true;
            // Rows with a rank below 4 get an icon from GetRankIcon, and the others get RankNum.
            // Only the chosen field is written, so a reused row keeps its other field from before.
            item.IsFront = dataItem.rank < 4;
            if (!item.IsFront)
            {
                item.RankNum = dataItem.rank;
            }
            else
            {
                item.RankIcon = UIDataUtils.GetRankIcon(dataItem.rank);
            }
            item.MedalImage = "Icon_Medal_01";
            item.Name = dataItem.userAlias;
            item.MedalNum = dataItem.medal.ToString();
            // The level is computed from the entry's exp through the experience config rather than
            // read from the entry.
            item.Level = Dravinix.CfgDataCollection.GetExpCfgData(true).GetLevel(dataItem.exp);
            item.Avatar = dataItem.userAvatar;
            // playerId and alias are plain fields, not bound properties, and AvatarClick reads
            // them to build the bubble's parameters.
            item.playerId = dataItem.id;
            item.alias = item.Name;
        }
    }
    
    /// <summary>
    /// Bound values for one leaderboard row, filled by UpdatePage and DisplayLeaderboardItem.
    /// </summary>
    public class TotalMedalItem : ItemContext
    {    
        private readonly Property<string>    _privateAvatarProperty = new Property<string>();        
        
        public string Avatar
        {
            get { return _privateAvatarProperty.GetValue();}
            set { _privateAvatarProperty.SetValue(value); }
        }          

        private readonly IntProperty _privateLevelProperty = new IntProperty();        
        
        public int Level
        {
            get { return _privateLevelProperty.GetValue();}
            set { _privateLevelProperty.SetValue(value); }
        }          

        private readonly Property<string>    _privateNameProperty = new Property<string>();        
        
        public string Name
        {
            get { return _privateNameProperty.GetValue();}
            set { _privateNameProperty.SetValue(value); }
        }          

        private readonly Property<string>    _privateMedalNumProperty = new Property<string>();        
        
        public string MedalNum
        {
            get { return _privateMedalNumProperty.GetValue();}
            set { _privateMedalNumProperty.SetValue(value); }
        }          

        private readonly BoolProperty    _privateIsFrontProperty = new BoolProperty();        
        
        public bool IsFront
        {
            get { return _privateIsFrontProperty.GetValue();}
            set { _privateIsFrontProperty.SetValue(value); }
        }          

        private readonly Property<string>    _privateRankIconProperty = new Property<string>();        
        
        public string RankIcon
        {
            get { return _privateRankIconProperty.GetValue();}
            set { _privateRankIconProperty.SetValue(value); }
        }          

        private readonly IntProperty _privateRankNumProperty = new IntProperty();        
        
        public int RankNum
        {
            get { return _privateRankNumProperty.GetValue();}
            set { _privateRankNumProperty.SetValue(value); }
        }          

        private readonly Property<string>    _privateMedalImageProperty = new Property<string>();        
        
        public string MedalImage
        {
            get { return _privateMedalImageProperty.GetValue();}
            set { _privateMedalImageProperty.SetValue(value); }
        }          

        private readonly BoolProperty    _privateIsMyProperty = new BoolProperty();        
        
        public bool IsMy
        {
            get { return _privateIsMyProperty.GetValue();}
            set { _privateIsMyProperty.SetValue(value); }
        }          

        private readonly Property<string>    _privateBgIconProperty = new Property<string>();        
        
        public string BgIcon
        {
            get { return _privateBgIconProperty.GetValue();}
            set { _privateBgIconProperty.SetValue(value); }
        }          

        private readonly BoolProperty    _privateIsOutProperty = new BoolProperty();        
        
        public bool IsOut
        {
            get { return _privateIsOutProperty.GetValue();}
            set { _privateIsOutProperty.SetValue(value); }
        }  
        
        public int playerId;

        public string alias;

        public void AvatarClick()
        {
            // Tapping your own avatar does nothing, while another player's avatar opens
            // "RankPlayerBubble" to the right with that player's id and alias.
            if (Singleton<UserProfile>.Inst.id == playerId)
            {
                return;
            }

            MonoSingletonAC<BubbleManager>.Inst.Show("RankPlayerBubble", BubbleDirection.Right,
                PageParam.Hash("playerId", playerId, "userAlias", alias));
        }
    }
}
