/*
 * Drives a season leaderboard page whose bound properties hold the season dates, the current
 * player's profile and rank, and last season's top three, each exposed to the UI under the name in
 * its UIBinding attribute. OnCreate formats the season start dates once. Each OnBringIn refreshes
 * the profile values, starts a one-second timer for the countdown and reward flag, and requests
 * the top players from the server. The success callback parses the current and last-season lists
 * into Leaderboard objects, fills the item rows and the player's own rank, then fills last
 * season's top three. OnDismiss and OnDestroy stop the timer.
 */
using System;
using System.Collections.Generic;
using Common;
using UIBinding;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Overrides the OnCreate, OnBringIn, OnDismiss and OnDestroy hooks of AbstractPage, and keeps
    /// no state besides the bound values and the two component fields.
    /// </summary>
    public class TopPlayerPage : AbstractPage
	{
		/// <summary>
		/// Each bound value below keeps its data in a private wrapper; the public accessors only
		/// forward to GetValue and SetValue, and the attribute's first argument repeats the
		/// property's own name.
		/// </summary>
		private readonly Property<string> _privateSeasonTimeProperty = new Property<string>();
		[UIBinding("SeasonTime", Dependencys = new string[] { }, method = 1)]
		public string SeasonTime
		{
			get
			{
				return _privateSeasonTimeProperty.GetValue();
			}
			set
			{
				_privateSeasonTimeProperty.SetValue(value);
			}
		}

		private readonly Property<string> _privateSeasonLeftTimeProperty = new Property<string>();
		[UIBinding("SeasonLeftTime", Dependencys = new string[] { }, method = 1)]
		public string SeasonLeftTime
		{
			get
			{
				return _privateSeasonLeftTimeProperty.GetValue();
			}
			set
			{
				_privateSeasonLeftTimeProperty.SetValue(value);
			}
		}

		private readonly Property<string> _privateLastSeasonTimeProperty = new Property<string>();
		[UIBinding("LastSeasonTime", Dependencys = new string[] { }, method = 1)]
		public string LastSeasonTime
		{
			get
			{
				return _privateLastSeasonTimeProperty.GetValue();
			}
			set
			{
				_privateLastSeasonTimeProperty.SetValue(value);
			}
		}

		private readonly Property<string> _privateFirstNameProperty = new Property<string>();
		[UIBinding("FirstName", Dependencys = new string[] { }, method = 1)]
		public string FirstName
		{
			get
			{
				return _privateFirstNameProperty.GetValue();
			}
			set
			{
				_privateFirstNameProperty.SetValue(value);
			}
		}

		private readonly IntProperty _privateFirstNumProperty = new IntProperty();
		[UIBinding("FirstNum", Dependencys = new string[] { }, method = 0)]
		public int FirstNum
		{
			get
			{
				return _privateFirstNumProperty.GetValue();
			}
			set
			{
				_privateFirstNumProperty.SetValue(value);
			}
		}

		private readonly Property<string> _privateSecondNameProperty = new Property<string>();
		[UIBinding("SecondName", Dependencys = new string[] { }, method = 1)]
		public string SecondName
		{
			get
			{
				return _privateSecondNameProperty.GetValue();
			}
			set
			{
				_privateSecondNameProperty.SetValue(value);
			}
		}

		private readonly IntProperty _privateSecondNumProperty = new IntProperty();
		[UIBinding("SecondNum", Dependencys = new string[] { }, method = 0)]
		public int SecondNum
		{
			get
			{
				return _privateSecondNumProperty.GetValue();
			}
			set
			{
				_privateSecondNumProperty.SetValue(value);
			}
		}

		private readonly Property<string> _privateThirdNameProperty = new Property<string>();
		[UIBinding("ThirdName", Dependencys = new string[] { }, method = 1)]
		public string ThirdName
		{
			get
			{
				return _privateThirdNameProperty.GetValue();
			}
			set
			{
				_privateThirdNameProperty.SetValue(value);
			}
		}

		private readonly IntProperty _privateThirdNumProperty = new IntProperty();
		[UIBinding("ThirdNum", Dependencys = new string[] { }, method = 0)]
		public int ThirdNum
		{
			get
			{
				return _privateThirdNumProperty.GetValue();
			}
			set
			{
				_privateThirdNumProperty.SetValue(value);
			}
		}

		/// <summary>
		/// Has no setter, so the same collection stays bound for the page's life; UpdatePage reuses
		/// its rows by index through UIBindingHelper.GetItem instead of replacing it.
		/// </summary>
		private readonly Collection<TotalMedalItem> _privateItemList = new Collection<TotalMedalItem>();
        [UIBinding("ItemList", Dependencys = new string[] { }, method = 3)]
		public Collection<TotalMedalItem> ItemList
		{
			get
			{
				return _privateItemList;
			}
		}

		private readonly Property<string> _privateAvatarProperty = new Property<string>();
		[UIBinding("Avatar", Dependencys = new string[] { }, method = 1)]
		public string Avatar
		{
			get
			{
				return _privateAvatarProperty.GetValue();
			}
			set
			{
				_privateAvatarProperty.SetValue(value);
			}
		}

		private readonly IntProperty _privateLevelProperty = new IntProperty();
		[UIBinding("Level", Dependencys = new string[] { }, method = 0)]
		public int Level
		{
			get
			{
				return _privateLevelProperty.GetValue();
			}
			set
			{
				_privateLevelProperty.SetValue(value);
			}
		}

		private readonly Property<string> _privateNameProperty = new Property<string>();
		[UIBinding("Name", Dependencys = new string[] { }, method = 1)]
		public string Name
		{
			get
			{
				return _privateNameProperty.GetValue();
			}
			set
			{
				_privateNameProperty.SetValue(value);
			}
		}

		private readonly IntProperty _privateMedalNumProperty = new IntProperty();
		[UIBinding("MedalNum", Dependencys = new string[] { }, method = 0)]
		public int MedalNum
		{
			get
			{
				return _privateMedalNumProperty.GetValue();
			}
			set
			{
				_privateMedalNumProperty.SetValue(value);
			}
		}

		private readonly Property<string> _privateMyRankProperty = new Property<string>();
		[UIBinding("MyRank", Dependencys = new string[] { }, method = 1)]
		public string MyRank
		{
			get
			{
				return _privateMyRankProperty.GetValue();
			}
			set
			{
				_privateMyRankProperty.SetValue(value);
			}
		}

		/// <summary>
		/// Set on each bring-in and again on every timer tick, so it follows HasSeasonReward on the
		/// season profile.
		/// </summary>
		private readonly BoolProperty _privateHasRewardProperty = new BoolProperty();
		[UIBinding("HasReward", Dependencys = new string[] { }, method = 2)]
		public bool HasReward
		{
			get
			{
				return _privateHasRewardProperty.GetValue();
			}
			set
			{
				_privateHasRewardProperty.SetValue(value);
			}
		}

		/// <summary>
		/// True only for a player rank from 1 to 3; SetMyRank then fills RankIcon and leaves MyRank
		/// untouched, and otherwise does the reverse.
		/// </summary>
		private readonly BoolProperty _privateIsFrontProperty = new BoolProperty();
		[UIBinding("IsFront", Dependencys = new string[] { }, method = 2)]
		public bool IsFront
		{
			get
			{
				return _privateIsFrontProperty.GetValue();
			}
			set
			{
				_privateIsFrontProperty.SetValue(value);
			}
		}

		private readonly Property<string> _privateRankIconProperty = new Property<string>();
		[UIBinding("RankIcon", Dependencys = new string[] { }, method = 1)]
		public string RankIcon
		{
			get
			{
				return _privateRankIconProperty.GetValue();
			}
			set
			{
				_privateRankIconProperty.SetValue(value);
			}
		}

        /// <summary>
        /// The scroll view is reset to its top on every bring-in, and LoopItemWrapper receives the
        /// row count of each parsed current-season list.
        /// </summary>
        public ScrollRect rect;
        public LoopItemWrapper LoopItemWrapper;

        [UIBinding("DetailInfo", Dependencys = new string[] { }, method = 3)]
		public void DetailInfo()
        {
            PageMgr.ShowPopPage("PopPage_TopPlayerInfo", null);
        }

        /// <summary>
        /// Only forwards to the season profile; HasReward is refreshed by the next SetLimitTime
        /// tick, not here.
        /// </summary>
        [UIBinding("ClickReward", Dependencys = new string[] { }, method = 3)]
        public void ClickReward()
        {
            ProfileMgr.SeasonProfile.ReceiveSeasonReward();
        }

        public override void OnCreate()
        {
            // Both start dates are formatted once at creation and aren't refreshed on later
            // bring-ins.
            SeasonTime = LocalizeUtils.GetSeasonTime(ProfileMgr.SeasonProfile.StartAt);
            LastSeasonTime = LocalizeUtils.GetSeasonTime(ProfileMgr.SeasonProfile.LastSeasonStartAt);
        }

        public override void OnBringIn()
        {
            Avatar = UserProfile.Inst.UserAvatar;
            Level = UserProfile.Inst.Level;
            Name = UserProfile.Inst.UserAlias;
            MedalNum = (int)ProfileMgr.SeasonProfile.SeasonVSPoint;
            HasReward = ProfileMgr.SeasonProfile.HasSeasonReward();

            // Unity finds SetLimitTime by its string name, so renaming the method stops the
            // countdown without any error; the zero delay fills the text at once, then once a
            // second.
            InvokeRepeating("SetLimitTime", 0, 1);

            // The request is asynchronous, so rows and last-season names show their earlier values
            // until the callback runs.
            GetListInfo();

            // A normalized position of 1 is the top of the ScrollRect.
            rect.verticalNormalizedPosition = 1;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Stops the repeating SetLimitTime call so it doesn't keep running for a destroyed
            // page.
            CancelInvoke();
        }

        private void GetListInfo()
        {
            // Only the success callback does work; if TopPlayers is missing or not a list, the
            // last-season list isn't read either, because that parsing sits inside the same check.
            Client.RequestWithoutMask("GetSeasonTopPlayers").OnRequestSuccess(delegate(JsonRPCResult result)
            {
                List<object> topPlayerList = result["TopPlayers"] as List<object>;
                if (topPlayerList != null)
                {
                    List<Leaderboard> topPlayers = new List<Leaderboard>((topPlayerList.Count));

                    for (int i = 0; i < topPlayerList.Count; i++)
                    {
                        // Entries that aren't dictionaries, or that ParseLeaderboardItemData
                        // rejects, are skipped, so topPlayers can be shorter than the server list.
                        Dictionary<string, object> tempDict = topPlayerList[i] as Dictionary<string, object>;

                        if (tempDict != null)
                        {
                            Leaderboard leaderboard = ParseLeaderboardItemData(tempDict);

                            if (leaderboard != null)
                            {
                                topPlayers.Add(leaderboard);
                            }
                        }
                    }

                    // Set before the empty check, so an empty result still gives the scroller zero
                    // rows while the bound rows keep their earlier content.
                    LoopItemWrapper.SetMaxIndex(topPlayers.Count);

                    // Orders by rank through CompareMedal, which compares rank and not medals.
                    topPlayers.QuikSort(CompareMedal);

                    // With no parsed entries UpdatePage isn't called, leaving MyRank, IsFront and
                    // the rows as they were.
                    if ((topPlayers.Count) != 0)
                    {
                        UpdatePage(topPlayers);
                    }
                    List<object> lastTopPlayersList = result["LastTopPlayers"] as List<object>;
                    if (lastTopPlayersList != null)
                    {
                        List<Leaderboard> lastTopPlayers = new List<Leaderboard>((lastTopPlayersList.Count));

                        for (int i = 0; i < lastTopPlayersList.Count; i++)
                        {
                            Dictionary<string, object> tempDict = lastTopPlayersList[i] as Dictionary<string, object>;

                            if (tempDict != null)
                            {
                                Leaderboard leaderboard = ParseLeaderboardItemData(tempDict);

                                if (leaderboard != null)
                                {
                                    lastTopPlayers.Add(leaderboard);
                                }
                            }
                        }
                        // UpdateLastSeasonLeaderboard reads index 0 without a check, so this count
                        // test is what keeps it from failing on an empty list.
                        if ((lastTopPlayers.Count) != 0)
                        {
                            UpdateLastSeasonLeaderboard(lastTopPlayers);
                        }
                    }
                }
            });
        }

        private void SetLimitTime()
        {
            // Joins a localized prefix, a localized separator and the remaining time wrapped in a
            // rich-text color tag, with the time formatted by TimeFormatter using unit type t3.
            SeasonLeftTime = LanguageManager.GetValue("SeasonExpireIn")
                      + LanguageManager.GetValue(":")
                      + "<color=#93BFF4FF>"
                      + TimeFormatter.FormatTime(ProfileMgr.SeasonProfile.SeasonLeftTime, TimeFormatter.TimeUnitType.t3)
                      + "</color>";
            HasReward = ProfileMgr.SeasonProfile.HasSeasonReward();
        }

        public override void OnDismiss()
        {
            CancelInvoke();
            // Checks Exist first, so the bubble is hidden only when a BubbleManager instance is
            // already present.
            if (MonoSingletonAC<BubbleManager>.Exist())
            {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
        }

        private void UpdatePage(List<Leaderboard> topPlayers)
        {
            // Stays 0 when the user's id isn't in the list, which SetMyRank shows as the NotListed
            // text.
            int myRank = 0;
            int i = 0;
            for (; i < topPlayers.Count; i++)
            {
                TotalMedalItem item = UIBindingHelper.GetItem<TotalMedalItem>(i, ItemList);
                if (topPlayers[i].id == UserProfile.Inst.id)
                {
                    myRank = topPlayers[i].rank;
                    item.IsMy = true;
                }
                else
                {
                    item.IsMy = false;
                }

                // The background depends on both the row position and whether the row is the
                // user's own.
                item.BgIcon = UIDataUtils.GetListItemBgIcon(i, item.IsMy);

                DisplayLeaderboardItem(item, topPlayers[i]);
            }

            // Rows left over from a longer earlier list get IsOut false; for example, 10 old rows
            // and 7 new entries reset rows 7 to 9.
            for (; i < ItemList.Count; i++)
            {
                TotalMedalItem item = UIBindingHelper.GetItem<TotalMedalItem>(i, ItemList);
                item.IsOut = false;
            }

            SetMyRank(myRank);
        }

        private void SetMyRank(int pRank)
        {
            // Example: rank 2 gives IsFront true and a rank icon; rank 7 gives false and MyRank
            // "7"; rank 0 gives false and the NotListed text.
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

        // 更新上赛季排行榜前三
        private void UpdateLastSeasonLeaderboard(List<Leaderboard> lastTopPlayers)
        {
            // Takes entries in list order without sorting them; second and third are set only when
            // present, so with fewer entries those slots keep their earlier values.
            if (lastTopPlayers != null)
            {
                FirstName = lastTopPlayers[0].userAlias;
                FirstNum = lastTopPlayers[0].medal;
                if (lastTopPlayers.Count > 1)
                {
                    SecondName = lastTopPlayers[1].userAlias;
                    SecondNum = lastTopPlayers[1].medal;
                }
                if (lastTopPlayers.Count > 2)
                {
                    ThirdName = lastTopPlayers[2].userAlias;
                    ThirdNum = lastTopPlayers[2].medal;
                }
            }
        }

        private void DisplayLeaderboardItem(TotalMedalItem item, Leaderboard dataItem)
        {
            item.IsOut = true;
            // Unlike SetMyRank there is no zero check, so any rank below 4 takes the icon path,
            // while rank 5 shows the number 5.
            item.IsFront = dataItem.rank < 4;

            if (!item.IsFront)
            {
                item.RankNum = dataItem.rank;
            }
            else
            {
                item.RankIcon = UIDataUtils.GetRankIcon(dataItem.rank);
            }

            // Every row uses the same medal image key.
            item.MedalImage = "Icon_Medal_02";
            item.Name = dataItem.userAlias;
            item.MedalNum = dataItem.medal.ToString();
            // The level is derived from the entry's exp through the exp config table, not read
            // from the server data.
            item.Level = CfgDataCollection.GetExpCfgData().GetLevel(dataItem.exp);
            item.Avatar = dataItem.userAvatar;
            item.playerId = dataItem.id;
            // Copied after Name is assigned, so alias always equals the entry's user alias.
            item.alias = item.Name;
        }

        public static bool CompareMedal(Leaderboard l1, Leaderboard l2)
        {
            // Returns true only when the first rank is strictly greater; equal ranks return false.
            return l1.rank > l2.rank;
        }

        public static Leaderboard ParseLeaderboardItemData(Dictionary<string, object> tempDict)
        {
            // Returns null when the id key is missing or its value reads as 0, and the callers
            // drop such entries; medal is read from the VSPoint key.
            if (tempDict.ContainsKey("id"))
            {
                int id = DataUtil.TryGetInt(tempDict, "id");
                if (id == 0)
                {
                    return null;
                }

                Leaderboard leaderboardItem = new Leaderboard()
                {
                    id = id,
                    userAlias = DataUtil.TryGetString(tempDict, "UserAlias"),
                    userAvatar = DataUtil.TryGetString(tempDict, "UserAvatar"),
                    medal = DataUtil.TryGetInt(tempDict, "VSPoint"),
                    exp = DataUtil.TryGetInt(tempDict, "Exp"),
                    rank = DataUtil.TryGetInt(tempDict, "Rank"),
                };

                return leaderboardItem;
            }
            return null;
        }
    }
}
