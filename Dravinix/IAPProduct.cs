/*
 * One in-app product entry from the iapData config: type, config key, store id, granted rewards,
 * display price and numeric CN price, and an index for per-type lookups.
 */
using System.Collections.Generic;

public class IAPProduct
{
	public IAPType type;
	public string id;
	public string productId;
	public int gold;
	public int diamond;
	public Dictionary<string, object> weapons;
	public List<object> planes;
	public string scale;
	public string price;
	public float price_CN;
	public int index;

	public override string ToString ()
	{
		return string.Format ("[IAPProduct: type={0}, id={1}, productId={2}, gold={3}, diamond={4}, weapons={5}, planes={6}, scale={7}, price={8}, price_CN={9}, index={10}]", type, id, productId, gold, diamond, weapons, planes, scale, price, price_CN, index);
	}
}
