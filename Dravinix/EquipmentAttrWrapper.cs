/*
 * Merges the parameter values of a list of equipment codes into one lookup, and a null list leaves
 * every value at 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentAttrWrapper
{
	private Dictionary<ParameterType ,float> attrDic=new Dictionary<ParameterType, float>();
	public EquipmentAttrWrapper (List<string> equipList)
	{
		attrDic.Clear();
		if(equipList!=null)
		{
			foreach(string equip in equipList)
			{
				//装备
				EquipmentAttr eAttr=DataMgrSingleton<EquipmentAttrMgr>.Inst.GetEquipmentAttrByCode(equip);
				foreach( KeyValuePair<ParameterType ,float> entry in eAttr.Attr)
				{
					// When a parameter is already present, an airfoil item adds its value and any
					// other type keeps the larger, judged by the incoming item's type: airfoils
					// with 0.1 and 0.2 give 0.3, others with 5 and 8 give 8.
					if(attrDic.ContainsKey(entry.Key))
					{
						//施放器不相加，是同种属性之间按最高算
						if(eAttr.EType==EquipmentType.airfoil)
						{
							attrDic[entry.Key] = attrDic[entry.Key]+entry.Value;
						}else
						{
							attrDic[entry.Key]=Mathf.Max(attrDic[entry.Key],entry.Value);
						}
					}else
					{
						attrDic[entry.Key]=entry.Value;
					}
				}
				
			}
		}
	}

	public float GetEquipmentAttrValue(ParameterType pType)
	{
		if(attrDic.ContainsKey(pType))
		{
			return attrDic[pType];
		}
		return 0;
	}

}
