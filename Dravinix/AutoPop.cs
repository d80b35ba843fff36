///
/// Summary: 自動彈出廣告及推薦
///


using UnityEngine;

/// <summary>
/// Chooses at most one popup for the lobby by trying each candidate in a fixed order and stopping
/// at the first that applies.
/// </summary>
public class AutoPop : MonoBehaviour
{

    public void Pop()
    {
        //自動彈 广告、推荐
        if (Han.Exist() && CameraCloseUp.inst.IsCloseUp)
        {
            // Nothing pops while Han.Exist() is true and the camera is in close-up.
            return;
        }
         

            // The order sets priority: the upgrade info for UseNewLeaderboard 0 wins over the
            // rename prompt, the daily bonus and every push check.
            if (UserProfile.inst.UseNewLeaderboard == 0)//应用内升级界面
            {//為了看起來不那麽有壓迫感大廳不自動彈出新的界面
                MonoSingleton<PageController>.inst.ShowUpgradeInfoPage();
            }
            else if (TutorialMgr.Inst.AfterService_Rename())
            {
                MonoSingleton<PageController>.inst.ShowPopPage("InputPage", null);
            }
            else if (BonusRecordMgr.Inst.GenerateDailyBonus() &&
                BonusRecordMgr.Inst.ReceiveCnt < DataMgrSingleton<DailyBonusDataMgr>.Inst.MaxFixedDay)//签到
            {
                 
                // Reached only when GenerateDailyBonus returns true; because && short-circuits,
                // ReceiveCnt is compared with MaxFixedDay only after that call.
                MonoSingleton<PageController>.inst.ShowDailyBonusPage(1f);

            }
            else if (MonoSingleton<SpecialPushPackManager>.inst.AutoPush())//特殊推送头像
            {
                // A true result from any AutoPush or AutoPop call ends the chain, so managers
                // further down are never asked.
                return;
            }
            else if (MonoSingleton<PushPackManager>.inst.AutoPush())//週推送礼包
            {
                return;
            }

            #region 中断拆分系统
            else if (MonoSingleton<PushPlaneManager>.inst.AutoPush())//推送礼包
            {
                return;
            }

           else if (MonoSingleton<PopAd>.inst.AutoPop()) //自動彈出视频，提升
           {
               return;
           }
           #endregion
        }
     }
