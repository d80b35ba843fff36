namespace VelviVo
{
    /// <summary>
    /// The hangar's refit screen (coat, equipment and technology tabs), shown by PageHepler.
    /// It opens on the equipment tab, over the hangar's plane cards; its tabs follow the plane shown.
    /// </summary>
    public class RefitPage : AbstractPage
    {
        public override void OnBringIn()
        {
            PageMgr.ShowPopPage(PageNames.PlaneCardPage);
            ShowTabPage("Refit_EquipPage", Param);
        }

        public void OnTapCoat()
        {
            ShowTabPage("Refit_CoatPage");
        }

        public void OnTapEquip()
        {
            ShowTabPage("Refit_EquipPage");
        }

        public void OnTapTech()
        {
            ShowTabPage("Refit_TechPage");
        }

        public void OnTapReturn()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_MainPage);
        }
    }
}
