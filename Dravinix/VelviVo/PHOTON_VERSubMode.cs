/*
 * Holds the bound collection of mode cards that the ranked sub page fills. The collection is
 * created once and exposed read-only, so callers change its items rather than replace it.
 */
using UIBinding;
namespace VelviVo
{
	public class PHOTON_VERSubMode : AbstractMode
	{
		#region 属性

		#region _PHOTON_VERItemTable
		private readonly UIBinding.Collection< PHOTON_VERItem > _privatePHOTON_VERItemTable = new UIBinding.Collection< PHOTON_VERItem >();
		public UIBinding.Collection< PHOTON_VERItem > PHOTON_VERItemTable
		{
			get
			{
				return _privatePHOTON_VERItemTable;
			}
		}
		#endregion

		#endregion

		#region 方法

		public PHOTON_VERSubMode (PHOTON_VERSubPage pActivePage) : base (pActivePage)
		{

		}

		#endregion
	}
}
