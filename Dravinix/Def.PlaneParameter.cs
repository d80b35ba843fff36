/*
 * Holds one plane's id, nature and own per-parameter values, and turns them into final attribute
 * values by combining them with the shared common attribute table. GetBasicAttr passes an offset
 * of 0 and GetCombineAttr passes the plane's own value for the asked parameter. Both end in
 * GetAttrWithOffset, which decides per parameter whether the offset is added to the common value
 * or scales it by (1 + offset). The overloads taking the unqualified ParameterType map it by name
 * to Dravinix.ParameterType and fetch the common table from CfgDataCollection on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using GameFramework;
using Dravinix;

using MiniJSON;

/// <summary>
/// 战机属性数据 数据基类
/// </summary>
public class PlaneParameter
{
    public PlaneParameter(int id, Dravinix.PlaneNature nature, Dictionary<Dravinix.ParameterType, float> attr)
    {
        this.Id = id;
        this.Nature = nature;
        // The dictionary is kept as passed in; a null one makes every later lookup throw.
        this.Attr = attr;
    }
    /// <summary>
    /// 基本数据结构
    /// </summary>
    /// <value>The identifier.</value>
    public int Id { get; private set; }
    public Dravinix.PlaneNature Nature { get; private set; }
    public Dictionary<Dravinix.ParameterType, float> Attr { get; private set; }

    /// <summary>
    /// 获取无偏移量的 某项属性值
    /// </summary>
    /// <param name="pType">P type.</param>
    public float GetOffsetAttrOrDefault(Dravinix.ParameterType pType)
    {
        // Returns the plane's own stored value for the parameter, or 0 when the parameter is
        // absent. This value is the offset GetCombineAttr uses.
        if (Attr.ContainsKey(pType))
        {
            return Attr[pType];
        }
        return 0f;
    }

    /// <summary>
    /// 获取自己的 基础属性值
    /// </summary>
    /// <returns>The basic attr.</returns>
    /// <param name="pType">P type.</param>
    public float GetBasicAttr(Dravinix.ParameterType pType, PlaneCommonAttrCfgData commonAttr)
    {
        return GetAttrWithOffset(pType, 0f, commonAttr);
    }

    /// <summary>
    /// 获取自己的 综合属性值
    /// </summary>
    /// <returns>The combine attr.</returns>
    /// <param name="pType">P type.</param>
    public float GetCombineAttr(Dravinix.ParameterType pType, PlaneCommonAttrCfgData commonAttr)
    {
        float offsetAttr = GetOffsetAttrOrDefault(pType);
        return GetAttrWithOffset(pType, offsetAttr, commonAttr);
    }

    /// <summary>
    /// 带偏移量的属性值获取
    /// </summary>
    /// <returns>The attr with offset.</returns>
    /// <param name="pType">P type.</param>
    /// <param name="offsetAttr">Offset attr.</param>
    private float GetAttrWithOffset(Dravinix.ParameterType pType, float offsetAttr, PlaneCommonAttrCfgData commonAttr)
    {
        // Parameters with no case below fall through and return the offset unchanged, so their
        // basic value is 0.
        float attr = offsetAttr;
        switch(pType)
        {
        case Dravinix.ParameterType.agility:
            attr += commonAttr.Agility;
            break;

        case Dravinix.ParameterType.armor:
            attr += commonAttr.Armor;
            break;

        case Dravinix.ParameterType.cannonDamage:
            attr += commonAttr.CannonDamage;
            break;

        case Dravinix.ParameterType.missileDamage:
            attr += commonAttr.MissileDamage;
            break;

        case Dravinix.ParameterType.missileLockSpeed:
            // Multiplicative case: an offset of 0.2 on a common value of 10 gives 10 * 1.2 = 12.
            // Most cases below use the same (1 + offset) form.
            attr = commonAttr.MissileLockSpeed * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.missileLockRange:
            attr = commonAttr.MissileLockRange * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.reducedDamage:
            attr = commonAttr.ReducedDamage + offsetAttr;
            break;

        case Dravinix.ParameterType.missileTraceAngle:
            attr = commonAttr.MissileTraceAngle * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.reloadMissileTime:
            attr = commonAttr.ReloadMissileTime * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.criticalStrike:
            // Adds the plane's own agility at 0.005 per point even in GetBasicAttr, where the
            // offset is 0. For example, common 10, own agility 20 and offset 0.05 give 0.1 + 0.1 +
            // 0.05 = 0.25.
            attr = commonAttr.CriticalStrike * 0.01f + GetOffsetAttrOrDefault(Dravinix.ParameterType.agility) * 0.005f + offsetAttr;
            break;

        case Dravinix.ParameterType.cannonOverheatThreshold:
            attr = commonAttr.CannonOverheatThreshold * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.energyRegeneration:
            attr = commonAttr.EnergyRegeneration * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.planeSpeed:
            // Own agility raises speed before the multiplier is applied. Common speed 100, own
            // agility 20 and AgilityAddSpeedParam 0.5 give 110, and an offset of 0.1 then gives
            // 121.
            float planeSpeed = commonAttr.PlaneSpeed + GetOffsetAttrOrDefault(Dravinix.ParameterType.agility) * commonAttr.AgilityAddSpeedParam;
            attr = planeSpeed * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.totalEnergy:
            // Energy is twice the sum of common and own agility, e.g. (30 + 20) * 2 = 100, then
            // scaled by (1 + offset).
            float totalEnergy = (commonAttr.Agility + GetOffsetAttrOrDefault(Dravinix.ParameterType.agility)) * 2;
            attr = totalEnergy * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.cannonSpeed:
            attr = commonAttr.CannonSpeed * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.cannonCoolingTime:
            attr = commonAttr.CannonCoolingTime * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.cannonRange:
            attr = commonAttr.CannonRange * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.cannonPrecision:
            attr = commonAttr.CannonPrecision * (1 + offsetAttr);
            break;

        case Dravinix.ParameterType.motionConsumption:
            // Only the plane's own value counts here; the common table takes no part.
            attr = offsetAttr;//特殊运动消耗能量值
            break;

        case Dravinix.ParameterType.dfmMaxTraceTime:
            attr = commonAttr.DfmMaxTraceTime * (1 + offsetAttr);
            break;
        }
        return attr;
    }

    /// <summary>
    /// The older pages name attributes by the global ParameterType (same names, other numbers)
    /// and take the common attribute table from the config.
    /// </summary>
    public static Dravinix.ParameterType ToDravinix(ParameterType pType)
    {
        // Maps by enum name, not by number. Enum.Parse throws an ArgumentException when the name
        // is missing from Dravinix.ParameterType.
        return (Dravinix.ParameterType)System.Enum.Parse(typeof(Dravinix.ParameterType), pType.ToString());
    }

    public float GetOffsetAttrOrDefault(ParameterType pType)
    {
        return GetOffsetAttrOrDefault(ToDravinix(pType));
    }

    public float GetBasicAttr(ParameterType pType)
    {
        // Reads the common table again on each call.
        return GetBasicAttr(ToDravinix(pType), CfgDataCollection.GetPlaneCommonAttrCfgData());
    }

    public float GetCombineAttr(ParameterType pType)
    {
        return GetCombineAttr(ToDravinix(pType), CfgDataCollection.GetPlaneCommonAttrCfgData());
    }

    public override string ToString()
    {
        return string.Format("[PlaneParameter: id={0}, nature={1}, attr={2}]", Id, Nature, Attr);
    }
}
