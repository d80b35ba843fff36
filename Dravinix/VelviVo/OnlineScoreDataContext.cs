/*
 * Drives the shared score header and MVP marker for team modes. Awake finds the mission controller
 * as an ICampScore and sorts the battlefield players into red and blue lists. Each frame, Update
 * formats the score with the local player's camp first and picks an MVP once the game has closed
 * with a winner. It also refreshes every row in DataList and moves the MVP marker to that player's
 * row. Subclasses fill DataList in their own Awake, after calling base.Awake.
 */
using Photon;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using Dravinix;

namespace VelviVo
{
    public abstract class OnlineScoreDataContext : UGUIMonoContext
    {
        protected readonly Vector3Property _privateMVPPosProperty = new Vector3Property();

        protected readonly BoolProperty _privateMVPVisibleProperty = new BoolProperty();

        protected readonly Property<string> _privateScoreProperty = new Property<string>();
        
        /// <summary>
        /// Null when no BaseOnlineMissionController is found or it does not implement ICampScore.
        /// Update then does nothing at all.
        /// </summary>
        protected ICampScore CampScore;

        private List<PlayerAgent> _red = new List<PlayerAgent>();
        private List<PlayerAgent> _blue = new List<PlayerAgent>();
        /// <summary>
        /// Chosen at most once; the null test in Update keeps it fixed after it is set.
        /// </summary>
        private PlayerAgent _mvp;

        /// <summary>
        /// This class leaves it null, so rows are refreshed only once a subclass assigns it.
        /// </summary>
        protected List<IOnlineItemDataContext> DataList;



		public Vector3 MVPPos
		{
			get
			{
				return _privateMVPPosProperty.GetValue();
			}
			set
			{
				_privateMVPPosProperty.SetValue(value, false);
			}
		}
		public bool MVPVisible
		{
			get
			{
				return _privateMVPVisibleProperty.GetValue();
			}
			set
			{
				_privateMVPVisibleProperty.SetValue(value, false);
			}
		}
		public string Score
		{
			get
			{
				return _privateScoreProperty.GetValue();
			}
			set
			{
				_privateScoreProperty.SetValue(value, false);
			}
		}

        protected override void Awake()
        {
            base.Awake();
            BaseOnlineMissionController baseOnlineMissionController = Object.FindObjectOfType<BaseOnlineMissionController>();
            CampScore = (baseOnlineMissionController as ICampScore);
            // A player whose camp is neither Red nor Blue goes into neither list.
            foreach (PlayerAgent player in MonoSingleton<BattlefieldMgr>.Inst.AllPlayers)
            {
                if (player.Camp == Camp.Red)
                {
                    _red.Add(player);
                }
                if (player.Camp == Camp.Blue)
                {
                    _blue.Add(player);
                }
            }
        }

        protected virtual void Update()
        {
            if (CampScore != null)
            {
                // Example with blue at 3 and red at 5: a blue player sees "3 : 5", and everyone
                // else sees "5 : 3".
                if (MonoSingletonAC<GameRoomMgr>.Inst.MyCamp == Camp.Blue)
                {
                    Score = CampScore.BlueScore + " : " + CampScore.RedScore;
                }
                else
                {
                    Score = CampScore.RedScore + " : " + CampScore.BlueScore;
                }
                // No MVP is chosen on a draw or when either team has one player or fewer.
                // Otherwise the winning side's list is sorted and its first entry is kept.
                if (MonoSingletonAC<GameRoomMgr>.Inst.GameClosed && CampScore.RedScore != CampScore.BlueScore && _red.Count > 1 && _blue.Count > 1 && _mvp == null)
                {
                    if (CampScore.RedScore > CampScore.BlueScore)
                    {
                        Sort.QuikSort(_red, Comparison);
                        _mvp = _red[0];
                    }
                    else
                    {
                        Sort.QuikSort(_blue, Comparison);
                        _mvp = _blue[0];
                    }
                }
                if (DataList != null)
                {
                    foreach (IOnlineItemDataContext data in DataList)
                    {
                        data.Update();
                        // MVPVisible stays false until the MVP's row turns up in DataList. The
                        // marker position is copied from that row on every frame.
                        if (_mvp != null && data.PlayerAgent == _mvp)
                        {
                            MVPVisible = true;
                            MVPPos = data.ItemPos;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether p1 scored less than p2. QuikSort orders the list with it before index 0
        /// is read.
        /// </summary>
        private bool Comparison(PlayerAgent p1, PlayerAgent p2)
        {
            return p1.Score < p2.Score;
        }
    }
}
