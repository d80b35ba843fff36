/*
 * Holds the combat parameters of a weapon code as a map from effect type to value, built by
 * WeaponAttrMgr from the weaponParam file. Missing effects read as 0, and ToString serializes the
 * map with MiniJSON.
 */
using System.Collections.Generic;

public class WeaponParam
{
    private string code;                //编码

    private Dictionary<WeaponEffectAttr, float> attr;   //武器功能属性

    public WeaponParam(string code,  Dictionary<WeaponEffectAttr, float> attr)
    {
        this.code = code;
        this.attr = attr;
    }

    public string Code
    {
        get { return code; }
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

    public override string ToString()
    {
        return string.Format("[WeaponParam: code={0}, attr={1}]", code,  MiniJSON.Json.Serialize(attr));
    }
}
