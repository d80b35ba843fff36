namespace VelviVo
{
	/// <summary>
	/// The online event modes, listed by its tab page as the ranked modes are by PHOTON_VERPage.
	/// Turns the 3D camera off while it is shown.
	/// </summary>
	public class PHOTON_ACTPage : AbstractPage
	{
		public override void OnBringIn()
		{
			PageHepler.ActiveCamera3D(false);
			ShowTabPage("PHOTON_ACTSubPage");
		}

		public override void OnDismiss()
		{
			PageHepler.ActiveCamera3D(true);
		}

		/// <summary>
		/// Closes this page first and then returns to the main page.
		/// </summary>
		public void OnTapReturn()
		{
			Hide();
			PageMgr.ShowBasePage("MainPage");
		}
	}
}
