using System.Collections.Generic;
using UIBinding;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Picks the planes that a mode sends out: a card for each owned plane, marked with its slot
    /// while it is in the mode's line-up. A tapped card takes the first free slot, or leaves the
    /// line-up; the line-up is kept for the mode as it changes.
    /// </summary>
    public class SelectPlanePage : AbstractPage
    {
        private readonly Collection<SelectPlaneCardContext> _privatePlaneList = new Collection<SelectPlaneCardContext>();
        public Collection<SelectPlaneCardContext> PlaneList
        {
            get { return _privatePlaneList; }
        }

        private GameMode _mode;
        private int _missionID;
        private PlaneCategory _category;
        private LevelRaceType _raceType;

        public override void OnBringIn()
        {
            _mode = (GameMode)Param["Mode"];
            _missionID = Param.ContainsKey("MissionID") ? (int)Param["MissionID"] : 0;
            // A naval battle's line-up is of the plane category of the mission's level.
            _category = _mode == GameMode.LABS_NAVAL_BATTLE ? CfgDataCollection.GetNavalBattleCfgData(true).GetNavalBattleLevelBean(_missionID, ProfileMgr.NavalBattleProfile.GetMissionLevel(_missionID)).planeCategory : PlaneCategory.None;
            _raceType = Param.ContainsKey("LevelRaceType") ? (LevelRaceType)Param["LevelRaceType"] : LevelRaceType.B;
            List<int> planes = ProfileMgr.PlaneProfile.OwnerPlanes;
            for (int i = 0; i < planes.Count; i++)
            {
                SelectPlaneCardContext card = UIBindingHelper.GetItem<SelectPlaneCardContext>(i, PlaneList);
                card.mMode = _mode;
                card.missionID = _missionID;
                card.planeCategroy = _category;
                card.raceType = _raceType;
                card.Setup(planes[i]);
                card.SetIsSelected();
            }
            PlaneList.OnItemSelect += PlaneList_OnItemSelect;
        }

        public override void OnDismiss()
        {
            PlaneList.OnItemSelect -= PlaneList_OnItemSelect;
            // The level race page lists its tiers again with the planes chosen for them.
            if (_mode == GameMode.LEVEL_RACE || _mode == GameMode.LEVEL_RACE_X2)
                Messenger.Broadcast("LevelRaceChoosePlaneFinish");
        }

        private void PlaneList_OnItemSelect(ItemContext itemContext)
        {
            PlaneList.SelectedItem = null;
            var card = (SelectPlaneCardContext)itemContext;
            if (_mode == GameMode.LEVEL_RACE || _mode == GameMode.LEVEL_RACE_X2)
            {
                // A level race keeps its line-up per tier: three planes, one in the x2 race.
                var profile = ProfileMgr.LevelRacePlaneProfile;
                int chosen = profile.GetChoosePlaneSlotIdx(_raceType, card.planeId);
                if (profile.IsPlaneMatch(_mode, _raceType) || !profile.CanChoosePlane(_raceType, card.planeId))
                {
                    if (chosen >= 0)
                        profile.RemovePlane(_raceType, chosen);
                }
                else
                {
                    profile.ChoosePlane(card.planeId, _raceType, 3);
                }
                for (int i = 0; i < PlaneList.Count; i++)
                    PlaneList.GetItem(i).SetIsSelected();
                return;
            }
            List<int> lineUp = SelectPlaneManager.GetPlaneList(_mode, _missionID, _category);
            int slot = lineUp.IndexOf(card.planeId);
            if (slot >= 0)
            {
                lineUp[slot] = PlaneProfile.NullPlaneId;
            }
            else
            {
                slot = lineUp.IndexOf(PlaneProfile.NullPlaneId);
                if (slot < 0)
                {
                    return;
                }
                lineUp[slot] = card.planeId;
            }
            SelectPlaneManager.SetPlaneList(_mode, lineUp, slot, _missionID, _category);
            for (int i = 0; i < PlaneList.Count; i++)
            {
                PlaneList.GetItem(i).SetIsSelected();
            }
        }

        public void OnTapClose()
        {
            Hide();
        }
    }
}
