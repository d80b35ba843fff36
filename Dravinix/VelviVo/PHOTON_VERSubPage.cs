/*
 * Binds one card per ranked mode each time the page is brought in, reusing items by index.
 * Clearing HasNewPlane on every card removes the new-plane hint once plane selection has been
 * shown.
 */
using UIBinding;
using Photon;
using Dravinix;

namespace VelviVo
{
	public class PHOTON_VERSubPage : AbstractPage< PHOTON_VERSubMode >
	{

		#region 属性
		/// <summary>
		/// The array order is the card order: index i binds item i, with quick match first.
		/// </summary>
		Dravinix.GameMode[] mActiveEnum = new Dravinix.GameMode[]{Dravinix.GameMode.PHOTON_VER_QuickMatch,
			Dravinix.GameMode.PHOTON_VER_4V4,Dravinix.GameMode.PHOTON_VER_2V2,Dravinix.GameMode.PHOTON_VER_1V1}; 


		#endregion

		#region 方法

		public override void OnCreate()
		{

		}

		public override void OnBringIn()
		{
			InitPage();
		}
		void InitPage()
		{
			for (int i = 0; i < mActiveEnum.Length; i++)
			{
				PHOTON_VERItem item = UIBindingHelper.GetItem<PHOTON_VERItem >( i, StandardModel.PHOTON_VERItemTable);
				item.CellBinding(mActiveEnum[i]);
			}
		}

		public void OnSelectPlanePageShown()
		{
			for (int i = 0, end = StandardModel.PHOTON_VERItemTable.Count; i < end; i++)
			{
				PHOTON_VERItem item = StandardModel.PHOTON_VERItemTable.GetItem(i);
				item.HasNewPlane = false;
			}
		}
		#endregion
	}
}
