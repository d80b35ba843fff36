/*
 * View model for PropPage. It holds the bindable collection of PropItem entries that
 * PropPage.InitPage fills, one for each store exchange config.
 */
using UIBinding;

namespace VelviVo
{
    public class PropModel : AbstractMode
    {
        #region Properties
        
        readonly UIBinding.Collection<PropItem> _privateItemList = new UIBinding.Collection<PropItem>();

        public UIBinding.Collection<PropItem> ItemList
        {
            get
            {
                return _privateItemList;
            }
        }


        #endregion

        public PropModel(PropPage pPropPage) : base(pPropPage)
        {
        }


    }
}
