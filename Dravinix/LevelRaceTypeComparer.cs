/*
 * Compares LevelRaceType values with == and hashes each one by its integer value.
 */
using System.Collections.Generic;


/// <summary>
/// 竞速赛类型比较器
/// </summary>
public struct LevelRaceTypeComparer:IEqualityComparer<LevelRaceType> {
	public bool Equals(LevelRaceType x, LevelRaceType y)
	{
		return x == y;
	}

	public int GetHashCode(LevelRaceType x)
	{
		return (int)x;
	}
}
