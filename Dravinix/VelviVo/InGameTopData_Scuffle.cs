
/*
 * Runs the scuffle mode's top bar: kills on the left, the player's rank out of all participants in
 * the middle, and the formatted time on the right. Init reads the mission's scuffle config to fix
 * the participant total and the starting time. RefreshData reuses that stored total, while the
 * single-label Update methods each rewrite one label.
 */
namespace VelviVo
{
    using Dravinix;
    public class InGameTopData_Scuffle : InGameTopData
    {
        private readonly UIBinding.Property<string> _privateLabelLeftProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateLabelRightProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateLabelMiddleProperty = new UIBinding.Property<string>();
        private int totalCnt;

        public string LabelLeft
        {
            get { return _privateLabelLeftProperty.GetValue(); }
            set { _privateLabelLeftProperty.SetValue(value, false); }
        }

        public string LabelRight
        {
            get { return _privateLabelRightProperty.GetValue(); }
            set { _privateLabelRightProperty.SetValue(value, false); }
        }

        public string LabelMiddle
        {
            get { return _privateLabelMiddleProperty.GetValue(); }
            set { _privateLabelMiddleProperty.SetValue(value, false); }
        }

        public override void Init(GameMode gameMode)
        {
            base.Init(gameMode);
            var data = CfgDataCollection.GetScuffleModeCfgData(true).GetScuffleData(BattleContext.MissionIndex);
            // The total is the NPC count plus one, so an NpcCnt of 5 gives a starting middle label
            // that ends in " 1/6".
            totalCnt = data.NpcCnt + 1;
            LabelLeft = LanguageManager.GetAddColonValue("Kill", AppendPos.Rear) + " 0";
            LabelMiddle = LanguageManager.GetAddColonValue("Ranking", AppendPos.Rear) + " 1/" + totalCnt;
            LabelRight = Utils.SecondToMinSecFormate(data.GameTime);
        }

        public void RefreshData(int kill, int myRank, float time)
        {
            LabelLeft = LanguageManager.GetAddColonValue("Kill", AppendPos.Rear) + kill;
            // Uses the totalCnt stored by Init, not any value last passed to UpdateRank.
            LabelMiddle = LanguageManager.GetAddColonValue("Ranking", AppendPos.Rear) + " " + myRank + "/" + totalCnt;
            LabelRight = Utils.SecondToMinSecFormate(time);
        }

        public void UpdateKillCount(int killCnt)
        {
            LabelLeft = LanguageManager.GetAddColonValue("Kill", AppendPos.Rear) + killCnt;
        }

        public void UpdateTime(float gameTime)
        {
            LabelRight = Utils.SecondToMinSecFormate(gameTime);
        }

        /// <summary>
        /// The totalCnt parameter shadows the field, so this call changes only the label. A later
        /// RefreshData shows the total from Init again.
        /// </summary>
        public void UpdateRank(int myRank, int totalCnt)
        {
            LabelMiddle = LanguageManager.GetAddColonValue("Ranking", AppendPos.Rear) + " " + myRank + "/" + totalCnt;
        }
    }
}
