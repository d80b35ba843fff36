/*
 * Hosts the single-player tab pages. While shown, it turns the 3D camera off and listens for
 * "ChangeTitle" messages. OnDismiss undoes both. Each ChangeTitle copies the title and mode into
 * the SingleMode model and shows the tab for that mode. InitPage restores the selection tab and
 * fills the star counter.
 */
using System.Collections.Generic;

namespace VelviVo
{
    public class SingleModePage : AbstractPage<SingleMode>
    {
        /// <summary>
        /// Indexes are fixed by the switch in ChangeTitle: 0 selection, 1 mission, 2 career, 3
        /// active. The names match the pages SingleMode.BackClick hides.
        /// </summary>
        private List<string> mSubPageIndex = new List<string> { "SinglePersonModeSelectionPage","LABS_NAVAL_BATTLEPage" ,"CareerModePage", "LEVEL_RACEPage"};

        public override void OnCreate()
        {
        }
        public override void OnBringIn()
        {
            PageHepler.ActiveCamera3D(false);
            Messenger<string, ModePage>.AddListener("ChangeTitle", ChangeTitle);
            InitPage();
        }

        public override void OnDismiss()
        {
            PageHepler.ActiveCamera3D(true);
            Messenger<string, ModePage>.RemoveListener("ChangeTitle", ChangeTitle);
        }

        public void ChangeTitle(string pTitle, ModePage pModePage)
        {
            StandardModel.TitleName = pTitle;
            StandardModel.mModePage = pModePage;
            // The star counter is shown only for career mode, and hidden on every other mode
            // change.
            StandardModel.GetStarActive = pModePage == ModePage.CareerMode;
            switch (pModePage)
            {
                case ModePage.SingleMode:
                    ShowTabPage(mSubPageIndex[0], null);
                    break;
                case ModePage.MissionMode:
                    ShowTabPage(mSubPageIndex[1], null);
                    break;
                case ModePage.CareerMode:
                    ShowTabPage(mSubPageIndex[2], null);
                    break;
                case ModePage.ActiveMode:
                    ShowTabPage(mSubPageIndex[3], null);
                    break;
            }
        }     

        private void InitPage()
        {
            ChangeTitle(LanguageManager.GetValue("SingleModeTitle"), ModePage.SingleMode);
            // Builds earned over maximum stars as text. For example, 12 stars earned out of a
            // career maximum of 90 gives "12/90".
            StandardModel.StarNum = CareerRecordMgr.Inst.GetTotalStar() + "/" + Dravinix.CfgDataCollection.GetCareerCfgData(true).GetMaxStarWholeCareer();
        }

    } 
}
