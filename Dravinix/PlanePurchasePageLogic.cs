/*
 * Drives the plane purchase page. Awake creates a PlanePurchaseModel, links it back to the page
 * and binds it as the view's context. OnBringIn reads the plane code from TempData under
 * "PlaneOfPurchase" and fills the model with its name, icon, price, discount, class and type. The
 * push variant replaces the title afterward and refreshes ExpireTime once a second while enabled.
 */
using UnityEngine;
using System.Collections;
using MyDebug;

public class PushPlanePurchasePageLogic : PlanePurchasePageLogic
{
    public override void OnBringIn(Hashtable param)
    {
        // Base setup runs first, so the title set below replaces BuyPlane. It is also set when the
        // base returned early for a missing plane parameter.
        base.OnBringIn(param);

        if (planeName == "YF-23")
        {
            planePurchaseModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AcePlane");

        }
        else if (planeName == "FA-Y37")
        {
            planePurchaseModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("HirePlane");

        }
        else
        {
            planePurchaseModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NewPlane");
        }

    }

    protected void OnEnable()
	{
		// Starts at once and repeats every second. OnDisable cancels it, so it only runs while the
		// page is enabled.
		InvokeRepeating("UpdateExpireTime", 0f, 1f);
	}

    protected void OnDisable()
    {
        CancelInvoke("UpdateExpireTime");
    }

	private void UpdateExpireTime()
	{
		planePurchaseModel.ExpireTime = TimeFormatter.ConvertToTime((float)MonoSingleton<PushPlaneManager>.inst.leftSeconds);
	}
}

public class PlanePurchasePageLogic : BasePage
{
    protected PlanePurchaseModel planePurchaseModel;

    protected string planeName;

    //初始化数据
    protected void Awake()
    {
        planePurchaseModel = new PlanePurchaseModel();
        planePurchaseModel.basePage = this;
        // The back link lets the model's Close hide this page.
        View.SetContext(planePurchaseModel);
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);

        // The caller must store the plane code in TempData before the page is shown.
        planeName = MonoSingleton<TempData>.inst.Get("PlaneOfPurchase").ToString();

        var planeEtcInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planeName);
        var planeParam = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);

        // On a missing parameter the page logs and returns, leaving the model with whatever it
        // held before.
        if (planeParam == null)
        {
            MyDebug.Debug.LogError(planeName + "  not exist!");
            return;
        }

        var cost = new Cost();
        int value = 0;
        DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPurchaseInfo(planeName,ref value, ref cost);

        // Same festival override as ClickBuy, so the shown price matches the one checked at
        // purchase.
        if (DataMgrSingleton<FestivalPlaneDataMgr>.Inst.IsPlaneActiveInFestivalPrice(planeName))
        {
            cost.SetValue(cost.CostType, planeEtcInfo.ActivityCost);
        }

        planePurchaseModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("BuyPlane");
        planePurchaseModel.BuyNow = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("BuyPlaneMsg");
        planePurchaseModel.PlaneName = LocalizeUtils.GetPlaneName(planeName);
        // ClickBuy and OnTapTryToUseDiamond later read this code.
        planePurchaseModel.PlaneCode = planeName;
        planePurchaseModel.PlaneIcon = UIDataUtils.GetPlaneTexture(planeName);
        planePurchaseModel.Price = cost.CostValue;
        planePurchaseModel.CostIcon = UIDataUtils.GetCostSprite(cost.CostType);
        // The discount text is a localization lookup keyed by Scale's string form.
        planePurchaseModel.Discount = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(planeEtcInfo.Scale.ToString());
        planePurchaseModel.PlaneClass = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Class") + ":" + planeEtcInfo.Category;
        planePurchaseModel.PlaneType = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Type") + ":" + Dravinix.LocalizeUtils.GetPlaneNature(planeParam.Nature);
    }

}
