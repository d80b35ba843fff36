/*
 * Loads survival-mode wave settings and per-level kill experience from the "survivalWaveData" XML
 * config. LoadConfig fills the exp map from the exp node, then builds a SurvivalWaveData with its
 * NPC entries for each wave node and tracks the largest wave id. The getters and
 * GetUniquePlaneList read those results.
 */
using UnityEngine;
using System.Xml.Linq;
using System.Collections.Generic;
using System;
using System.Linq;

public class SurvivalWaveDataMgr : DataMgrSingleton<SurvivalWaveDataMgr> {
	private List<SurvivalWaveData> waveDataList = new List<SurvivalWaveData>();
	private int maxWave;
	private Dictionary<int, int> npcKilledExp = new Dictionary<int, int>();

	public SurvivalWaveDataMgr() {
	}

	public int MaxWave { get { return maxWave; } }

	protected override void LoadConfig() {
		waveDataList.Clear();
		npcKilledExp.Clear();
		string content = ConfigDataHelper.ReadFileContent("survivalWaveData");
		XDocument doc = XDocument.Parse(content);

		maxWave = 0;

		// 处理exp
		var expElems = doc.Root.Elements().Where(item => item.Name.ToString() == "exp").FirstOrDefault().Elements();
		// The root must contain an exp node, because the query above calls Elements on its result.
		foreach (var elem in expElems) {
			int npcLev = int.Parse(elem.Attribute("npcLev").Value);
			int exp = int.Parse(elem.Attribute("exp").Value);
			// Indexer assignment means a repeated npcLev keeps the last exp value instead of
			// throwing.
			npcKilledExp[npcLev] = exp;
		}

		// 处理波次配置
		var waveElems = doc.Root.Elements().Where(item => item.Name.ToString() == "wave");
		foreach (var elem in waveElems) {
			int id = int.Parse(elem.Attribute("id").Value);
			int exp = int.Parse(elem.Attribute("exp").Value);
			int gold = int.Parse(elem.Attribute("gold").Value);
			int diamond = int.Parse(elem.Attribute("diamond").Value);
			int distance = int.Parse(elem.Attribute("dist").Value);
			// maxWave is the highest id seen, not the number of waves: ids 1, 2 and 5 give 5.
			if (maxWave < id) {
				maxWave = id;
			}
			var waveItemList = new List<NPCWaveItem>();
			foreach (var subelem in elem.Elements()) {
				int npcLev = int.Parse(subelem.Attribute("npcLev").Value);
				int amount = int.Parse(subelem.Attribute("amount").Value);

				NPCWaveItem npcWaveItem = new NPCWaveItem(npcLev, amount);
				waveItemList.Add(npcWaveItem);
			}
			SurvivalWaveData waveData = new SurvivalWaveData(id, exp, gold, diamond, distance, waveItemList);
			waveDataList.Add(waveData);
		}

	}

	public SurvivalWaveData GetWaveData(int waveID) {
		return waveDataList.Where(item => item.WaveID == waveID).FirstOrDefault();
	}

	/// <summary>
	/// An unknown level yields 0 experience.
	/// </summary>
	public int GetKillExp(int npcLevel) {
		int exp = 0;
		if (!npcKilledExp.TryGetValue(npcLevel, out exp)) {
			exp = 0;
		}
		return exp;
	}

	/// <summary>
	/// Collects plane names for every wave whose id is at most maxWave. It keeps first-seen order
	/// and skips duplicates with a linear Contains check.
	/// </summary>
	public List<string> GetUniquePlaneList(int maxWave) {
		List<string> planeUidList = new List<string>();
		for (int i = 0; i < waveDataList.Count; i++) {
			SurvivalWaveData waveData = waveDataList[i];
			if(waveData.WaveID > maxWave) {
				continue;
			}
			for (int j = 0; j < waveData.WaveItemList.Count; j++) {
				NPCWaveItem waveItem = waveData.WaveItemList[j];
				AIPlaneAttr attr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetSurvivalAIAttr(waveItem.AiID);
				List<string> tempUidList = attr.GetPlaneNameList();
				foreach (var uid in tempUidList) {
					if (!planeUidList.Contains(uid)) {
						planeUidList.Add(uid);
					}
				}
			}
		}
		return planeUidList;
	}

	public List<string> GetUniquePlaneList() {
		// Passing the loaded maximum includes every wave.
		int maxWave = this.maxWave;
		return GetUniquePlaneList(maxWave);
	}
}
