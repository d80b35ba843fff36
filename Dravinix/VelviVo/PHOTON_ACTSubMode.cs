/*
 * Holds the bindable table of event mode cells for its sub page; the constructor just hands the
 * page to the AbstractMode base.
 */
namespace VelviVo
{
    public class PHOTON_ACTSubMode : AbstractMode
    {
        private readonly UIBinding.Collection<PHOTON_ACTItem> _privatePHOTON_ACTItemTable = new UIBinding.Collection<PHOTON_ACTItem>();

        public UIBinding.Collection<PHOTON_ACTItem> PHOTON_ACTItemTable
        {
            get { return _privatePHOTON_ACTItemTable; }
        }

        public PHOTON_ACTSubMode(PHOTON_ACTSubPage pActivePage) : base(pActivePage)
        {
        }
    }
}
