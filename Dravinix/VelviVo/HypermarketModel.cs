/*
 * Holds the store page's state: the selected tab and sub-tab indices, the tab button and resource
 * collections, and the page the store was opened from. The page's OnBringIn fills the three "from"
 * strings, and OnTapReturn later passes them to PageHepler. OnTapGiveBtn sets SubIndex and then
 * shows one of the three give sub-pages.
 */
using Dravinix;

namespace VelviVo
{
	public class HyperMarketModel : AbstractMode
	{
		private readonly UIBinding.IntProperty _privateSelectedIndexProperty = new UIBinding.IntProperty();

		public int SelectedIndex
		{
			get
			{
				return _privateSelectedIndexProperty.GetValue();
			}
			set
			{
				_privateSelectedIndexProperty.SetValue(value);
			}
		}

		private readonly UIBinding.IntProperty _privateSubIndexProperty = new UIBinding.IntProperty();

		public int SubIndex
		{
			get
			{
				return _privateSubIndexProperty.GetValue();
			}
			set
			{
				_privateSubIndexProperty.SetValue(value);
			}
		}

		/// <summary>
		/// Created once and only read through BtnList, so the page fills this same collection in
		/// place.
		/// </summary>
		private readonly UIBinding.Collection<CommonTabBtnContext> _privateBtnList =
			new UIBinding.Collection<CommonTabBtnContext>();

		public UIBinding.Collection<CommonTabBtnContext> BtnList
		{
			get
			{
				return _privateBtnList;
			}
		}

		private readonly UIBinding.Collection<ResContext> _privateResList =
			new UIBinding.Collection<ResContext>();

		public UIBinding.Collection<ResContext> ResList
		{
			get
			{
				return _privateResList;
			}
		}


		/// <summary>
		/// Set from the page's Param in OnBringIn, and null when that key is missing.
		/// </summary>
		public string fromPopPage;
		public string fromBasePage;

		public string fromBaseTabPage;
		

		public HyperMarketModel(HypermarketPage pHypermarketPage) : base(pHypermarketPage)
		{ 
        }

        public void OnTapReturn()
        {
            // For a lucky chest origin, DontPlayFall is set before returning there.
            if (fromBasePage == "LuckyChestPage")
            {
                MonoSingleton<LuckyChestManager>.Inst.DontPlayFall = true;
            }
            PageHepler.ReturnToPage(fromBasePage, fromBaseTabPage, fromPopPage);
            // Closing comes after ReturnToPage, so the return target is requested while this page
            // is still open.
            OnTapClose();
        }

        public void OnTapGiveBtn(params object[] param)
        {
            int index;

            // An empty params call changes nothing.
            if (param.Length > 0)
            {
                // The first argument must be a boxed int; any other type makes this cast throw.
                index = (int) param[0];
                // SubIndex changes for any index, even one that matches no branch below (for
                // example 0 or 4), which then shows no page.
                SubIndex = index;

                if (index == 1)
                {
                    PageMgr.ShowBaseTabPage("HypermarketPage", "Give_PlanePage");
                }
                else if (index == 2)
                {
                    PageMgr.ShowBaseTabPage("HypermarketPage", "Give_CoatPage");
                }
                else if (index == 3)
                {
                    PageMgr.ShowBaseTabPage("HypermarketPage", "Give_CoinPage");
                }
            }
        }

    }
}
