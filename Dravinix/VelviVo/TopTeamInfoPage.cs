/*
 * Shows a list of league tiers that carry a team reward, each row pairing a tier label with its
 * reward amount, under a localized title and info line. TopTeamInfoItem holds one row's two bound
 * values. TopTeamInfoPage fills its title, info line and row list on every OnBringIn from the
 * league match config, and its close binding hides the page.
 */
using System.Collections.Generic;
using Common;
using Dravinix;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    /// <summary>
    /// One tier row: Rank gets the formatted tier label text and Num the tier's reward amount, both
    /// bound to the view by name.
    /// </summary>
    public class TopTeamInfoItem : ItemContext
	{

        private readonly Property<string> _privateRankProperty = new Property<string>();
		[UIBinding("Rank", Dependencys = new string[] { }, method = 1)]
		public string Rank
		{
			get
			{
				return _privateRankProperty.GetValue();
			}
			set
			{
				_privateRankProperty.SetValue(value);
			}
		}

		private readonly IntProperty _privateNumProperty = new IntProperty();
		[UIBinding("Num", Dependencys = new string[] { }, method = 0)]
		public int Num
		{
			get
			{
				return _privateNumProperty.GetValue();
			}
			set
			{
				_privateNumProperty.SetValue(value);
			}
		}
	}

    public class TopTeamInfoPage : AbstractPage
    {
		private readonly Property<string> _privateTitleProperty = new Property<string>();
		[UIBinding("Title", Dependencys = new string[] { }, method = 1)]
		public string Title
		{
			get
			{
				return _privateTitleProperty.GetValue();
			}
			set
			{
				_privateTitleProperty.SetValue(value);
			}
		}

		private readonly Property<string> _privateInfoProperty = new Property<string>();
		[UIBinding("Info", Dependencys = new string[] { }, method = 1)]
		public string Info
		{
			get
			{
				return _privateInfoProperty.GetValue();
			}
			set
			{
				_privateInfoProperty.SetValue(value);
			}
		}

		private readonly Collection<TopTeamInfoItem> _privateItemList = new Collection<TopTeamInfoItem>();
		[UIBinding("ItemList", Dependencys = new string[] { }, method = 3)]
		public Collection<TopTeamInfoItem> ItemList
		{
			get
			{
				return _privateItemList;
			}
		}

		/// <summary>
		/// Nothing is prepared at creation; all content is set in OnBringIn, so every show reads
		/// the localized strings and the config afresh.
		/// </summary>
		public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            Title = LanguageManager.GetValue("TopTeamTitle");
            Info = LanguageManager.GetAddColonValue("TeamSeasonRewardTip_1", AppendPos.Rear);
            // Rows are filled after the title and info line. Rows are requested by position from
            // ItemList, starting again at 0 on each show.
            DisplayItem();
        }

        /// <summary>
        /// Rows are filled for league tiers that have a nonzero team reward.
        /// </summary>
        private void DisplayItem()
        {
            List<LeagueMatchCfg> leagueMatchCfgList = Dravinix.CfgDataCollection.GetLeagueMatchCfgData().GetList();
            int row = 0;
            for (int i = 0; i < leagueMatchCfgList.Count; i++)
            {
                LeagueMatchCfg leagueMatchCfg = leagueMatchCfgList[i];
                // Tiers with no reward are skipped, and the item index counts only the tiers
                // that are shown.
                if (leagueMatchCfg.leagueMatchRwd == 0)
                {
                    continue;
                }
                // For example, if tier 0 has no reward, tier 1 fills row 0.
                TopTeamInfoItem item = UIBindingHelper.GetItem<TopTeamInfoItem>(row++, ItemList);
                // "RankTemple" is a format string whose {0} receives the tier title.
                item.Rank = string.Format(LanguageManager.GetValue("RankTemple"), leagueMatchCfg.title);
                item.Num = leagueMatchCfg.leagueMatchRwd;
            }
        }

        /// <summary>
        /// Bound to the close control; it only hides the page, and the next OnBringIn fills the
        /// title, info line and rows again.
        /// </summary>
        [UIBinding("OnTapClose", Dependencys = new string[] { }, method = 3)]
        public void OnTapClose()
        {
			Hide();
		}
    }
}
