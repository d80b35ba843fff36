/*
 * Data for a daily-activity pop-up. DailyActiveModel owns one list of DailyActiveBtn entries. Each
 * entry carries the bound display values for one button in that list, plus plain public fields
 * that identify it. No logic lives here; the code that fills the list sets each entry's properties
 * and fields.
 */
using UIBinding;

namespace VelviVo
{
    /// <summary>
    /// One row of the list, an ItemContext so it can sit in the Collection below. Each public
    /// property reads and writes a UIBinding property object created in the constructor.
    /// </summary>
    public class DailyActiveBtn : ItemContext
    {
        private readonly BoolProperty _privateBtnActiveProperty;
        private readonly Property<string> _privateNameLabelProperty;
        private readonly Property<string> _privateTimeLableProperty;
        private readonly BoolProperty _privateIconActiveProperty;
        private readonly Property<string> _privateBtnTextProperty;
        private readonly Property<string> _privateBtnOutImageProperty;
        private readonly BoolProperty _privateMarkVisibleProperty;
        /// <summary>
        /// actId, actType and periodId are plain public fields rather than bound properties, so
        /// assigning them does not go through the UIBinding property objects.
        /// </summary>
        public int actId;
        public ActivityType actType;
        private readonly BoolProperty _privateTextColorProperty ;
        public int periodId;

        public DailyActiveBtn()
        {
            _privateBtnActiveProperty = new BoolProperty();
            _privateNameLabelProperty = new Property<string>();
            _privateTimeLableProperty = new Property<string>();
            _privateIconActiveProperty = new BoolProperty();
            _privateBtnTextProperty = new Property<string>();
            _privateBtnOutImageProperty = new Property<string>();
            _privateMarkVisibleProperty = new BoolProperty();
            _privateTextColorProperty = new BoolProperty(); 
        }

        /// <summary>
        /// Every wrapper here passes false as the second argument to SetValue, the same as the
        /// other pages in this namespace.
        /// </summary>
        public bool BtnActive
        {
            get
            {
                return _privateBtnActiveProperty.GetValue();
            }
            set
            {
                _privateBtnActiveProperty.SetValue(value, false);
            }
        }

        public string NameLabel
        {
            get
            {
                return _privateNameLabelProperty.GetValue();
            }
            set
            {
                _privateNameLabelProperty.SetValue(value, false);
            }
        }

        public string TimeLable
        {
            get
            {
                return _privateTimeLableProperty.GetValue();
            }
            set
            {
                _privateTimeLableProperty.SetValue(value, false);
            }
        }

        public bool IconActive
        {
            get
            {
                return _privateIconActiveProperty.GetValue();
            }
            set
            {
                _privateIconActiveProperty.SetValue(value, false);
            }
        }

        public string BtnText
        {
            get
            {
                return _privateBtnTextProperty.GetValue();
            }
            set
            {
                _privateBtnTextProperty.SetValue(value, false);
            }
        }

        public string BtnOutImage
        {
            get
            {
                return _privateBtnOutImageProperty.GetValue();
            }
            set
            {
                _privateBtnOutImageProperty.SetValue(value, false);
            }
        }

        public bool MarkVisible
        {
            get
            {
                return _privateMarkVisibleProperty.GetValue();
            }
            set
            {
                _privateMarkVisibleProperty.SetValue(value, false);
            }
        }

        public bool TextColor
        {
            get
            {
                return _privateTextColorProperty.GetValue();
            }
            set
            {
                _privateTextColorProperty.SetValue(value, false);
            }
        }
    }

    /// <summary>
    /// A model whose only content is the button list; the page is handed to the AbstractMode base
    /// through the constructor.
    /// </summary>
    public class DailyActiveModel : AbstractMode
    {
        private readonly Collection<DailyActiveBtn> _privateBtnList;

        public DailyActiveModel(DailyActivePage pDailyActivePage) : base(pDailyActivePage)
        {
            _privateBtnList = new Collection<DailyActiveBtn>();
        }

        /// <summary>
        /// The property is get-only and backed by a readonly field created once in the constructor,
        /// so callers add, remove or clear entries in this same collection and cannot replace it.
        /// </summary>
        public Collection<DailyActiveBtn> BtnList
        {
            get
            {
                return _privateBtnList;
            }
        }
    }
}
