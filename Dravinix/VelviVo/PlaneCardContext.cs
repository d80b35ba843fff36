/*
 * Holds the bindable values for one plane card and fills them from config data and the player
 * profile. Each public property reads and writes a UIBinding property that the constructor creates
 * once. Setup must run before RefreshState, because it stores planeId and costId and sets CostVal,
 * and RefreshState reads all three to recompute the ownership state, the affordability flag, the
 * mark, the combat power and the texture. When the plane has no parameter config, Setup sets only
 * the id and the name, and every other value stays at its default.
 */
using UnityEngine;
using UIBinding;
using UnityEngine.Rendering;
using DG.Tweening;
using static Dravinix.ProfileMgr;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Binding data for one plane card in the hangar list. Setup fills every field, and
    /// RefreshState updates only the fields that change with the profile.
    /// </summary>
    public class PlaneCardContext : UIBinding.ItemContext
    {
        /// <summary>
        /// These backing properties are readonly and assigned only in the constructor, so each
        /// public property always reads and writes the same property object for the card's whole
        /// lifetime.
        /// </summary>
        readonly UIBinding.BoolProperty _privateActiveProperty;
        readonly UIBinding.Property<string> _privatePlaneNameProperty;
        readonly UIBinding.FloatProperty _privatePlanePowerProperty;
        readonly UIBinding.Property<string> _privateCatIconProperty;
        readonly UIBinding.Property<string> _privatePlaneTextureProperty;
        readonly UIBinding.IntProperty _privateStateProperty;
        readonly UIBinding.Property<string> _privateCostIconProperty;
        readonly UIBinding.IntProperty _privateCostValProperty;
        readonly UIBinding.BoolProperty _privateMoneyEnoughProperty;
        readonly UIBinding.Property<string> _privateLockTipProperty;
        readonly UIBinding.BoolProperty _privateMarkVisibleProperty;

        public bool Active
        {
            get
            {
                return this._privateActiveProperty.GetValue();
            }
            set
            {
                this._privateActiveProperty.SetValue(value, false);
            }
        }

        public string PlaneName
        {
            get
            {
                return this._privatePlaneNameProperty.GetValue();
            }
            set
            {
                this._privatePlaneNameProperty.SetValue(value, false);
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
                this._privatePlanePowerProperty.SetValue(value, false);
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
                this._privateCatIconProperty.SetValue(value, false);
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
                this._privatePlaneTextureProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Holds the Dravinix.PlaneState value cast to int. Setup and RefreshState compare it
        /// against (int)PlaneState.Own to decide whether the mark can show.
        /// </summary>
        public int State
        {
            get
            {
                return this._privateStateProperty.GetValue();
            }
            set
            {
                this._privateStateProperty.SetValue(value, false);
            }
        }

        public string CostIcon
        {
            get
            {
                return this._privateCostIconProperty.GetValue();
            }
            set
            {
                this._privateCostIconProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Besides being displayed, this value is read back as the amount passed to
        /// ResHelper.IsResEnough. It must therefore be set before MoneyEnough is computed, both in
        /// Setup and later in RefreshState.
        /// </summary>
        public int CostVal
        {
            get
            {
                return this._privateCostValProperty.GetValue();
            }
            set
            {
                this._privateCostValProperty.SetValue(value, false);
            }
        }

        public bool MoneyEnough
        {
            get
            {
                return this._privateMoneyEnoughProperty.GetValue();
            }
            set
            {
                this._privateMoneyEnoughProperty.SetValue(value, false);
            }
        }

        public string LockTip
        {
            get
            {
                return this._privateLockTipProperty.GetValue();
            }
            set
            {
                this._privateLockTipProperty.SetValue(value, false);
            }
        }

        public bool MarkVisible
        {
            get
            {
                return this._privateMarkVisibleProperty.GetValue();
            }
            set
            {
                this._privateMarkVisibleProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Every backing property is created here before any setter can run. A card that never gets
        /// Setup keeps each property at its default value.
        /// </summary>
        public PlaneCardContext()
		{
            this._privateActiveProperty = new UIBinding.BoolProperty();
            this._privatePlaneNameProperty = new UIBinding.Property<string>();
            this._privatePlanePowerProperty = new UIBinding.FloatProperty();
            this._privateCatIconProperty = new UIBinding.Property<string>();
            this._privatePlaneTextureProperty = new UIBinding.Property<string>();
            this._privateStateProperty = new UIBinding.IntProperty();
            this._privateCostIconProperty = new UIBinding.Property<string>();
            this._privateCostValProperty = new UIBinding.IntProperty();
            this._privateMoneyEnoughProperty = new UIBinding.BoolProperty();
            this._privateLockTipProperty = new UIBinding.Property<string>();
            this._privateMarkVisibleProperty = new UIBinding.BoolProperty();
        }

        /// <summary>
        /// Public and written only by Setup. RefreshState uses it for every profile lookup, so
        /// changing it directly without calling Setup leaves the name, price and icons describing
        /// the old plane.
        /// </summary>
        public int planeId;
        /// <summary>
        /// When the plane has no parameter config, only the id and name are set, and the card is
        /// not marked Active by this call.
        /// </summary>
        public void Setup(int planeId)
        {
            this.planeId = planeId;

            // The card title uses the plane code, not the localized plane name. It is set before
            // the config check, so even a card without config gets a title.
            PlaneName = LocalizeUtils.GetPlaneCode(planeId);
            var p_para = CfgDataCollection.GetPlaneParameterCfgData().GetPlaneParameter(planeId);
            if (p_para != null)
            {
                PlanePower = MatchFactorCalc.GetDisplayCombatPower(planeId);
                PlaneTexture = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(planeId));
                var state = ProfileMgr.PlaneProfile.GetPlaneState(planeId);
                State = (int)state;
                var cfg = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfo(planeId);
                // The second argument asks UIDataUtils for the category icon in its true variant,
                // and that same argument is passed for every card.
                CatIcon = UIDataUtils.GetPlaneCategoryIcon(cfg.Category, true);
                // The cost type is stored as a string because RefreshState needs it for the
                // affordability check without loading the config again.
                costId = cfg.Price.CostType + string.Empty;
                CostIcon = UIDataUtils.GetResIcon(cfg.Price.CostType);
                CostVal = cfg.Price.CostValue;
                // This check uses the same string form of the cost type that is stored in costId,
                // so Setup and the later RefreshState calls check the same resource. CostVal has
                // already been set on the line above.
                MoneyEnough = ResHelper.IsResEnough(cfg.Price.CostType + string.Empty, CostVal);
                LockTip = LocalizeUtils.GetPlaneLockTip(state, cfg.UnlockType, cfg.UnlockArg);
                // Active is set only once the card data is filled, so a plane without config does
                // not make the card active.
                this.Active = true;
                // The comparison uses the int State that was just assigned. It gives the same
                // result as comparing the local state variable against Own.
                if (State == (int)Dravinix.PlaneState.Own)
                {
                    // The mark shows only on owned planes the player has not yet checked.
                    this.MarkVisible = !ProfileMgr.PlaneProfile.IfOwnPlaneChecked(planeId);
                }
                else
                {
                    this.MarkVisible = false;
                }
            }
        }

        /// <summary>
        /// Null until Setup finds the plane's config. It is never reset when Setup runs again for a
        /// plane that has no config.
        /// </summary>
        string costId;
        /// <summary>
        /// Call this only after Setup has run with valid config. Otherwise costId is null and
        /// CostVal is 0 when the affordability check runs. The price, icon and lock tip are not
        /// refreshed here.
        /// </summary>
        public void RefreshState()
        {
            // The state is read again from the profile on every call, so a card built earlier
            // shows the plane's current state.
            var state = ProfileMgr.PlaneProfile.GetPlaneState(planeId);
            State = (int)state;
            MoneyEnough = ResHelper.IsResEnough(costId, CostVal);
            if(State == (int)Dravinix.PlaneState.Own)
            {
                this.MarkVisible = !ProfileMgr.PlaneProfile.IfOwnPlaneChecked(planeId);
            }
            else
            {
                this.MarkVisible = false;
            }
            // Power and texture are recomputed from the plane's active coat on each refresh, so a
            // coat change shows without calling Setup again.
            PlanePower = MatchFactorCalc.GetDisplayCombatPower(planeId);
            PlaneTexture = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(planeId));
        }
    }
}
