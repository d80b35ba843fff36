/*
 * Keeps the SC mode's top bar in step with the battlefield. Each Update copies the local player's
 * HP progress, score and rank into bound properties, then has every entry in RedList refresh
 * itself. Init builds RedList once from the battlefield's players, so Update has no entries to
 * refresh until Init has run. The base TimeInGameTopData.Update runs first on every call.
 */
using Photon;
using Dravinix;

namespace VelviVo
{
    public class InGameTopData_SC : TimeInGameTopData
    {
        private readonly UIBinding.IntProperty _privateScoreProperty = new UIBinding.IntProperty();
        private readonly UIBinding.FloatProperty _privateHPProgressProperty = new UIBinding.FloatProperty();
        private readonly UIBinding.IntProperty _privateRankProperty = new UIBinding.IntProperty();
        private readonly UIBinding.Collection<TopHpContext> _privateRedList = new UIBinding.Collection<TopHpContext>();

        public int Score
        {
            get { return _privateScoreProperty.GetValue(); }
            set { _privateScoreProperty.SetValue(value, false); }
        }

        public float HPProgress
        {
            get { return _privateHPProgressProperty.GetValue(); }
            set { _privateHPProgressProperty.SetValue(value, false); }
        }

        public int Rank
        {
            get { return _privateRankProperty.GetValue(); }
            set { _privateRankProperty.SetValue(value, false); }
        }

        public UIBinding.Collection<TopHpContext> RedList
        {
            get { return _privateRedList; }
        }

        public override void Init(GameMode gameMode)
        {
            base.Init(gameMode);
            InitList();
        }

        protected override void Update()
        {
            base.Update();

            // The player can be null, and in that case the values copied last stay on screen.
            if (BattlefieldMgr.Inst.Player != null)
            {
                HPProgress = BattlefieldMgr.Inst.Player.HPProgress;
                Score = (int)BattlefieldMgr.Inst.Player.Score;
                Rank = BattlefieldMgr.Inst.Player.Rank;
            }

            for (int i = 0; i < RedList.Count; i++)
            {
                RedList.GetItem(i).Update();
            }
        }

        private void InitList()
        {
            var index = 0;
            foreach (var player in BattlefieldMgr.Inst.AllPlayers)
            {
                if (!player.IsMyself)
                {
                    // index counts every player, the local one included, so slots follow positions
                    // in AllPlayers. With [A, me, B], A uses slot 0 and B uses slot 2.
                    var item = UIBinding.UIBindingHelper.GetItem<TopHpContext>(index, RedList);
                    item.Setup(player);
                }

                index++;
            }
        }
    }
}
