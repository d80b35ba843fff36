using UnityEngine;

/// <summary>
/// NPC机动配置
/// </summary>
public class AIMoveStateParam {
    /// <summary>
	/// 距离标识 近
	/// </summary>
	public const int DIS_FLAG_NEAR = 1;
	/// <summary>
	/// 距离标识 中
	/// </summary>
	public const int DIS_FLAG_MID = 2;
	/// <summary>
	/// 距离标识 远
	/// </summary>
	public const int DIS_FLAG_FAR = 3;

	/// <summary>
	/// 趋势 没有限制
	/// </summary>
	public const int TREND_DEF = 0;
	/// <summary>
	/// 趋势 更近
	/// </summary>
	public const int TREND_NEAR = -1;
	/// <summary>
	/// 趋势 更远
	/// </summary>
	public const int TREND_FAR = 1;

	//NPC机动类型
	public AIMoveStateType msType;
	//机动高度
	public float minHeight;
	public float maxHeight;
	//机动距离
	public float minDis;
	public float maxDis;
	//机动区域 1 上 2下 3左上 4左下 5右上 6右下
	public int[] area;
	//速度倍率
	public float speedScale;
	//距离标识
	public int disFlag;
	//近远趋势 -1 更近 0没有限制 1 更远
	public int trend;
	//后视锁定配置标志
	public int rotFlag;
	//相对位置标识
	public int relFlag;

	
	/// <summary>
	/// NPC机动持续时间区间
	/// </summary>
	public float[] sustains;
	
	/// <summary>
	/// 后视锁定目标的方位
	/// </summary>
	public Vector3 rotAtFwd = Vector3.zero;
	public Vector3 rotAtBak = Vector3.zero;

	/// <summary>
	/// 对称机动标识
	/// </summary>
	public AIMoveStateType symStateType;

	/// <summary>
	/// 保持距离趋势标识 
	/// </summary>
	public bool keepTrend;

	public int dirFlag;


	/// <summary>
	/// 判断是否在设置的距离区间内
	/// </summary>
	/// <returns><c>true</c>, if valid dis was ised, <c>false</c> otherwise.</returns>
	public bool IsInValidDis(float sqrtDis){
		// Squared bounds are compared against an input that is already squared, despite its name.
		float sqr_minDis = this.minDis * this.minDis;
		float sqr_maxDis = this.maxDis * this.maxDis;

		// An infinite bound that overflows when squared opens that side: any distance then passes.
		sqr_minDis = float.IsInfinity(sqr_minDis) ? float.MinValue : sqr_minDis;
		sqr_maxDis = float.IsInfinity(sqr_maxDis) ? float.MaxValue : sqr_maxDis;

		if(sqrtDis < sqr_minDis || sqrtDis > sqr_maxDis) return false;
		return true;
	}

	public bool IsInValidArea(int _area){
		bool res = false;
		// Area 0 or no area list means any area is accepted.
		if (_area == 0 || this.area == null) return true;
		foreach(var item in this.area){
			// An entry of 0 in the list also acts as a wildcard.
			if(item == 0 || item == _area) {
				res = true;
				break;
			}
		}
		return res;
	}

	public bool IsInValidHeight(float currentY){
		// Both bounds are inclusive.
		if(currentY < minHeight || currentY > maxHeight) {
			return false;
		}
		return true;
	}

	public override string ToString ()
	{
		return string.Format ("[AIMoveStateParam: msType={0}, minHeight={1}, maxHeight={2}, minDis={3}, maxDis={4}, " +
		                      "area={5}, speedScale={6}, disFlag={7}, trend={8}, rotFlag={9}, relFlag={10}, rotAtFwd={11}, rotAtBak={12}," +
		                      " sustains={13}, symStateType={14}, keepTrend={15}, dirFlag={16}]", 
		                      msType, minHeight, maxHeight, minDis, maxDis, 
		                      area, speedScale, disFlag, trend, rotFlag, relFlag, rotAtFwd, rotAtBak, 
		                      sustains, symStateType, keepTrend, dirFlag);
	}
}
