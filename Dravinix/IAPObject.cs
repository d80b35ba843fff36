using UnityEngine;

/// <summary>
/// Shop pack asset pairing a store product id with an in-game price and bundled items.
/// </summary>
public class IAPObject : ScriptableObject
{
    public string packName;

    // 商店编号 - the product Id it should call Purchase with
    public string iapId;

    public Price price;

    // 商品专属飞机、武器
    public string plane;

    public string cannon;

    public string missile;

    public bool consume;
}
