using System;
using System.Collections.Generic;
using Dravinix;
using UnityEngine;
using MiniJSON;


/// <summary>
/// AI飞机属性
/// </summary>
public class AIPlaneAttr
{
	/// <summary>
	/// 导弹类型
	/// </summary>
	public int MissileID;
	/// <summary>
	/// 子弹类型
	/// </summary>
	public int CannonID;
	/// <summary>
	/// 导弹数量
	/// </summary>
	public int MissileGrID;
	/// <summary>
	/// 干扰弹数量
	/// </summary>
	public int DecoyID;
	/// <summary>
	/// 涂装ID
	/// </summary>
	public int CoatID;
	/// <summary>
	/// 炮台战力
	/// </summary>
	public int CombatPower1;
	/// <summary>
	/// 导弹战力
	/// </summary>
	public int CombatPower2;
	/// <summary>
	/// 包含的飞机型号列表
	/// </summary>
	public List<int> PlaneIdList;
	/// <summary>
	/// 飞机属性
	/// </summary>
	public Dictionary<Dravinix.ParameterType, float> Attr;

	//随机获得飞机型号
	public int GetPlaneId(){
		// Picks a random entry; an empty list makes Range return 0 and indexing throws.
		int value = PlaneIdList[UnityEngine.Random.Range(0,PlaneIdList.Count)];
		return value;
	}

	/// <summary>
	/// The names of the plane models in PlaneIdList, in the same order.
	/// </summary>
	public List<string> GetPlaneNameList(){
		return PlaneIdList.ConvertAll(id => DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(id));
	}

	public float GetAttrValueOrDefault(Dravinix.ParameterType pType){
		// Missing attribute types read as 0 instead of throwing.
		if (Attr.ContainsKey (pType)) {
			return Attr[pType];
		}
		return 0f;
	}
	public override string ToString ()
	{
		// Both the plane list and the attribute dictionary are written out as JSON.
		return string.Format ("[AIPlaneAttr: MissileID={0}, CannonID={1}, MissileGrID={2}, DecoyID={3}, CoatID={4}, CombatPower1={5}, CombatPower2={6}, PlaneIdList={7}, Attr={8}]", 
			MissileID, CannonID, MissileGrID, DecoyID, CoatID, CombatPower1, CombatPower2, Json.Serialize(PlaneIdList), Json.Serialize(Attr));
	}
}
