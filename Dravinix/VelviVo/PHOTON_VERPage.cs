/*
 * Turns off the 3D camera while the ranked-mode page is open, sets the title and shows the sub
 * page as a tab. Dismissing turns the camera back on before the base dismissal runs.
 */
using UIBinding;
using Dravinix;

namespace VelviVo
{
	public class PHOTON_VERPage : AbstractPage< PHOTON_VERMode >
	{

		#region 方法

		public override void OnCreate ()
		{
		}

		public override void OnBringIn ()
		{
			PageHepler.ActiveCamera3D (false);
			InitPage ();
		}

		public override void OnDismiss()

		{
			PageHepler.ActiveCamera3D(true);
			base.OnDismiss();
		}
		private void InitPage()
		{
			StandardModel.TitleName = LanguageManager.GetValue("ChoiceOfRankingMode");
			ShowTabPage("PHOTON_VERSubPage");
		}

		#endregion
	}
}
