/*
 * Binding context for one level row of a two-tier reward list, holding a silver column and a gold
 * column. Each column has an amount, a selected flag, a plane flag, an id, an icon with scale and
 * rotation, a state and a tick, all exposed as bindable UI properties. Every public property reads
 * and writes through its own private UIBinding property, so a set goes through that property's
 * SetValue. Tap handlers either claim a tier through the golden helmet profile using this row's
 * Lev, or pass this context to the reward page so it can refresh the selected reward. Lev must be
 * set before a receive tap, and the reward page is looked up lazily on the first icon tap.
 */
using VelviVo;

namespace VelviVo
{
    /// <summary>
    /// The backing properties are readonly and created once per instance, so anything bound to the
    /// objects returned by SilverIsPlaneProperty, SilverIdProperty, GoldIsPlaneProperty or
    /// GoldIdProperty stays attached for the context's lifetime.
    /// </summary>
    public class HelmetRewardContext : UIBinding.ItemContext
    {
        private readonly UIBinding.IntProperty _privateLevProperty = new UIBinding.IntProperty();
        private readonly UIBinding.IntProperty _privateSilverAmtProperty = new UIBinding.IntProperty();
        private readonly UIBinding.BoolProperty _privateSilverSelectedProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.BoolProperty _privateSilverIsPlaneProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Property<string> _privateSilverIdProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateSilverIconProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Vector3Property _privateSilverIconScaleProperty = new UIBinding.Vector3Property();
        private readonly UIBinding.Vector3Property _privateSilverIconEulerProperty = new UIBinding.Vector3Property();
        private readonly UIBinding.IntProperty _privateSilverStateProperty = new UIBinding.IntProperty();
        private readonly UIBinding.IntProperty _privateSilverTickProperty = new UIBinding.IntProperty();
        private readonly UIBinding.IntProperty _privateGoldAmtProperty = new UIBinding.IntProperty();
        private readonly UIBinding.BoolProperty _privateGoldSelectedProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.BoolProperty _privateGoldIsPlaneProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Property<string> _privateGoldIdProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateGoldIconProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Vector3Property _privateGoldIconScaleProperty = new UIBinding.Vector3Property();
        private readonly UIBinding.Vector3Property _privateGoldIconEulerProperty = new UIBinding.Vector3Property();
        private readonly UIBinding.IntProperty _privateGoldStateProperty = new UIBinding.IntProperty();
        private readonly UIBinding.IntProperty _privateGoldTickProperty = new UIBinding.IntProperty();
        /// <summary>
        /// silverRewardId and goldRewardId are plain fields with no binding. Assigning them does
        /// not change SilverId or GoldId, which are stored in their own properties.
        /// </summary>
        public string silverRewardId;
        public string goldRewardId;

        /// <summary>
        /// Stays null until the first icon tap. If the lookup or cast fails it stays null, and each
        /// later icon tap retries the lookup.
        /// </summary>
        private Helmet_RewardPage rwdPage;

        /// <summary>
        /// This row's level, passed unchanged to ReceivePlatinumReward or ReceiveGoldenReward when
        /// a receive tap succeeds.
        /// </summary>
        public int Lev
        {
            get
            {
                return _privateLevProperty.GetValue();
            }
            set
            {
                _privateLevProperty.SetValue(value);
            }
        }


        public int SilverAmt
        {
            get
            {
                return _privateSilverAmtProperty.GetValue();
            }
            set
            {
                _privateSilverAmtProperty.SetValue(value);
            }
        }

        public bool SilverSelected
        {
            get
            {
                return _privateSilverSelectedProperty.GetValue();
            }
            set
            {
                _privateSilverSelectedProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Returns the backing object rather than its value, so a view can bind to it directly.
        /// SilverIsPlane reads and writes through this accessor.
        /// </summary>
        public UIBinding.BoolProperty SilverIsPlaneProperty
        {
            get
            {
                return _privateSilverIsPlaneProperty;
            }
        }

        public bool SilverIsPlane
        {
            get
            {
                return SilverIsPlaneProperty.GetValue();
            }
            set
            {
                SilverIsPlaneProperty.SetValue(value);
            }
        }

        public UIBinding.Property<string>  SilverIdProperty
        {
            get
            {
                return _privateSilverIdProperty;
            }
        }

        public string SilverId
        {
            get
            {
                return SilverIdProperty.GetValue();
            }
            set
            {
                SilverIdProperty.SetValue(value);
            }
        }

        public string SilverIcon
        {
            get
            {
                return _privateSilverIconProperty.GetValue();
            }
            set
            {
                _privateSilverIconProperty.SetValue(value);
            }
        }

        public UnityEngine.Vector3 SilverIconScale
        {
            get
            {
                return _privateSilverIconScaleProperty.GetValue();
            }
            set
            {
                _privateSilverIconScaleProperty.SetValue(value);
            }
        }

        public UnityEngine.Vector3 SilverIconEuler
        {
            get
            {
                return _privateSilverIconEulerProperty.GetValue();
            }
            set
            {
                _privateSilverIconEulerProperty.SetValue(value);
            }
        }

        /// <summary>
        /// OnTapSilverReceive claims only when this equals 1. With any other value the tap does
        /// nothing.
        /// </summary>
        public int SilverState
        {
            get
            {
                return _privateSilverStateProperty.GetValue();
            }
            set
            {
                _privateSilverStateProperty.SetValue(value);
            }
        }

        public int SilverTick
        {
            get
            {
                return _privateSilverTickProperty.GetValue();
            }
            set
            {
                _privateSilverTickProperty.SetValue(value);
            }
        }

        public int GoldAmt
        {
            get
            {
                return _privateGoldAmtProperty.GetValue();
            }
            set
            {
                _privateGoldAmtProperty.SetValue(value);
            }
        }

        public bool GoldSelected
        {
            get
            {
                return _privateGoldSelectedProperty.GetValue();
            }
            set
            {
                _privateGoldSelectedProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gold counterpart of SilverIsPlaneProperty; GoldIsPlane goes through this accessor.
        /// </summary>
        public UIBinding.BoolProperty GoldIsPlaneProperty
        {
            get
            {
                return _privateGoldIsPlaneProperty;
            }
        }

        public bool GoldIsPlane
        {
            get
            {
                return GoldIsPlaneProperty.GetValue();
            }
            set
            {
                GoldIsPlaneProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Like SilverIdProperty, this exposes the string property object itself so it can be
        /// bound, while GoldId reads and writes its value.
        /// </summary>
        public UIBinding.Property<string> GoldIdProperty
        {
            get
            {
                return _privateGoldIdProperty;
            }
        }

        public string GoldId
        {
            get
            {
                return GoldIdProperty.GetValue();
            }
            set
            {
                GoldIdProperty.SetValue(value);
            }
        }

        public string GoldIcon
        {
            get
            {
                return _privateGoldIconProperty.GetValue();
            }
            set
            {
                _privateGoldIconProperty.SetValue(value);
            }
        }

        public UnityEngine.Vector3 GoldIconScale
        {
            get
            {
                return _privateGoldIconScaleProperty.GetValue();
            }
            set
            {
                _privateGoldIconScaleProperty.SetValue(value);
            }
        }

        public UnityEngine.Vector3 GoldIconEuler
        {
            get
            {
                return _privateGoldIconEulerProperty.GetValue();
            }
            set
            {
                _privateGoldIconEulerProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gates OnTapGoldReceive in the same way: only the value 1 lets the gold claim go through.
        /// </summary>
        public int GoldState
        {
            get
            {
                return _privateGoldStateProperty.GetValue();
            }
            set
            {
                _privateGoldStateProperty.SetValue(value);
            }
        }

        public int GoldTick
        {
            get
            {
                return _privateGoldTickProperty.GetValue();
            }
            set
            {
                _privateGoldTickProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Claims the silver tier by calling ReceivePlatinumReward with Lev, but only while
        /// SilverState is 1. This method does not change SilverState itself, so a repeat tap claims
        /// again unless the state is changed elsewhere first. For example, with Lev = 5 and
        /// SilverState = 1 the profile receives 5; with SilverState = 0 nothing is called.
        /// </summary>
        public void OnTapSilverReceive()
        {
            if (SilverState == 1)
            {
                Dravinix.ProfileMgr.GoldenHelmetProfile.ReceivePlatinumReward(Lev);
            }
        }

        /// <summary>
        /// Gold counterpart of OnTapSilverReceive. It calls ReceiveGoldenReward with Lev only when
        /// GoldState is 1, and does not update GoldState itself.
        /// </summary>
        public void OnTapGoldReceive()
        {
            if (GoldState == 1)
            {
                Dravinix.ProfileMgr.GoldenHelmetProfile.ReceiveGoldenReward(Lev);
            }
        }

        /// <summary>
        /// Forwards this context to the reward page with true, marking the silver tier as the
        /// selection. If the page is not shown, or cannot be found, the tap is ignored.
        /// </summary>
        public void OnTapSilverIcon()
        {
            if (rwdPage == null)
            {
                // The as-cast yields null when the page returned is not a Helmet_RewardPage, which
                // leaves the cache empty.
                rwdPage = PageMgr.GetPage("Helmet_RewardPage") as Helmet_RewardPage;
            }
            // The Shown check comes after the lookup, so a page that is cached but currently
            // hidden is kept for later taps yet receives no refresh now.
            if (rwdPage != null && rwdPage.Shown)
            {
                rwdPage.RefreshSelectedReward(this, true);
            }
        }

        /// <summary>
        /// Same lookup-and-cache path as OnTapSilverIcon, but it passes false so the page treats
        /// the gold tier as the selection.
        /// </summary>
        public void OnTapGoldIcon()
        {
            if (rwdPage == null)
            {
                rwdPage = PageMgr.GetPage("Helmet_RewardPage") as Helmet_RewardPage;
            }
            // As in the silver handler, a hidden or missing page makes the gold tap a no-op.
            if (rwdPage != null && rwdPage.Shown)
            {
                rwdPage.RefreshSelectedReward(this, false);
            }
        }
    }
}
