/*
 * Feeds the scoreboard for the SC mode, refreshing it at most once per second of real time. Each
 * refresh asks the SCController to update ranks when it is the game controller. It then splits
 * AllPlayers in list order, the first half into the left collection and the rest into the right,
 * and sets up one SCItemContext per player. Because SetUp runs on every refresh, each row re-reads
 * its name, counters, damage, points and rank from its PlayerAgent.
 */
using Photon;
using UIBinding;
using UnityEngine;
using Dravinix;

namespace VelviVo
{
    public class SCItemContext : OnlineItemDataContext
    {
        private readonly IntProperty _privateRankProperty = new IntProperty();

        private readonly IntProperty _privateDamageProperty = new IntProperty();

        private readonly IntProperty _privatePointProperty = new IntProperty();

        private readonly BoolProperty _privateIsMyselfProperty = new BoolProperty();



        public int Rank
        {
            get
            {
                return _privateRankProperty.GetValue();
            }
            set
            {
                _privateRankProperty.SetValue(value, false);
            }
        }

        public int Damage
        {
            get
            {
                return _privateDamageProperty.GetValue();
            }
            set
            {
                _privateDamageProperty.SetValue(value, false);
            }
        }

        public int Point
        {
			get
			{
				return _privatePointProperty.GetValue();
			}
			set
			{
				_privatePointProperty.SetValue(value, false);
			}
		}
		public bool IsMyself
        {
			get
			{
				return _privateIsMyselfProperty.GetValue();
			}
			set
			{
				_privateIsMyselfProperty.SetValue(value, false);
			}
		}

        public override void SetUp(PlayerAgent playerAgent)
        {
            base.SetUp(playerAgent);
            IsMyself = playerAgent.IsMyself;
            // Reads through the PlayerAgent property that base.SetUp has just set to the same
            // agent passed in.
            Damage = (int)PlayerAgent.TotalDamage;
            Point = (int)PlayerAgent.Score;
            Rank = playerAgent.Rank;
        }
    }

    public class SCDataContext : UGUIMonoContext
    {
        private readonly Collection<SCItemContext> _privateLeftDataList = new Collection<SCItemContext>();

        private readonly Collection<SCItemContext> _privateRightDataList = new Collection<SCItemContext>();

        private SCController _controller;

        /// <summary>
        /// Seconds between refreshes. realtimeSinceStartup ignores Time.timeScale, so the board
        /// keeps refreshing while the game is paused.
        /// </summary>
        private float _updateInterval = 1f;

        private float _lastUpdateTime;

        public Collection<SCItemContext> LeftDataList
        {
            get
            {
                return _privateLeftDataList;
            }
        }

        public Collection<SCItemContext> RightDataList
        {
            get
            {
                return _privateRightDataList;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // Attempts one refresh at once. Because _lastUpdateTime starts at zero, it fires
            // whenever more than a second has passed since startup.
            Update();
        }

        private void Update()
        {
            if (Time.realtimeSinceStartup - _lastUpdateTime > _updateInterval)
            {
                _lastUpdateTime = Time.realtimeSinceStartup;
                UpdateData();
            }
        }

        private void UpdateData()
        {
            // Ranks are updated only when a BattlefieldMgr exists and its controller is an
            // SCController.
            if (MonoSingleton<BattlefieldMgr>.Exist())
            {
                var controller = BattlefieldMgr.Inst.GameController as SCController;
                if (controller != null)
                {
                    controller.UpdateRank();
                }
            }
            // Integer division: with 7 players num is 3. Players 0–2 go left, and players 3–6 fill
            // right indices 0–3, so an odd count puts the extra player on the right.
            var num = BattlefieldMgr.Inst.AllPlayers.Count / 2;
            var n = 0;
            foreach (PlayerAgent player in BattlefieldMgr.Inst.AllPlayers)
            {
                SCItemContext item2 = (n < num) ? UIBindingHelper.GetItem(n, LeftDataList) : UIBindingHelper.GetItem(n - num, RightDataList);
                item2.SetUp(player);
                n += 1;
            }

        }
    }
}
