/*
 * Holds one weapon's configured identity, purchase options and effect values, which are read-only
 * after construction. The constructor marks the weapon free when any wares entry costs 0; an empty
 * list leaves it not free. Effect lookups return 0 for a missing effect. ToString serializes the
 * wares and effects with MiniJSON.
 */
using System.Collections.Generic;

public class WeaponAttr
{
    private WeaponType wType;           //武器类别 : 加农炮，导弹
    private int id;                     //id : 炮有1~3种
    private string code;                //编码

    private List<WeaponWares> waresList; //购买方式

    private Dictionary<WeaponEffectAttr, float> attr;   //武器功能属性

    private bool isFree;    //FreeCannonMR1, FreeMissileAH1...

    public WeaponAttr(WeaponType wType, int id, string code, List<WeaponWares> waresList, Dictionary<WeaponEffectAttr, float> attr)
    {
        this.id = id;
        this.wType = wType;
        this.code = code;
        this.waresList = waresList;
        this.attr = attr;

        // The first zero-cost wares entry ends the scan. For example, with costs 100, 0 and 50,
        // isFree is set at the second entry.
        foreach (WeaponWares wares in waresList)
        {
            if (wares.Cost.CostValue == 0)
            {
                isFree = true;
                break;
            }
        }
    }

    public int ID
    {
        get { return id; }

    }

    public WeaponType WType
    {
        get { return wType; }
    }

    public string Code
    {
        get { return code; }
    }

    public List<WeaponWares> WaresList
    {
        get { return waresList; }
    }

    public Dictionary<WeaponEffectAttr, float> Attr
    {
        get { return attr; }
    }

    public bool IsFree
    {
        get { return isFree; }
    }

    /// <summary>
    /// 获取武器功能属性中 属性类型为pType的属性值，不存在时返回0.
    /// </summary>
    public float GetAttrValueOrDefault(WeaponEffectAttr pType)
    {
        if (attr.ContainsKey(pType))
        {
            return attr[pType];
        }

        return 0;
    }

    /// <summary>
    /// 获取索引为wareIdx的 wares.
    /// </summary>
    public WeaponWares GetWeaponWares(int wareIdx)
    {
        // List indexing throws ArgumentOutOfRangeException for a negative index, or for one at or
        // past the count.
        return waresList[wareIdx];
    }

    public override string ToString()
    {
        return string.Format("[WeaponAttr: wType={0}, id={1}, code={2}, waresList={3}, attr={4}, isFree={5}]", wType, id, code, MiniJSON.Json.Serialize(waresList), MiniJSON.Json.Serialize(attr), isFree);
    }
}
