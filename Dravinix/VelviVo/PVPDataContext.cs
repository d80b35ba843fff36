/*
 * Builds the PVP result board. PVPDataContext.Awake runs the base setup and decides whether
 * assists are shown. It then puts players of the local camp on the left and all others on the
 * right, setting up one PVPItemDataContext per player. Each row is added to DataList so the base
 * Update keeps it refreshed. PVPItemDataContext extends the row with a teammate flag and the
 * assist switch passed down from the board.
 */
using Photon;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using Dravinix;

namespace VelviVo
{
    public class PVPItemDataContext : OnlineItemDataContext
    {
        private readonly BoolProperty _privateHasAssistProperty = new BoolProperty();

        private readonly BoolProperty _privateIsTeammateProperty = new BoolProperty();

        public bool HasAssist
        {
            get
            {
                return _privateHasAssistProperty.GetValue();
            }
            set
            {
                _privateHasAssistProperty.SetValue(value, false);
            }
        }

        public bool IsTeammate
        {
            get
            {
                return _privateIsTeammateProperty.GetValue();
            }
            set
            {
                _privateIsTeammateProperty.SetValue(value, false);
            }
        }

        public void SetUp(PlayerAgent playerAgent, bool hasAssist)
        {
            base.SetUp(playerAgent);
            // True for every left-side row, because the board puts players of the local camp on
            // the left.
            IsTeammate = (playerAgent.Camp == MonoSingletonAC<GameRoomMgr>.Inst.MyCamp);
            HasAssist = hasAssist;
        }
    }

    public class PVPDataContext : OnlineScoreDataContext
    {
        private readonly BoolProperty _privateHasAssistProperty = new BoolProperty();

        private readonly Collection<PVPItemDataContext> _privateLeftDataList = new Collection<PVPItemDataContext>();

        private readonly Collection<PVPItemDataContext> _privateRightDataList = new Collection<PVPItemDataContext>();



        public bool HasAssist
        {
            get
            {
                return _privateHasAssistProperty.GetValue();
            }
            set
            {
                _privateHasAssistProperty.SetValue(value, false);
            }
        }

        public Collection<PVPItemDataContext> LeftDataList
        {
            get
            {
                return _privateLeftDataList;
            }
        }

        public Collection<PVPItemDataContext> RightDataList
        {
            get
            {
                return _privateRightDataList;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // Assists are hidden in the two 1v1 modes and shown in every other mode.
            HasAssist = (MonoSingletonAC<GameRoomMgr>.Inst.GameMode != Dravinix.GameMode.PHOTON_VER_1V1 && MonoSingletonAC<GameRoomMgr>.Inst.GameMode != Dravinix.GameMode.PHOTON_PRACTICE_1V1);
            // Without a camp score source no rows are built and DataList stays null. The base
            // Update then refreshes nothing.
            if (CampScore != null)
            {
                List<PlayerAgent> list = new List<PlayerAgent>();
                List<PlayerAgent> list2 = new List<PlayerAgent>();
                // Unlike the base class's red/blue split, this sends every player outside the
                // local camp to the right, whatever their camp value.
                foreach (PlayerAgent player in BattlefieldMgr.Inst.AllPlayers)
                {
                    if (player.Camp == MonoSingletonAC<GameRoomMgr>.Inst.MyCamp)
                    {
                        list.Add(player);
                    }
                    else
                    {
                        list2.Add(player);
                    }
                }
                // Left rows are added before right rows, so DataList holds the local camp first.
                DataList = new List<IOnlineItemDataContext>();
                for (int i = 0; i < list.Count; i++)
                {
                    // Each row context is fetched by index from the bound collection through
                    // UIBindingHelper.GetItem, then set up with its player and the board's assist
                    // flag.
                    PVPItemDataContext item = UIBindingHelper.GetItem(i, LeftDataList);
                    item.SetUp(list[i], HasAssist);
                    DataList.Add(item);
                }
                for (int j = 0; j < list2.Count; j++)
                {
                    PVPItemDataContext item2 = UIBindingHelper.GetItem(j, RightDataList);
                    item2.SetUp(list2[j], HasAssist);
                    DataList.Add(item2);
                }
            }
        }
    }
}
