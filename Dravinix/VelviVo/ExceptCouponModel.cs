/*
 * Page model for ExceptCouponPage: holds a bindable list of DailyActiveItem rows plus
 * activity-time and info strings for the page to show.
 */
using Dravinix;
using UIBinding;

namespace VelviVo
{
    public class ExceptCouponModel : AbstractMode
    {
		/// <summary>
		/// Read-only, so the list instance stays fixed; rows are added or removed in place.
		/// </summary>
		private readonly UIBinding.Collection<DailyActiveItem> _privateItemList = new UIBinding.Collection<DailyActiveItem>();

		/// <summary>
		/// The page is handed straight to AbstractMode; this class keeps no reference of its own.
		/// </summary>
		public ExceptCouponModel(ExceptCouponPage pExceptCouponPage) : base(pExceptCouponPage)
		{
		}

        public  UIBinding.Collection<DailyActiveItem> ItemList
        {
            get
            {
                return this._privateItemList;
            }
        }
		/// <summary>
		/// Stored only through the binding property object; formatting is up to the caller.
		/// </summary>
		private readonly  UIBinding.Property<string> _privateActivityTimeProperty = new  UIBinding.Property<string>();

        public  string ActivityTime
        {
            get
            {
                return this._privateActivityTimeProperty.GetValue();
            }
            set
            {
                this._privateActivityTimeProperty.SetValue(value);
            }
        }
		private readonly  UIBinding.Property<string> _privateActiveInfoTextProperty = new  UIBinding.Property<string>();

        public  string ActiveInfoText
        {
            get
            {
                return this._privateActiveInfoTextProperty.GetValue();
            }
            set
            {
                this._privateActiveInfoTextProperty.SetValue(value);
            }
        }
    }
}
