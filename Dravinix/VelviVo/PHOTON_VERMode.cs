/*
 * Holds the title text bound on the ranked-mode page. The back action closes this page and then
 * returns to the main page.
 */
using UIBinding;
namespace VelviVo
{
	public class PHOTON_VERMode : AbstractMode
	{
		#region 属性

		#region _TitleName
		private readonly UIBinding.Property< string > _privateTitleNameProperty = new UIBinding.Property< string >();
		public string TitleName
		{
			get
			{
				return _privateTitleNameProperty.GetValue();
			}
			set
			{
				_privateTitleNameProperty.SetValue (value, false);
			}
		}
		#endregion

		#endregion

		#region 方法

		public PHOTON_VERMode (PHOTON_VERPage pActivePage) : base (pActivePage)
		{

		}

		public void BackClick ()
		{
			OnTapClose ();
			PageMgr.ShowBasePage ("MainPage");
		}

		#endregion
	}
}
