/*
 * Holds the bindable display state for one plane card in a plane selection list. Setup fills the
 * name, power, texture, category icon and new-plane mark from configuration and profile data.
 * SetIsSelected then checks the card's plane against a selection list chosen by game mode and, on
 * a match, sets an index icon from the plane's position in that list. The caller must set mMode
 * before Setup, and must set mMode, missionID, planeCategroy, raceType and wingManList before
 * SetIsSelected, since both read these fields.
 */
using System.Collections.Generic;
using UIBinding;

namespace VelviVo
{
    using Dravinix;
    public class SelectPlaneCardContext : ItemContext
    {
        /// <summary>
        /// Compared against selection list entries; SetIsSelected treats zero or negative as no
        /// plane and clears the selection.
        /// </summary>
        public int planeId;

        public LevelRaceType mLevelRaceType;

        /// <summary>
        /// Decides whether Setup shows the new-plane mark and which selection list SetIsSelected
        /// reads.
        /// </summary>
        public GameMode mMode;

        public int missionID;

        public PlaneCategory planeCategroy;

        public LevelRaceType raceType;

        /// <summary>
        /// Read only in LABS_NAVAL_BATTLE mode, where a non-null list replaces the
        /// SelectPlaneManager lookup.
        /// </summary>
        public List<int> wingManList;

        #region Binding Properties

        /// <summary>
        /// Each binding property forwards to a private property object, so UI bindings observe
        /// every assignment made here.
        /// </summary>
        public string PlaneName
        {
            get
            {
                return this._privatePlaneNameProperty.GetValue();
            }
            
            set
            {
                this._privatePlaneNameProperty.SetValue(value);
            }
        }

        public float PlanePower
        {
            get
            {
                return this._privatePlanePowerProperty.GetValue();
            }
            
            set
            {
                this._privatePlanePowerProperty.SetValue(value);
            }
        }

        public string CatIcon
        {
            get
            {
                return this._privateCatIconProperty.GetValue();
            }
            
            set
            {
                this._privateCatIconProperty.SetValue(value);
            }
        }

        public string PlaneTexture
        {
            get
            {
                return this._privatePlaneTextureProperty.GetValue();
            }
            
            set
            {
                this._privatePlaneTextureProperty.SetValue(value);
            }
        }

        public bool Active
        {
            get
            {
                return this._privateActiveProperty.GetValue();
            }
            
            set
            {
                this._privateActiveProperty.SetValue(value);
            }
        }

        public string IndexIcon
        {
            get
            {
                return this._privateIndexIconProperty.GetValue();
            }
            
            set
            {
                this._privateIndexIconProperty.SetValue(value);
            }
        }

        public bool IsSelected
        {
            get
            {
                return this._privateIsSelectedProperty.GetValue();
            }
            
            set
            {
                this._privateIsSelectedProperty.SetValue(value);
            }
        }

        public bool IsNewCanChoosePlane
        {
            get
            {
                return this._privateIsNewCanChoosePlaneProperty.GetValue();
            }
            
            set
            {
                this._privateIsNewCanChoosePlaneProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Backing property objects are created once per context and never replaced, so bindings
        /// attached to them stay valid.
        /// </summary>
        private readonly Property<string> _privatePlaneNameProperty = new Property<string>();

        private readonly FloatProperty _privatePlanePowerProperty = new FloatProperty();

        private readonly Property<string> _privateCatIconProperty = new Property<string>();

        private readonly Property<string> _privatePlaneTextureProperty = new Property<string>();

        private readonly BoolProperty _privateActiveProperty = new BoolProperty();

        private readonly Property<string> _privateIndexIconProperty = new Property<string>();

        private readonly BoolProperty _privateIsSelectedProperty = new BoolProperty();

        private readonly BoolProperty _privateIsNewCanChoosePlaneProperty = new BoolProperty();
        #endregion

        #region Methods

        /// <summary>
        /// Stores the id and fills display properties, then resets the selection state.
        /// </summary>
        public void Setup(int planeId)
        {
            this.planeId = planeId;
            this.PlaneName = LocalizeUtils.GetPlaneCode(planeId);
            PlaneParameter planeParameter = CfgDataCollection.GetPlaneParameterCfgData(true).GetPlaneParameter(planeId);
            // With no plane parameter, power, texture, category icon and Active keep their
            // previous values; Active is not set to false.
            if (planeParameter != null)
            {
                this.PlanePower = MatchFactorCalc.GetDisplayCombatPower(planeId);
                this.PlaneTexture = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(planeId));
                PlaneEtcInfo planeEtcInfo = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneEtcInfo(planeId);
                this.CatIcon = UIDataUtils.GetPlaneCategoryIcon(planeEtcInfo.Category, true);
                this.Active = true;
            }
            // Selection is only cleared here, so SetIsSelected must be called afterwards to show
            // the real state.
            this.IsSelected = false;
            // The new-plane mark appears only in act, PVP and quick match modes; in every other
            // mode it is forced off.
            if (GameModeHelper.IsActMode(this.mMode) || GameModeHelper.IsPVPMode(this.mMode) || this.mMode == GameMode.PHOTON_VER_QuickMatch)
            {
                this.IsNewCanChoosePlane = UIMark.MarkManager.Inst.IsNewCanChoosePlane(planeId);
            }
            else
            {
                this.IsNewCanChoosePlane = false;
            }
        }

        /// <summary>
        /// Finds this plane's slot in the current selection list and updates IsSelected and
        /// IndexIcon together.
        /// </summary>
        public void SetIsSelected()
        {
            if (this.planeId <= 0)
            {
                this.IsSelected = false;
                return;
            }
            List<int> list;
            if (this.mMode == GameMode.LABS_NAVAL_BATTLE)
            {
                if (this.wingManList != null)
                {
                    list = this.wingManList;
                }
                else
                {
                    list = SelectPlaneManager.GetPlaneList(this.mMode, this.missionID, this.planeCategroy);
                }
            }
            else if (this.mMode == GameMode.LEVEL_RACE)
            {
                // LEVEL_RACE reads chosen planes from slots 0, 1 and 2 for the race type, so the
                // index icon reflects that slot.
                list = new List<int>
                {
                    ProfileMgr.LevelRacePlaneProfile.GetChoosePlane(this.raceType, 0),
                    ProfileMgr.LevelRacePlaneProfile.GetChoosePlane(this.raceType, 1),
                    ProfileMgr.LevelRacePlaneProfile.GetChoosePlane(this.raceType, 2)
                };
            }
            else if (this.mMode == GameMode.LEVEL_RACE_X2)
            {
                // LEVEL_RACE_X2 uses only slot 0, so a match always yields index 0.
                list = new List<int>
                {
                    ProfileMgr.LevelRacePlaneProfile.GetChoosePlane(this.raceType, 0)
                };
            }
            else
            {
                list = SelectPlaneManager.GetPlaneList(this.mMode, 0, PlaneCategory.None);
            }
            bool isSelected = false;
            string indexIcon = null;
            // Only the first match counts: with list [12, 7, 30] and planeId 7, the loop stops at
            // i = 1 and gets the icon for index 1.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == this.planeId)
                {
                    indexIcon = UIDataUtils.GetSelectPlaneIndexIcon(i);
                    isSelected = true;
                    break;
                }
            }
            // With no match, IndexIcon becomes null and IsSelected false, which clears any earlier
            // selection.
            this.IndexIcon = indexIcon;
            this.IsSelected = isSelected;
        }

        #endregion
    }
}
