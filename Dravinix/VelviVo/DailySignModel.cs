/*
 * Binding model for the sign-in page. Its ItemList holds one DailySignItem per configured day,
 * which DailySignPage fills by index.
 */
using Dravinix;
using UIBinding;

namespace VelviVo
{
    public class DailySignModel : AbstractMode
    {
        private readonly UIBinding.Collection<DailySignItem> _privateItemList =new UIBinding.Collection<DailySignItem>();

        public Collection<DailySignItem> ItemList
        {
            get
            {
                return _privateItemList;
            }
        }

        public DailySignModel(DailySignPage pDailySignPage) : base(pDailySignPage)
        {
        }
    }
}
