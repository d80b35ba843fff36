/*
 * Scoreboard context for a two-sided online mode that splits players into the local player's camp
 * and everyone else. Awake builds a row for each player, with teammates in LeftDataList and
 * opponents in RightDataList, and lists all the rows in DataList with teammates first. Update then
 * sums each side's scores into LeftPoint and RightPoint. When CampScore is null at Awake, no rows
 * are built and the totals stay at their defaults.
 */
using System.Collections.Generic;
using Photon;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    public class TSCDataContext : OnlineScoreDataContext
    {
        private readonly IntProperty _privateLeftPointProperty;
        public int LeftPoint
        {
            get
            {
                return _privateLeftPointProperty.GetValue();
            }

            set
            {
                _privateLeftPointProperty.SetValue(value, false);
            }
        }

        private readonly IntProperty _privateRightPointProperty;
        public int RightPoint
        {
            get
            {
                return _privateRightPointProperty.GetValue();
            }

            set
            {
                _privateRightPointProperty.SetValue(value, false);
            }
        }

        

        private readonly Collection<TSCItemDataContext> _privateLeftDataList; 
        public Collection<TSCItemDataContext> LeftDataList
        {
            get
            {
                return _privateLeftDataList;
            }
        }

        private readonly Collection<TSCItemDataContext> _privateRightDataList;
        public Collection<TSCItemDataContext> RightDataList
        {
            get
            {
                return _privateRightDataList;
            }
        }

        public TSCDataContext()
        {
            _privateLeftPointProperty = new IntProperty();
            _privateRightPointProperty = new IntProperty();
            _privateLeftDataList = new Collection<TSCItemDataContext>();
            _privateRightDataList = new Collection<TSCItemDataContext>();
        }

        /// <summary>
        /// Set only in Awake when CampScore exists; Update treats null as no split and skips the
        /// totals.
        /// </summary>
        private List<PlayerAgent> _teammates;
        private List<PlayerAgent> _opponents;

        protected override void Awake()
        {
            base.Awake();
           
            if (CampScore != null)
            {
                _teammates = new List<PlayerAgent>();
                _opponents = new List<PlayerAgent>();
                // Any player whose Camp differs from MyCamp counts as an opponent, so with more
                // than two camps every other camp goes on the right.
                foreach (var playerAgent in MonoSingleton<BattlefieldMgr>.Inst.AllPlayers)
                {
                    if (playerAgent.Camp == MonoSingletonAC<GameRoomMgr>.Inst.MyCamp)
                    {
                        _teammates.Add(playerAgent);
                    } 
                    else {
                        _opponents.Add(playerAgent);
                    }
                }
                
                // Replaces any earlier DataList with the combined rows, teammates first: with two
                // teammates and three opponents, indices 0–1 are left rows and 2–4 are right rows.
                DataList = new List<IOnlineItemDataContext>();
                for (var i = 0; i < _teammates.Count; i++)
                {
                    // Row i of that side's collection is fetched through UIBindingHelper and bound
                    // to that side's i-th player.
                    var itemContext = UIBindingHelper.GetItem(i, LeftDataList);
                    itemContext.SetUp(_teammates[i]);
                    DataList.Add(itemContext);
                }

                for (var i = 0; i < _opponents.Count; i++)
                {
                    var itemContext = UIBindingHelper.GetItem(i, RightDataList);
                    itemContext.SetUp(_opponents[i]);
                    DataList.Add(itemContext);
                }
            }
        }

        protected override void Update()
        {
            base.Update();
            
            if (_teammates != null && _opponents != null)
            {
                // Totals are recomputed from current scores on each Update, not accumulated. Each
                // score is cast to int before it is added, so fractions are dropped per player:
                // scores of 3.7 and 2.5 give 5, not 6.
                var leftPoint = 0;
                foreach (var playerAgent in _teammates)
                {
                    leftPoint += (int) playerAgent.Score;
                }
                
                var rightPoint = 0;
                foreach (var playerAgent in _opponents)
                {
                    rightPoint += (int) playerAgent.Score;
                }
                LeftPoint = leftPoint;
                RightPoint = rightPoint;
            }

        }
    }
}
