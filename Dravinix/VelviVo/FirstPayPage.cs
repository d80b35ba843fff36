using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

#if UNITY_EDITOR
using UnityEditor;
#endif


namespace VelviVo
{
    public class FirstPayPage : AbstractPage<FirstPayModel>
    {
        public override void OnCreate()
        {
            StandardModel.RwdDiamond = Dravinix.CfgDataCollection.GetMiscCfgData().Get<int>("FirstPayDiamod", 0);
            StandardModel.PlaneName = LanguageManager.GetValue("planeCode_J10B");
        }

        public override void OnBringIn()
        {
            StandardModel.BuyIAPText = Singleton<UserProfile>.Inst.BuyIAP == 0 ? LanguageManager.GetValue("ChargeNow") : LanguageManager.GetValue("SignUp");
            StandardModel.IsEngLb = !LanguageManager.IsChineseSimplified();
        }

        public override void OnDismiss()
        {
            if (PageMgr.IsPageActice("MainPage"))
            {
                MainPage mainPage = PageMgr.GetPage("MainPage") as MainPage;
                mainPage.WelcomeNewPlane();
            }
            if(MonoSingletonAC<BubbleManager>.Exist())
            {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
            base.OnDismiss();
        }
    }
}
