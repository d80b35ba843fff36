/*
 * After the base page setup, picks the success title from the plane's extra info: a nonzero
 * Duration gives the HireSuccess text, a zero Duration the PurchaseSuccess text.
 */
using System.Collections;

public class PlanePurchaseSuccessPage : PlanePurchasePageLogic
{
    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        PlaneEtcInfo planeEtcInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planePurchaseModel.PlaneCode);
        // Any nonzero Duration, positive or negative, selects the hire text.
        if (planeEtcInfo.Duration != 0)
        {
            planePurchaseModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("HireSuccess", new object[0]);
        }
        else
        {
            planePurchaseModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PurchaseSuccess", new object[0]);
        }
    }
}
