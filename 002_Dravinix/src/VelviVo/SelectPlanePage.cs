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

        public override void OnBringIn()
        {
            _mode = (GameMode)Param["Mode"];
            _missionID = Param.ContainsKey("MissionID") ? (int)Param["MissionID"] : 0;
            // A naval battle's line-up is of the plane category of the mission's level.
            _category = _mode == GameMode.LABS_NAVAL_BATTLE ? CfgDataCollection.GetNavalBattleCfgData(true).GetNavalBattleLevelBean(_missionID, ProfileMgr.NavalBattleProfile.GetMissionLevel(_missionID)).planeCategory : PlaneCategory.None;
            List<int> planes = ProfileMgr.PlaneProfile.OwnerPlanes;
            for (int i = 0; i < planes.Count; i++)
            {
                SelectPlaneCardContext card = UIBindingHelper.GetItem<SelectPlaneCardContext>(i, PlaneList);
                card.mMode = _mode;
                card.missionID = _missionID;
                card.planeCategroy = _category;
                card.Setup(planes[i]);
                card.SetIsSelected();
            }
            PlaneList.OnItemSelect += PlaneList_OnItemSelect;
        }

        public override void OnDismiss()
        {
            PlaneList.OnItemSelect -= PlaneList_OnItemSelect;
        }

        private void PlaneList_OnItemSelect(ItemContext itemContext)
        {
            PlaneList.SelectedItem = null;
            var card = (SelectPlaneCardContext)itemContext;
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
