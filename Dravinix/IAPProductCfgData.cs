/*
 * Builds a catalogue of in-app products keyed by product ID from a JSON config. For each entry,
 * Load creates the subclass that matches its iapType and fills in prices, rewards and
 * type-specific fields. Each product ID is resolved from the entry's primaryKey through the
 * product-id config rather than read from the JSON. Callers then query the catalogue by ID, by
 * type, or by type and index. Display prices are strings with a currency symbol chosen by region
 * at load time; UpdateProductPrice and UpdateProductPriceCN can later overwrite them.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;
using GameFramework;
using IAP;
using Dravinix;

/// <summary>
/// IAP产品cfgdata
/// </summary>
[CustomLuaClass]
public sealed class IAPProductCfgData : TextCfgData
{
    /// <summary>
    /// Maps a resolved product ID to its product; when two entries share an ID, AddIAP keeps the
    /// later one.
    /// </summary>
    private readonly Dictionary<string, IAP.IAPProduct> m_AllIAP = new Dictionary<string, IAP.IAPProduct>();

    public Dictionary<string, IAP.IAPProduct> AllIAP
    {
        get { return this.m_AllIAP; }
    }

    private void AddIAP(string productId, IAP.IAPProduct iapProduct)
    {
        // A duplicate ID overwrites the existing product instead of throwing, as Dictionary.Add
        // would.
        if (this.AllIAP.ContainsKey(productId))
        {
            this.AllIAP[productId] = iapProduct;
        }
        else
        {
            this.AllIAP.Add(productId, iapProduct);
        }
    }

    /// <summary>
    /// 获取某类型的IAPProduct数量
    /// </summary>
    public int Count(IAP.IAPType iapType)
    {
        // Linear scan that counts the products whose IAPType matches exactly.
        int num = 0;
        foreach (var kvp in this.AllIAP)
        {
            IAP.IAPProduct value = kvp.Value;
            if (value.IAPType == iapType)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// 检查IAP配置是否有这个产品
    /// </summary>
    public bool ContainProduct(string productId)
    {
        return this.AllIAP.ContainsKey(productId);
    }

    /// <summary>
    /// 取得某类型的IAPProduct
    /// </summary>
    public List<IAP.IAPProduct> Take(IAP.IAPType iapType)
    {
        // 缓存
        if (!_typedProducts.ContainsKey(iapType))
        {
            // The first call for a type scans AllIAP and stores the resulting list. Later calls
            // return that same list instance, so changes a caller makes to it appear in subsequent
            // results.
            List<IAP.IAPProduct> products = new List<IAP.IAPProduct>(); 
            foreach (var kvp in AllIAP)
            {
                IAP.IAPProduct iap = kvp.Value;
                if (iap.IAPType == iapType)
                    products.Add(iap);
            }
            _typedProducts.Add(iapType, products);
        }
        return _typedProducts[iapType];
    }

    // 缓存只和类型有关
    private Dictionary<IAP.IAPType, List<IAP.IAPProduct>> _typedProducts = new Dictionary<IAP.IAPType, List<IAP.IAPProduct>>(new IAPTypeComparer());

    /// <summary>
    /// 取得某类型的IAPProduct，深度指定其index值
    /// </summary>
    public T Take<T>(IAP.IAPType iapType, int index) where T : IAP.IAPProduct
    {
        // Returns the first product in dictionary enumeration order that matches the type and
        // index and is also a T; returns null if there is none.
        foreach (var kvp in AllIAP)
        {
            IAP.IAPProduct iap = kvp.Value;
            if (iap.IAPType == iapType && iap.index == index && iap is T)
            {
                var act = iap as T;
                return act;
            }
        }

        return null as T;
    }

    /// <summary>
    /// 获取特定类型的IAPProduct
    /// </summary>
    public T Take<T>(string productId) where T : IAP.IAPProduct
    {
        // Gives null both for an unknown ID and for a product that is not a T, because the as cast
        // yields null.
        var iap = this.Take(productId);
        var act = iap as T;
        return act;
    }
    /// <summary>
    /// 获取特定产品信息
    /// </summary>
    public IAP.IAPProduct Take(string productId)
    {
        if (this.ContainProduct(productId))
        {
            return this.AllIAP[productId];
        }
        return null;
    }

    /// <summary>
    /// 更新产品价格
    /// </summary>
    public void UpdateProductPrice(string productId, string price)
    {
        if (this.AllIAP.ContainsKey(productId))
        {
            // Replaces only the display string for a known ID; an unknown ID is logged as an error
            // and nothing changes.
            this.AllIAP[productId].price = price;
        }
        else
        {
            Debug.LogErrorFormat("{0} does not exist", productId);
        }
    }

    /// <summary>
    /// 更新正式环境中的产品价格为人民币价格
    /// </summary>
    public void UpdateProductPriceCN()
    {
        // Resets every product's price to "￥" followed by its price_CNY, so 6 becomes "￥6".
        foreach (var kvp in AllIAP)
        {
            FormatProductPrice(kvp.Value, true);
        }
    }

    private void FormatProductPrice(IAP.IAPProduct product, bool toRMB)
    {
        if (product == null)
            return;
        // In the USD case, a price_USD of 0.99 becomes "$0.99".
        product.price = toRMB ? "￥" + product.price_CNY : "$" + product.price_USD;
    }

    private IAP.IAPProduct CreateIAPProduct(IAP.IAPType iapType)
    {
        // Types without a case here return null, and Load skips those entries.
        switch (iapType)
        {
            case IAP.IAPType.Diamond:
                return new IAPProduct_Diamond();
            case IAP.IAPType.NoviceOffer:
                return new IAPProduct_NoviceOffer();
            case IAP.IAPType.DailyOffer:
                return new IAPProduct_DailyOffer();
            case IAP.IAPType.HolidayOffer:
                return new IAPProduct_HolidayOffer();
            case IAP.IAPType.WeekendOffer:
                return new IAPProduct_WeekendOffer();
            case IAP.IAPType.MonthlyCard:
                return new IAPProduct_MonthlyCard();
            case IAP.IAPType.TeamOffer:
                return new IAPProduct_TeamOffer();
            case IAP.IAPType.Token:
                return new IAPProduct_Token();
            default:
                return null;
        }
    }

    #region TextCfgData override

    public override string ConfigFileName
    {
        get { return "iapData"; }
    }

    protected override void Load(string cfgDataContent)
    {
        // If the content is not a JSON object, Load returns before clearing, so the earlier
        // products stay.
        var dicRoot = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
        if (dicRoot == null)
            return;

        // The outer JSON keys are ignored; each entry is stored under its resolved product ID.
        AllIAP.Clear();
        List<string> productIdList = new List<string>();
        foreach (var kvp in dicRoot)
        {
            var d = kvp.Value as Dictionary<string, object>;
            // 创建正确的商品类
            var iapType = (IAP.IAPType)Enum.Parse(typeof(IAP.IAPType), d["iapType"].ToString());
            // iapType must name an IAP.IAPType member, or the Enum.Parse call above throws.
            var iapProduct = CreateIAPProduct(iapType);
            if (iapProduct == null)
                continue;

            // 读取配置值
            string primaryKey = d["primaryKey"].ToString();
            iapProduct.primaryKey = primaryKey;
			// The stored productId comes from looking up primaryKey in the product-id config.
			string productId = CfgDataCollection.GetProductIdCfgData(true).FindProductID (primaryKey);
			productIdList.Add (productId);
			iapProduct.productId = productId;
            // "index" is required, while "scale", "price_CN" and "price_EN" are optional and keep
            // their defaults when absent.
            iapProduct.index = int.Parse(d["index"].ToString());
            // 可选配置值
            if (d.ContainsKey("scale"))
            {
                iapProduct.scale = float.Parse(d["scale"].ToString());
            }
            if (d.ContainsKey("price_CN"))
            {
                iapProduct.price_CNY = float.Parse(d["price_CN"].ToString());
            }
            if (d.ContainsKey("price_EN"))
            {
                iapProduct.price_USD = float.Parse(d["price_EN"].ToString());
            }
            // The CN region gets "￥" with price_CNY; every other region gets "$" with price_USD.
            FormatProductPrice(iapProduct, GameConfig.Region == ServerRegion.CN);

            // 依次添加奖励资源记录
            List<IAPRes> resList = new List<IAPRes>();

            // Rewards are appended in a fixed order (diamond, gold, token, rwd, extraRwd),
            // whatever order the keys have in the JSON.
            if (d.ContainsKey("diamond"))
            {
                int diamond = int.Parse(d["diamond"].ToString());
                resList.Add(new IAPRes("diamond", diamond));
            }

            if (d.ContainsKey("gold"))
            {
                int gold = int.Parse(d["gold"].ToString());
                resList.Add(new IAPRes("gold", gold));
            }

            if (d.ContainsKey("token"))
            {
                int token = int.Parse(d["token"].ToString());
                resList.Add(new IAPRes("token", token));
            }

            if (d.ContainsKey("rwd"))
            {
                // "rwd" and "extraRwd" have the form name:amount, so "item:5" gives IAPRes("item",
                // 5).
                string[] info = d["rwd"].ToString().Split(new char[] { ':' });
                resList.Add(new IAPRes(info[0], int.Parse(info[1])));
            }

            if (d.ContainsKey("extraRwd"))
            {
                string[] info = d["extraRwd"].ToString().Split(new char[] { ':' });
                resList.Add(new IAPRes(info[0], int.Parse(info[1])));
            }

            if (d.ContainsKey("monthly"))
            {
                if(iapProduct is IAPProduct_MonthlyCard)
                {
                    // "monthly" has the form amount_value: "30_100" sets dayAmt to 30 and dayVal
                    // to 100. The key is ignored on products that are not monthly cards.
                    string[] result = d["monthly"].ToString().Split(new char[] { '_' });
                    (iapProduct as IAPProduct_MonthlyCard).dayAmt = int.Parse(result[0]);
                    (iapProduct as IAPProduct_MonthlyCard).dayVal = int.Parse(result[1]);
                }
            }

            if (d.ContainsKey("teamOffer"))
            {
                if(iapProduct is IAPProduct_TeamOffer)
                {
                    // "teamOffer" uses the same amount_value form for redPackAmt and redPackVal,
                    // and only applies to team offers.
                    string[] result = d["teamOffer"].ToString().Split(new char[] { '_' });
                    (iapProduct as IAPProduct_TeamOffer).redPackAmt = int.Parse(result[0]);
                    (iapProduct as IAPProduct_TeamOffer).redPackVal = int.Parse(result[1]);
                }
            }
            if (d.ContainsKey("firstRwd"))
            {
                // A "firstRwd" entry on a diamond product also requires "firstTime", which
                // TimeFormatter converts to seconds for resetDate.
                if(iapProduct is IAPProduct_Diamond)
                {
                    (iapProduct as IAPProduct_Diamond).firstRwdAmt = int.Parse(d["firstRwd"].ToString());
                    (iapProduct as IAPProduct_Diamond).resetDate = TimeFormatter.DateTimeStrToSeconds(d["firstTime"].ToString());
                }
            }

            // 绑定
            iapProduct.ResList = resList;

            // 添加
            AddIAP(iapProduct.productId, iapProduct);
        }
    }

    #endregion
}
