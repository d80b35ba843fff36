/*
 * Holds the bound state for the single-player page: its title, whether the star counter shows, the
 * star text, and which sub-mode is open. SingleModePage.ChangeTitle and InitPage write these
 * values. BackClick reads mModePage to decide how far back to go. From a sub-mode it returns to
 * the selection tab; from the selection tab it returns to MainPage.
 */
namespace VelviVo
{
    public class SingleMode : AbstractMode
    {
        /// <summary>
        /// Set by SingleModePage.ChangeTitle. BackClick treats any value other than SingleMode as
        /// "inside a sub-mode".
        /// </summary>
        public ModePage mModePage;

        #region MVVM property

        private readonly UIBinding.Property<string> _privateTitleNameProperty = new UIBinding.Property<string>();

        public string TitleName
        {
            get { return _privateTitleNameProperty.GetValue(); }
            set { _privateTitleNameProperty.SetValue(value, false); }
        }

        private readonly UIBinding.BoolProperty _privateGetStarActiveProperty = new UIBinding.BoolProperty();

        public bool GetStarActive
        {
            get { return _privateGetStarActiveProperty.GetValue(); }
            set { _privateGetStarActiveProperty.SetValue(value, false); }
        }

        private readonly UIBinding.Property<string> _privateStarNumProperty = new UIBinding.Property<string>();

        public string StarNum
        {
            get { return _privateStarNumProperty.GetValue(); }
            set { _privateStarNumProperty.SetValue(value, false); }
        }
        #endregion

        public SingleMode(SingleModePage pSinglePage) : base(pSinglePage)
        {
           
        }

        /// <summary>
        /// Each sub-mode hides its own page name. Leaving career mode also resets LastMissionId to
        /// 0. A ModePage value with no case still falls through to the reset below. GetStarActive
        /// is cleared on both paths.
        /// </summary>
        public void BackClick()
        {
            if (mModePage != ModePage.SingleMode)
            {
                switch (mModePage)
                {
                    case ModePage.MissionMode:
                        PageMgr.Hide("LABS_NAVAL_BATTLEPage");
                        break;
                    case ModePage.CareerMode:
                        PageMgr.Hide("CareerModePage");
                        CareerRecordMgr.Inst.LastMissionId = 0;
                        break;
                    case ModePage.ActiveMode:
                        PageMgr.Hide("LEVEL_RACEPage");
                        break;
                }
                // Resetting the mode here means a second BackClick goes on to MainPage rather than
                // repeating this branch.
                mModePage = ModePage.SingleMode;
                PageMgr.ShowBaseTabPage("SingleModePage", "SinglePersonModeSelectionPage", null);
                TitleName = LanguageManager.GetValue("SingleModeTitle");
            }
            else
            {
                PageMgr.ShowBasePage("MainPage", null, null, null);
            }
            GetStarActive = false;

        }
    }   
}
