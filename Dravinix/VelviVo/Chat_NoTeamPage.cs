/*
 * Page for a user without a team; its lifecycle hooks do nothing, and its only action opens
 * Team_SearchPage.
 */
using UnityEngine;
using XLua;
using UI = UIBinding;

namespace VelviVo
{
    /// <summary>
    /// 队伍页面-用户无队
    /// </summary>
    public class Chat_NoTeamPage : AbstractPage
    {
        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
        }

        public void SearchBtn()
        {
            PageMgr.ShowBasePage("Team_SearchPage");
        }
    }
}
