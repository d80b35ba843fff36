/*
 * Loads every equipment entry from the "equipmentAttr" XML config into one list and answers
 * lookups over it. Each child of the root names an EquipmentType, each of its children is one item
 * with id, code, name, costType and costVal attributes, and the item's own child elements name
 * ParameterType values. Lookups scan the list in load order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;


public class EquipmentAttrMgr: DataMgrSingleton<EquipmentAttrMgr> 
{
	private List<EquipmentAttr> attrList=new List<EquipmentAttr>();
	protected override void LoadConfig ()
	{
		// Cleared first so a reload replaces the list instead of appending to it.
		attrList.Clear ();
		string xmlStr=ConfigDataHelper.ReadFileContent("equipmentAttr");
		XDocument xDoc=XDocument.Parse(xmlStr);
		foreach(XElement element in xDoc.Root.Elements())
		{
			string  cateName =element.Name.ToString();
			// Element names must match enum names exactly, since Enum.Parse is called here without
			// ignoring case; an unknown name throws and stops the load.
			EquipmentType eType=(EquipmentType)Enum.Parse(typeof(EquipmentType),cateName);
			
			foreach(XElement subElement in element.Elements())
			{
				int id =int.Parse(subElement.Attribute("id").Value);
				string code=subElement.Attribute("code").Value;
				string name=subElement.Attribute("name").Value;
				CostType cType=(CostType)Enum.Parse(typeof(CostType),subElement.Attribute("costType").Value);
				int costVal = int.Parse(subElement.Attribute("costVal").Value);
				Cost cost = new Cost(cType,costVal);

				Dictionary<ParameterType ,float>  pDic=new Dictionary<ParameterType, float> ();
				foreach(XElement attr in subElement.Elements())
				{
					ParameterType pType=(ParameterType)Enum.Parse(typeof(ParameterType),attr.Name.ToString());
					float val= PlaneParameterMgr.ParseFloat(attr.Value);
					// Add throws if one item repeats a parameter element.
					pDic.Add(pType,val);
						
				}
				EquipmentAttr eAttr=new EquipmentAttr(eType, code, id, name, cost, pDic);
				attrList.Add(eAttr);
			}
		}
	}
	/// <summary>
	/// 获取装备属性
	/// </summary>
	/// <returns>The equipment attribute.</returns>
	/// <param name="eType">EType.</param>
	/// <param name="id">Identifier.</param>
	public EquipmentAttr GetEquipmentAttr(EquipmentType eType,int id)
	{
		// Returns the first entry matching both type and id, or null when none matches.
		return attrList.Where(item=>item.EType==eType&&item.Id==id).FirstOrDefault();
	}
	/// <summary>
	/// 获取装备属性
	/// </summary>
	/// <returns>The equipment attribute by code.</returns>
	/// <param name="code">Code.</param>
	public EquipmentAttr GetEquipmentAttrByCode(string code)
	{
		return attrList.Where(item=>item.Code==code).FirstOrDefault();
	}

	/// <summary>
	/// 获取一个类型的装备列表
	/// </summary>
	/// <returns>The equipment list.</returns>
	/// <param name="eType">EType.</param>
	public List<EquipmentAttr> GetEquipmentList(EquipmentType eType)
	{
		List<EquipmentAttr> list=new List<EquipmentAttr>();
		foreach(EquipmentAttr item in attrList)
		{
			if(item.EType==eType)
			{
				list.Add(item);
			}
		}
		return list;
	}

	/// <summary>
	/// 获取临时的编号信息
	/// </summary>
	/// <returns>The all equipment.</returns>
	public List<string> GetAllEquipment()
	{
		List<string> tmpLst = new List<string> ();
		foreach(EquipmentAttr item in attrList)
		{
			tmpLst.Add(item.Code);
		}
		return tmpLst;
	}
}
