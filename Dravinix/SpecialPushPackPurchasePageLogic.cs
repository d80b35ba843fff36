/*
 * Fills the purchase popup from SpecialPushPackManager's current pack. On bring-in, UpdatePage
 * parses the pack name as the integer id of a special IAP product and copies its name, scale,
 * price, two plane icons, sprite and category into the model. While enabled, CountDown runs every
 * second, showing leftSeconds minus 345600.
 */
using System.Collections;
using UnityEngine;

public class SpecialPushPackPurchasePageLogic : BasePage
{
	private SpecialPushPackPurchaseModel model;

	private void Awake()
	{
		model = new SpecialPushPackPurchaseModel(this);
		View.SetContext(model);
	}

	public override void OnCreate(Hashtable param)
	{
	}

	public override void OnBringIn(Hashtable param)
	{
		UpdatePage();
	}

	private void OnEnable()
	{
		InvokeRepeating("CountDown", 0f, 1f);
	}

	private void OnDisable()
	{
		CancelInvoke("CountDown");
	}

	private void UpdatePage()
	{
		if (!string.IsNullOrEmpty(MonoSingleton<SpecialPushPackManager>.inst.specialPushPackName))
		{
			IAPProduct specialProduct = DataMgrSingleton<IAPProductManager>.Inst.GetSpecialProduct(int.Parse(MonoSingleton<SpecialPushPackManager>.inst.specialPushPackName));
			model.ProductId = specialProduct.productId;
			model.Title = LocalizeUtils.GetIAPName(specialProduct.id);
			model.Scale = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(specialProduct.scale);
			model.Price = specialProduct.price;
			// The product's planes list must hold at least two entries.
			model.PlaneIcon1 = UIDataUtils.GetPlaneTexture(specialProduct.planes[0].ToString());
			model.PlaneIcon2 = UIDataUtils.GetPlaneTexture(specialProduct.planes[1].ToString());
			model.SpecialPackSprite = UIDataUtils.GetSpecialPackSprite(specialProduct.index.ToString());
			model.SpecialPackCategory = LocalizeUtils.GetSpecialPackCategory(specialProduct.index.ToString());
		}
	}

	private void CountDown()
	{
		if (!string.IsNullOrEmpty(MonoSingleton<SpecialPushPackManager>.inst.specialPushPackName))
		{
			// leftSeconds 345700 shows 100; 345500 gives -100, which is clamped to 0, stops the
			// timer and hides the page.
			int num = (int)MonoSingleton<SpecialPushPackManager>.inst.leftSeconds - 345600;
			if (num < 0)
			{
				num = 0;
				CancelInvoke();
				Hide();
			}
			model.LeftTime = TimeFormatter.ConvertToTime(num);
		}
	}
}
