/*
 * Fills a top-players page with league tier rewards and downgrade rules, read from league config
 * each time the page is brought in. OnBringIn sets the localized title and info text, then
 * DisplayItem walks the league match list and the downgrade list. League tiers are split across
 * the left and right grids, and downgrade rows fill the center grid.
 */
using System.Collections.Generic;
using UnityEngine;
using Dravinix;
using DG.Tweening;
using UIBinding;

namespace VelviVo
{
    public class TopPlayerInfoPage : AbstractPage
    {
        UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
        UIBinding.Property<string> _privateInfoProperty = new UIBinding.Property<string>();
        UIBinding.Collection<TopPlayerInfoItem> _privateLeftGrid = new UIBinding.Collection<TopPlayerInfoItem>();
        UIBinding.Collection<TopPlayerInfoItem> _privateRightGrid = new UIBinding.Collection<TopPlayerInfoItem>();
        UIBinding.Collection<MedalChangeItem> _privateCenterGrid = new UIBinding.Collection<MedalChangeItem>();

        public string Title
        {
            get { return _privateTitleProperty.GetValue();}
            set { _privateTitleProperty.SetValue(value, false); }
        }

        public string Info
        {
            get { return _privateInfoProperty.GetValue(); }
            set { _privateInfoProperty.SetValue(value, false); }
        }

        public Collection<TopPlayerInfoItem> LeftGrid { get { return _privateLeftGrid; } }

        public Collection<TopPlayerInfoItem> RightGrid { get { return _privateRightGrid; } }

        public Collection<MedalChangeItem> CenterGrid { get { return _privateCenterGrid; } }

        public override void OnCreate()
        {
            return;
        }

        public override void OnBringIn()
        {
            // This runs on every bring-in, so the labels and grid rows are rebuilt from config
            // each time the page appears.
            this.Title = LanguageManager.GetValue("TopPlayers");
            this.Info = LanguageManager.GetAddColonValue("SeasonInfo", AppendPos.Rear);
            this.DisplayItem();
        }

        public void OnTapClose()
        {
            Hide();
        }

        private void DisplayItem()
        {
            // Both lists come from the same league config object.
            List<LeagueMatchCfg> leagueMatchCfgs = CfgDataCollection.GetLeagueMatchCfgData(true).GetList();
            List<DowngradeCfg> downGradeCfgs = CfgDataCollection.GetLeagueMatchCfgData(true).GetDownGradeList();
            for (int i = 0; i < leagueMatchCfgs.Count; i++)
            {
                LeagueMatchCfg leagueMatchCfg = leagueMatchCfgs[i];
                // Tiers 0–3 go to the left grid at the same index. Later tiers go to the right
                // grid, shifted down by four, so tier 5 becomes right-grid item 1.
                var item = i < 4 ? UIBindingHelper.GetItem<TopPlayerInfoItem>(i, LeftGrid) : UIBindingHelper.GetItem<TopPlayerInfoItem>(i - 4, RightGrid);
                // The localized RankTemple string is a format template filled with the tier's
                // title.
                item.Rank = string.Format(LanguageManager.GetValue("RankTemple"), leagueMatchCfg.title);
                item.DiamondNum = leagueMatchCfg.personRwd;
            }
            for (int i = 0; i < downGradeCfgs.Count; i++)
            {
                var downGradeCfg = downGradeCfgs[i];
                var item = UIBindingHelper.GetItem<MedalChangeItem>(i, CenterGrid);
                item.CurrentMinNum = downGradeCfg.fromDown + "≤";
                // A fromTop of -1 means no upper bound, so the max cell stays empty: fromDown 30
                // shows only "30≤". Otherwise fromTop 50 shows "<50".
                item.CurrentMaxNum = downGradeCfg.fromTop == -1 ? string.Empty : "<" + downGradeCfg.fromTop;
                item.ResetTo = downGradeCfg.to;
            }
        }
    }
}
