/// <summary>
/// Reuses the base purchase page setup, then replaces its title with the localized HirePlane text.
/// </summary>
public class HirePlanePurchasePageLogic : PlanePurchasePageLogic
{
	public override void OnBringIn (System.Collections.Hashtable param)
	{
		base.OnBringIn(param);

		planePurchaseModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("HirePlane");
	}
}
