/*
 * Binds one node of a plane's technology tree to the UI, keyed by its TechPos. Refresh looks up
 * which technology sits at that position for the current plane and its stored level. From these it
 * decides whether the node is unlocked, whether it is maxed, which icon and connector line to
 * draw, and the progress text. Click opens the upgrade popup, but only for unlocked nodes. TechPos
 * must be set before Refresh, because every lookup depends on it.
 */
using UIBinding;
using UnityEngine;
using Dravinix;
using XLua;

namespace VelviVo
{
    [Hotfix]
    public class TechItemContext:ItemContext
    {
    	public int TechPos {
            get {
                return _privateTechPosProperty.GetValue();
            }
            set {
                _privateTechPosProperty.SetValue(value, false);
            }
        }

        readonly IntProperty _privateTechPosProperty = new IntProperty();
    	public string TechIcon {
            get {
                return _privateTechIconProperty.GetValue();
            }
            set {
                _privateTechIconProperty.SetValue(value, false);
            }
        }

        readonly Property<string> _privateTechIconProperty = new Property<string>();
    	public bool IsOpen {
            get {
                return _privateIsOpenProperty.GetValue();
            }
            set {
                _privateIsOpenProperty.SetValue(value, false);
            }
        }

        readonly BoolProperty _privateIsOpenProperty = new BoolProperty();
    	public bool IsMax {
            get {
                return _privateIsMaxProperty.GetValue();
            }
            set {
                _privateIsMaxProperty.SetValue(value, false);
            }
        }

        readonly BoolProperty _privateIsMaxProperty = new BoolProperty();
    	public string ProgressStr {
            get {
                return _privateProgressStrProperty.GetValue();
            }
            set {
                _privateProgressStrProperty.SetValue(value, false);
            }
        }

        readonly Property<string> _privateProgressStrProperty = new Property<string>();
    	public Vector2 AnchorPos {
            get {
                return _privateAnchorPosProperty.GetValue();
            }
            set {
                _privateAnchorPosProperty.SetValue(value, false);
            }
        }

        readonly Vector2Property _privateAnchorPosProperty = new Vector2Property();
    	public string LineIcon {
            get {
                return _privateLineIconProperty.GetValue();
            }
            set {
                _privateLineIconProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Recomputes all bound fields for this node on the plane currently set in the hangar
        /// singleton.
        /// </summary>
        readonly Property<string> _privateLineIconProperty = new Property<string>();public void Refresh(){
            int planeId = MonoSingleton<Han>.Inst.CurrentPlaneId;
            int techId = CfgDataCollection.GetTechCfgData(true).GetTechIdOnPosition(planeId, TechPos);
            int techLevel = ProfileMgr.TechnologyProfile.GetTechLevel(planeId, techId);
            int maxLevel = CfgDataCollection.GetTechLimitCfgData(true).GetPlaneTechnologyMaxLevel(planeId, techId);
            // A node with any level above zero is open without checking prerequisites.
            if (techLevel > 0)
            {
                IsOpen = true;
            }
            else
            {
                // A node at level 0 opens if any listed prerequisite position is fully maxed. A
                // prerequisite list containing the node's own position also opens it. The loop
                // stops at the first match, and an empty list leaves the node locked.
                var prePos = CfgDataCollection.GetTechCfgData(true).GetPrePos(TechPos);
                bool flag = false;
                foreach (var item in prePos)
                {
                    if (item == TechPos)
                    {
                        flag = true;
                    }
                    else
                    {
                        int preTechId = CfgDataCollection.GetTechCfgData(true).GetTechIdOnPosition(planeId, item);
                        int preMaxLevel = CfgDataCollection.GetTechLimitCfgData(true).GetPlaneTechnologyMaxLevel(planeId, preTechId);
                        int preTechLevel = ProfileMgr.TechnologyProfile.GetTechLevel(planeId, preTechId);
                        // The check uses each prerequisite's own plane-specific max level, not
                        // this node's.
                        if (preTechLevel >= preMaxLevel)
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                        break;
                }
                IsOpen = flag;
            }
            // Locked nodes show a fixed lock icon in place of the technology's icon.
            TechIcon = IsOpen ? CfgDataCollection.GetTechLimitCfgData(true).GetTechIconName(techId) : "Tech_Lock_2";
            IsMax = false;
            // A level above the cap is clamped for display; level 12 with cap 10 marks the node
            // maxed and shows "10/10".
            if (IsOpen && (techLevel >= maxLevel))
            {
                techLevel = maxLevel;
                IsMax = true;
            }
            if (IsMax)
            {
                // Only a maxed node draws an active connector line, and positions 1 and 13 use a
                // different active line graphic from the rest.
                if (TechPos == 1 || TechPos == 13)
                {
                    LineIcon = "Tech_Connection_Active_1";
                }
                else
                {
                    LineIcon = "Tech_Connection_Active_2";
                }
            }
            else
            {
                LineIcon = "Tech_Connection_DeActive";
            }
            // Open nodes show level over cap, such as "3/10", and locked nodes show nothing.
            ProgressStr = IsOpen ? (techLevel + "/" + maxLevel) : string.Empty;
        }
        public override void Click()
        {
            base.Click();
            // Clicks on locked nodes still reach the base handler but open no popup, and the popup
            // receives the position rather than the technology id.
            if (IsOpen)
            {
                PageMgr.ShowPopPage("PopPage_TechUpgrade", PageParam.Hash("techPos", TechPos));
            }
        }
    }
}
