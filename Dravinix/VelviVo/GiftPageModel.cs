/*
 * Page model that hands its GiftPage to the base class and exposes one bindable list of GiftItem
 * entries.
 */
using UIBinding;
using XLua;

namespace VelviVo
{
    [Hotfix]
    public class GiftPageModel:AbstractMode
    {
        private readonly Collection<GiftItem> _privateItemList = new Collection<GiftItem>();

        public GiftPageModel(GiftPage pGiftPage) : base(pGiftPage)
        {
        }

        /// <summary>
        /// Get-only: callers change the items inside this same collection rather than replacing it.
        /// </summary>
        public Collection<GiftItem> ItemList
        {
            get
            {
                return this._privateItemList;
            }
        }
    }
}
