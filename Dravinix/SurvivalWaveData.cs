/*
 * Holds one survival wave: its ID, the exp, gold and diamond rewards, a distance limit and the
 * list of NPC wave items, all set once by the constructor and read through getters.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;


/// <summary>
/// 生存模式波对象
/// </summary>
public class SurvivalWaveData
{
	/// <summary>
	/// 波id
	/// </summary>
	private int waveID;
	/// <summary>
	/// 经验奖励
	/// </summary>
	private int exp;
	/// <summary>
	/// 金币奖励
	/// </summary>
	private int gold;
	/// <summary>
	/// 钻石奖励
	/// </summary>
	private int diamond;
	/// <summary>
	/// 距离限制
	/// </summary>
	private int distance;
	/// <summary>
	/// 敌机波数据
	/// </summary>
	private List<NPCWaveItem> waveItemList;

	public SurvivalWaveData (int waveID, int exp, int gold, int diamond, int distance, List<NPCWaveItem> waveItemList)
	{
		this.waveID = waveID;
		this.exp = exp;
		this.gold = gold;
		this.diamond = diamond;
		this.distance = distance;
		this.waveItemList = waveItemList;
	}

	public int Exp {
		get {
			return this.exp;
		}
	}

	public int Gold {
		get {
			return this.gold;
		}
	}

	public int Diamond {
		get {
			return this.diamond;
		}
	}

	public int Distance {
		get {
			return this.distance;
		}
	}

	public int WaveID {
		get {
			return this.waveID;
		}
	}

	/// <summary>
	/// Returns the stored list itself, so changes made through it affect this wave.
	/// </summary>
	public List<NPCWaveItem> WaveItemList {
		get {
			return this.waveItemList;
		}
	}

	public override string ToString ()
	{
		// The wave items are written through MiniJSON's Json.Serialize instead of the list's own
		// ToString.
		return string.Format ("[SurvivalWaveData: waveID={0}, exp={1}, gold={2}, diamond={3}, distance={4}, waveItemList={5}]", waveID, exp, gold, diamond,
		                      distance, Json.Serialize(waveItemList));
	}
}
