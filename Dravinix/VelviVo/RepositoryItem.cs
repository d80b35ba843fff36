/*
 * Backs one entry in a repository list, exposing its icon, name, amount, rotation, duration and
 * selection state as bindable properties for the UI. Each property wraps a UIBinding property
 * object and forwards get and set to it. Clicking the entry broadcasts its Index so a listener can
 * switch the info panel. It also passes id to the mark manager and hides this entry's mark.
 */
namespace VelviVo
{
    public class RepositoryItem : UIBinding.ItemContext
    {
        /// <summary>
        /// Key passed to MarkManager.StoreRepos when the entry is clicked.
        /// </summary>
        public string id;

        /// <summary>
        /// Position sent with the "ChangeRepositoryInfoPanel" broadcast, so it must match the index
        /// the listener uses to find this entry.
        /// </summary>
        public int Index { get; set; }

        private readonly UIBinding.Property<string> _privateRepositoryItemIconProperty = new UIBinding.Property<string>();

        public string RepositoryItemIcon
        {
            get
            {
                return this._privateRepositoryItemIconProperty.GetValue();
            }
            set
            {
                this._privateRepositoryItemIconProperty.SetValue(value, false);
            }
        }

        private readonly UIBinding.Property<string> _privateRepositoryItemNameProperty = new UIBinding.Property<string>();

        public string RepositoryItemName
        {
            get
            {
                return this._privateRepositoryItemNameProperty.GetValue();
            }
            set
            {
                this._privateRepositoryItemNameProperty.SetValue(value, false);
            }
        }

        private readonly UIBinding.Property<string> _privateRepositoryItemAmountProperty = new UIBinding.Property<string>();

        public string RepositoryItemAmount
        {
            get
            {
                return this._privateRepositoryItemAmountProperty.GetValue();
            }
            set
            {
                this._privateRepositoryItemAmountProperty.SetValue(value, false);
            }
        }

        private readonly UIBinding.BoolProperty _privateRepositoryItemActiveProperty = new UIBinding.BoolProperty();

        public bool RepositoryItemActive
        {
            get
            {
                return this._privateRepositoryItemActiveProperty.GetValue();
            }
            set
            {
                this._privateRepositoryItemActiveProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Rotation applied to the item's icon, held as a Vector3.
        /// </summary>
        private readonly UIBinding.Vector3Property _privateRepositoryIconRotationProperty = new UIBinding.Vector3Property();

        public UnityEngine.Vector3 RepositoryIconRotation
        {
            get
            {
                return this._privateRepositoryIconRotationProperty.GetValue();
            }
            set
            {
                this._privateRepositoryIconRotationProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// HasDuration, DurationTime and IsOverdue together carry the entry's timed state: a flag,
        /// its display text and an overdue flag.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateHasDurationProperty = new UIBinding.BoolProperty();

        public bool HasDuration
        {
            get
            {
                return this._privateHasDurationProperty.GetValue();
            }
            set
            {
                this._privateHasDurationProperty.SetValue(value, false);
            }
        }

        private readonly UIBinding.Property<string> _privateDurationTimeProperty = new UIBinding.Property<string>();

        public string DurationTime
        {
            get
            {
                return this._privateDurationTimeProperty.GetValue();
            }
            set
            {
                this._privateDurationTimeProperty.SetValue(value, false);
            }
        }

        private readonly UIBinding.BoolProperty _privateIsOverdueProperty = new UIBinding.BoolProperty();

        public bool IsOverdue
        {
            get
            {
                return this._privateIsOverdueProperty.GetValue();
            }
            set
            {
                this._privateIsOverdueProperty.SetValue(value, false);
            }
        }

        private readonly UIBinding.BoolProperty _privateIsSelectProperty = new UIBinding.BoolProperty();

        public bool IsSelect
        {
            get
            {
                return this._privateIsSelectProperty.GetValue();
            }
            set
            {
                this._privateIsSelectProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Controls the visibility of the entry's mark; a click sets it to false.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateMarkVisibleProperty = new UIBinding.BoolProperty();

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
        /// The broadcast runs first, then the mark is stored and hidden. Any
        /// "ChangeRepositoryInfoPanel" listener therefore runs while MarkVisible still holds its
        /// old value.
        /// </summary>
        public void OnRepositoryItemClick()
        {
            Messenger<int>.Broadcast("ChangeRepositoryInfoPanel", Index);
            MonoSingleton<UIMark.MarkManager>.Inst.StoreRepos(id);
            MarkVisible = false;
        }
    }
}
