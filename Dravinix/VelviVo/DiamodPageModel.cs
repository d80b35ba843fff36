/*
 * View model for the diamond page; its only content is a readonly bindable list of DiamondPackItem
 * rows, whose taps are handled by DiamondPackItem.Click.
 */
using UIBinding;
namespace VelviVo
{
    /// <summary>
    /// 钻石页面模型
    /// </summary>
    public class DiamodPageModel : AbstractMode
    {
        public DiamodPageModel(DiamondPage pDiamondPage)
            : base(pDiamondPage)
        {

        }

        #region ItemList(项物列表)

        private readonly Collection<DiamondPackItem> _privateItemList = new Collection<DiamondPackItem>();

        /// <summary>
        /// ItemList(项物列表)
        /// </summary>
        public Collection<DiamondPackItem> ItemList
        {
            get { return _privateItemList; }

        }

        #endregion

    }
}
