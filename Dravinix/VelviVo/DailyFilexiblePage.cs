/*
 * Host page for three sub pages: newbie, daily activities and notices. On opening it registers
 * InitPage as the model's tab callback and decides whether the newbie tab is available. It then
 * picks a start index and routes it through OnTapChooseIndex, so the first display and later taps
 * use the same path.
 */
using System;
using UIBinding;
using Dravinix;

namespace VelviVo
{
    public class DailyFilexiblePage : AbstractPage<DailyFilexibleModel>
    {
        private string[] mSubPageName = new string[3]
        {
            "Task_NewbieActivePage",
            "Task_DailyActivePage",
            "Task_NoticePage"
        };

        /// <summary>
        /// -1 means no sub page has been shown yet, so nothing needs hiding.
        /// </summary>
        private int mCruentPage = -1;

        private int gotPlane;

        public override void OnCreate()
        {

        }

        public override void OnBringIn()
        {
            StandardModel.SetCallBack(InitPage);

            var IsNewBieActOut = !ProfileMgr.MedalOfHonorProfile.IsOutOfDate();
            var IsTeamCarnivelOut = !ProfileMgr.TeamCarnivalProfile.IsOutOfDate();
            var IsGrowFundOut = !ProfileMgr.GrowFundProfile.IsOutOfDate();
            var IsNewbieGiftHaveReward = CfgDataCollection.GetGrowFundCfgData(true).IsHaveCanReceive()
                                         || ProfileMgr.TeamCarnivalProfile.HasAnyReward()
                                         || ProfileMgr.MedalOfHonorProfile.HasAnyReward();

            // The newbie tab is available if any of the three newbie activities is still running
            // or any of them has a reward to claim.
            StandardModel.IsNewbieOut = IsGrowFundOut || IsNewBieActOut || IsTeamCarnivelOut || IsNewbieGiftHaveReward;

            object[] param;
            // When an "Index" key is present, its value is not read. The page opens on tab 0 if
            // the newbie tab is available and on tab 1 otherwise.
            if (Param.ContainsKey("Index"))
            {
                if (StandardModel.IsNewbieOut)
                    param = new object[] { 0 };
                else param = new object[] { 1 };
            }
            else
                param = new object[] { UnityEngine.Mathf.Clamp(StandardModel.BtnActiveIndex, StandardModel.IsNewbieOut ? 0 : 1, 2) };

            StandardModel.OnTapChooseIndex(param);
        }

        public override void OnDismiss()
        {
            // Param is cleared so that the next opening falls back to the remembered
            // BtnActiveIndex.
            Param.Clear();
            if (PageMgr.IsPageActice("MainPage"))
            {
                var mainPage = PageMgr.GetPage("MainPage") as MainPage;
                mainPage.WelcomeNewPlane();
            }
            base.OnDismiss();
        }

        private void InitPage(int pIndex)
        {
            // The previous sub page is hidden before the new one is shown.
            if (mCruentPage != -1)
            {
                PageMgr.Hide(mSubPageName[mCruentPage]);
            }

            ShowTabPage(mSubPageName[pIndex]);
            mCruentPage = pIndex;
        }
    }
}
