/*
 * Loads the in-app products for the current channel or platform from the iapData config. It sorts
 * them into lists by type, then asks IAPManager for store prices. Billing backends write display
 * prices back through UpdateProductPrice or UpdateProductPriceCN. Shop code reads products by
 * store id, config key or per-type index. allProductIds and productIdDic are rebuilt together with
 * the lists; they map config keys to store ids and tell whether a purchase belongs to this config.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using System;

public class IAPProductManager : DataMgrSingleton<IAPProductManager>
{
    public string PayCallbackURL { get; set; }

    /// <summary>
    /// Weekend and Starter products share this list.
    /// </summary>
    List<IAPProduct> productsOfPush = new List<IAPProduct>();
	public List<IAPProduct> productOfIAP = new List<IAPProduct>();
	List<IAPProduct> productOfMonthly = new List<IAPProduct>();
	public List<IAPProduct> productOfSpecial = new List<IAPProduct>();
	List<IAPProduct> productOfStorePushPlane = new List<IAPProduct> ();

	protected override void LoadConfig()
	{
		string fileContent = ConfigDataHelper.ReadFileContent("iapData");
        var data = Json.Deserialize(fileContent) as Dictionary<string, object>;
		// Section choice: an entry named by the channel id wins, then one named by the platform,
		// then "Default", whose absence makes the indexer throw.
		string channelId = MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId ();
		string platform = MonoSingleton<GameConfigManager>.inst.Config.currentPlatform.ToString();
		Dictionary<string, object> currentPlatformData = null;
		if(data.ContainsKey(channelId))
		{
			currentPlatformData = data[channelId] as Dictionary<string, object>;
		}
		else if(data.ContainsKey(platform))
		{
			currentPlatformData = data[platform] as Dictionary<string, object>;
		}
		else
		{
			currentPlatformData = data["Default"] as Dictionary<string, object>;
		}
		// A section that is not a JSON object leaves every list as it was and requests no prices.
		if(currentPlatformData != null)
		{
			productIdDic.Clear();
			allProductIds.Clear();
			productOfIAP.Clear();
			productOfMonthly.Clear();
			productsOfPush.Clear();
			productOfStorePushPlane.Clear();
			foreach(var pair in currentPlatformData)
			{
				var productData = pair.Value as Dictionary<string, object>;
				string iapTypeStr = productData["type"].ToString();
				// Entries whose type string is not an IAPType name are logged and skipped, so they
				// get no id mapping either.
				if (!Enum.IsDefined(typeof(IAPType), iapTypeStr))
				{
					MyDebug.Debug.LogError("IAP 类型未定义:" + iapTypeStr);
					continue;
				}
				IAPProduct iapProduct = new IAPProduct();
				iapProduct.type = (IAPType)Enum.Parse(typeof(IAPType), iapTypeStr);
				iapProduct.id = pair.Key;
				// productId, price and price_CN are required; a missing key or unparsable number
				// throws and stops the rest of the load.
				iapProduct.productId = productData["productId"].ToString();
				iapProduct.price = productData["price"].ToString();
				iapProduct.price_CN = float.Parse(productData["price_CN"].ToString());
				allProductIds.Add(iapProduct.productId);
				// Maps the entry's key in the section to its store id, which
				// GetProductIdByProductConfigKey reads back.
				productIdDic[pair.Key] = iapProduct.productId;
				// Optional fields: numbers default to 0, scale to an empty string, weapons and
				// planes to null.
				if(productData.ContainsKey("index"))
				{
					iapProduct.index = int.Parse(productData["index"].ToString());
				}
				else
				{
					iapProduct.index = 0;
				}
				if(productData.ContainsKey("diamond"))
				{
					iapProduct.diamond = int.Parse(productData["diamond"].ToString());
				}
				else
				{
					iapProduct.diamond = 0;
				}
				if(productData.ContainsKey("gold"))
				{
					iapProduct.gold = int.Parse(productData["gold"].ToString());
				}
				else
				{
					iapProduct.gold = 0;
				}
				if(productData.ContainsKey("scale"))
				{
					iapProduct.scale = productData["scale"].ToString();
				}
				else
				{
					iapProduct.scale = string.Empty;
				}
				if(productData.ContainsKey("weapons"))
				{
					iapProduct.weapons = productData["weapons"] as Dictionary<string, object>;
				}
				else
				{
					iapProduct.weapons = null;
				}
				if(productData.ContainsKey("planes"))
				{
					iapProduct.planes = productData["planes"] as List<object>;
				}
				else
				{
					iapProduct.planes = null;
				}
				// Any IAPType value without a branch here is still in allProductIds but in no
				// list, so GetProduct cannot return it.
				if(iapProduct.type == IAPType.Gold)
				{
					productOfIAP.Add(iapProduct);
				}
				else if(iapProduct.type == IAPType.Weekend || iapProduct.type == IAPType.Starter)
				{
					productsOfPush.Add(iapProduct);
				}
				else if(iapProduct.type == IAPType.Monthly)
				{
					productOfMonthly.Add(iapProduct);
				}
				else if(iapProduct.type == IAPType.Special)
				{
					productOfSpecial.Add(iapProduct);
				}
				else if(iapProduct.type == IAPType.StorePushPlane)
				{
					productOfStorePushPlane.Add(iapProduct);
				}
			}
            // Prices are requested only after all lists are filled, so the price callbacks can
            // find every product.
            Singleton<IAPManager>.inst.RequestProductData(allProductIds);
        }
	}

	/// <summary>
	/// Sets the display price of the first product with this store id, searching the lists in a
	/// fixed order; an unknown id changes nothing.
	/// </summary>
	public void UpdateProductPrice(string productId, string price)
	{
		for(int i = 0;i < productOfIAP.Count;i++)
		{
			if(productOfIAP[i].productId == productId)
			{
				productOfIAP[i].price = price;
				return;
			}
		}
		for(int i = 0;i < productOfMonthly.Count;i++)
		{
			if(productOfMonthly[i].productId == productId)
			{
				productOfMonthly[i].price = price;
				return;
			}
		}
		for(int i = 0;i < productsOfPush.Count;i++)
		{
			if(productsOfPush[i].productId == productId)
			{
				productsOfPush[i].price = price;
				return;
			}
		}
		for(int i = 0;i < productOfSpecial.Count;i++)
		{
			if(productOfSpecial[i].productId == productId)
			{
				productOfSpecial[i].price = price;
				return;
			}
		}
		for (int i = 0; i < productOfStorePushPlane.Count; i++) {
			if (productOfStorePushPlane [i].productId == productId) {
				productOfStorePushPlane [i].price = price;
				return;
			}
		}
	}

	/// <summary>
	/// Overwrites every display price with the currency sign followed by price_CN, e.g. price_CN 6
	/// gives "￥6".
	/// </summary>
	public void UpdateProductPriceCN()
	{
		for(int i = 0;i < productOfIAP.Count;i++)
		{
			productOfIAP[i].price = "￥" + productOfIAP[i].price_CN;
		}
		for(int i = 0;i < productOfMonthly.Count;i++)
		{
			productOfMonthly[i].price = "￥" + productOfMonthly[i].price_CN;
		}
		for(int i = 0;i < productsOfPush.Count;i++)
		{
			productsOfPush[i].price = "￥" + productsOfPush[i].price_CN;
		}
		for(int i = 0;i < productOfSpecial.Count;i++)
		{
			productOfSpecial[i].price = "￥" + productOfSpecial[i].price_CN;
		}
		for(int i = 0;i < productOfStorePushPlane.Count;i++)
		{
			productOfStorePushPlane[i].price = "￥" + productOfStorePushPlane[i].price_CN;
		}
	}
		
	/// <summary>
	/// Checks the id list, which also holds ids whose type put them in no list.
	/// </summary>
	public bool ContainProduct(string productId)
	{
		return allProductIds.Contains(productId);
	}

	/// <summary>
	/// Searches the Gold, Monthly, push, Special, then StorePushPlane lists and returns the first
	/// match, or null.
	/// </summary>
	public IAPProduct GetProduct(string productId)
	{
		for(int i = 0;i < productOfIAP.Count;i++)
		{
			if(productOfIAP[i].productId == productId)
			{
				return productOfIAP[i];
			}
		}
		for(int i = 0;i < productOfMonthly.Count;i++)
		{
			if(productOfMonthly[i].productId == productId)
			{
				return productOfMonthly[i];
			}
		}
		for(int i = 0;i < productsOfPush.Count;i++)
		{
			if(productsOfPush[i].productId == productId)
			{
				return productsOfPush[i];
			}
		}
		for(int i = 0;i < productOfSpecial.Count;i++)
		{
			if(productOfSpecial[i].productId == productId)
			{
				return productOfSpecial[i];
			}
		}
		for (int i = 0; i < productOfStorePushPlane.Count; i++) {
			if (productOfStorePushPlane [i].productId == productId) {
				return productOfStorePushPlane [i];
			}
		}
		return null;
	}

	/// <summary>
	/// index comes from an optional field, so products without one all match 0 and the first in
	/// config order wins.
	/// </summary>
	public IAPProduct GetSpecialProduct(int index)
	{
		for(int i = 0;i < productOfSpecial.Count;i++)
		{
			if(productOfSpecial[i].index == index)
			{
				return productOfSpecial[i];
			}
		}
		return null;
	}

	public IAPProduct GetPushProduct(int index)
	{
		for(int i = 0;i < productsOfPush.Count;i++)
		{
			if(productsOfPush[i].index == index)
			{
				return productsOfPush[i];
			}
		}
		return null;
	}

	public IAPProduct GetIAPProduct(int index)
	{
		for(int i = 0;i < productOfIAP.Count;i++)
		{
			if(productOfIAP[i].index == index)
			{
				return productOfIAP[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first monthly product or null; the loop never passes its first element.
	/// </summary>
	public IAPProduct GetMonthlyProduct()
	{
		for(int i = 0;i < productOfMonthly.Count;i++)
		{
			return productOfMonthly[i];
		}
		return null;
	}

    Dictionary<string, string> productIdDic = new Dictionary<string, string>();
    public List<string> allProductIds = new List<string>();
    public string GetProductIdByProductConfigKey(string productConfigKey)
    {
        string productId;
        // Unknown keys give an empty string rather than null.
        if (!productIdDic.TryGetValue(productConfigKey, out productId))
            productId = string.Empty;
        return productId;
    }

    /// <summary>
    /// Two steps: config key to store id through productIdDic, then GetProduct; null when no
    /// product matches.
    /// </summary>
    public IAPProduct GetProductByProductConfigKey(string productConfigKey)
    {
        var productId = GetProductIdByProductConfigKey(productConfigKey);
        return GetProduct(productId);
    }
}
