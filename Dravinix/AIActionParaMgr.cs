/*
 * Loads per-category AI behaviour parameters for planes from the "aiActionPara" XML config and
 * answers lookups by plane level. LoadConfig walks eight named child nodes of the document root.
 * It parses each child element's comma-separated text into an AIActionPara and appends it to the
 * list paired with that node. Each typed getter searches one list, and GetAIActionPara picks the
 * getter from an NpcPlaneAttrType. Lookups only find data after LoadConfig has filled the lists.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using System.Collections.Generic;

public class AIActionParaMgr : DataMgrSingleton<AIActionParaMgr> {

	private List<AIActionPara> ordinaryPlaneData = new List<AIActionPara>(); // 普通飞机
	private List<AIActionPara> bossPlaneData = new List<AIActionPara>();	// boss飞机
	private List<AIActionPara> pvpRobotPlaneData = new List<AIActionPara>(); // Pvp人机
	private List<AIActionPara> levelRacePlaneData = new List<AIActionPara>();  // 关卡录像机器人飞机
	private List<AIActionPara> levelRaceX2PlaneData = new List<AIActionPara>();  // 关卡录像机器人飞机 防降级
	private List<AIActionPara> awEnemyPlaneData = new List<AIActionPara>(); // 反战列舰副本中的敌人
	private List<AIActionPara> awPartnerPlaneData = new List<AIActionPara>(); // 反战列舰副本中的合作者
	private List<AIActionPara> survivalPlaneData = new List<AIActionPara>(); // 生存游戏中的飞机

	public AIActionParaMgr() {}
	protected override void LoadConfig() {
		ordinaryPlaneData.Clear();
		bossPlaneData.Clear();
		pvpRobotPlaneData.Clear();
		levelRacePlaneData.Clear();
		survivalPlaneData.Clear();
		string content = ConfigDataHelper.ReadFileContent("aiActionPara");
		XDocument doc = XDocument.Parse(content);

		// nodeNames and dataArray are parallel arrays: entry i of one goes with entry i of the
		// other, so a new category must be added to both at the same index.
		string[] nodeNames = new string[]{"ordinary", "boss", "pvpRobot", "levelRace", "awEnemy", "awPartner", "survival", "levelRaceX2"};
		List<AIActionPara>[] dataArray = new List<AIActionPara>[]{ordinaryPlaneData, bossPlaneData, pvpRobotPlaneData, levelRacePlaneData, awEnemyPlaneData, awPartnerPlaneData, survivalPlaneData, levelRaceX2PlaneData};

		for (int i = 0; i < nodeNames.Length; i++) {
			var useNodeName = nodeNames[i];
			var data = dataArray[i];
			// First throws InvalidOperationException when the root has no child with this name, so
			// each of the eight nodes must exist in the config.
			var planeDataList = doc.Root.Elements().Where(item => item.Name.ToString() == useNodeName).First();
			foreach (XElement elem in planeDataList.Elements()) {
				// Each entry's text holds seven comma fields: level, prior level, probability,
				// pipe-separated step probabilities, dogfight distance, its height scale and the
				// below-back value. For example, "3,1,0.5,0.2|0.4,120,1.5,30" gives level 3, prior
				// level 1, prob 0.5, prob4UpStep [0.2, 0.4], distance 120, scale 1.5 and belowBack
				// 30.
				string[] valueStr = elem.Value.Split(',');
				int planeLev = int.Parse(valueStr[0]);
				int priorLev = int.Parse(valueStr[1]);
				// Invariant culture makes "0.5" parse as one half even where the system locale
				// uses a comma as the decimal separator.
				float prob = float.Parse(valueStr[2], CultureInfo.InvariantCulture);
				// The step list can have any length; text with no pipe gives a single value.
				string[] upStepProbStr = valueStr[3].Split('|');
				float[] prob4UpStep = new float[upStepProbStr.Length];
				for (int idx = 0; idx < upStepProbStr.Length; idx++) {
					prob4UpStep[idx] = float.Parse(upStepProbStr[idx], CultureInfo.InvariantCulture);
				}
				float dogFightDistance = float.Parse(valueStr[4], CultureInfo.InvariantCulture);
				float dogFightDistanceHeightScale = float.Parse(valueStr[5], CultureInfo.InvariantCulture);
				float belowBack = float.Parse(valueStr[6], CultureInfo.InvariantCulture);

				AIActionPara aiActionPara = new AIActionPara(planeLev, priorLev, prob, prob4UpStep, dogFightDistance, dogFightDistanceHeightScale, belowBack);

				data.Add(aiActionPara);
			}
		}
	}

	// 获取飞机普通AI行为参数
	public AIActionPara GetOrdinaryAIActionPara(int _planeLevel) {
		// Returns the first entry whose level matches, or null when none does; a duplicate level
		// leaves later rows unreachable.
		AIActionPara result = ordinaryPlaneData.Where(item => item.PlaneLev == _planeLevel).FirstOrDefault();
		return result;
	}

	// 获取飞机Boss行为参数
	public AIActionPara GetBossAIActionPara(int _planeLevel) {
		AIActionPara result = bossPlaneData.Where(item => item.PlaneLev == _planeLevel).FirstOrDefault();
		return result;
	}

	// 获取飞机pvpRobot行为参数
	public AIActionPara GetPvpRobotAIActionPara(int _planeLevel) {
		AIActionPara result = pvpRobotPlaneData.Where(item => item.PlaneLev == _planeLevel).FirstOrDefault();
		return result;
	}

	// 获取关卡录像机器人飞机行为参数
	public AIActionPara GetLevelRaceAIActionPara(int _planeLevel) {
		AIActionPara result = levelRacePlaneData.Where(item => item.PlaneLev == _planeLevel).FirstOrDefault();
		return result;
	}
	public AIActionPara GetLevelRaceX2AIActionPara(int _planeLevel) {
		AIActionPara result = levelRaceX2PlaneData.Where(item => item.PlaneLev == _planeLevel).FirstOrDefault();
		return result;
	}

	// 获取反战列舰副本中的敌人的飞机行为参数
	public AIActionPara GetAwEnemyAIActionPara(int _planeLevel) {
		AIActionPara result = awEnemyPlaneData.Where(item => item.PlaneLev == _planeLevel).FirstOrDefault();
		return result;
	}

	// 获取反战列舰副本中的合作者的飞机行为参数
	public AIActionPara GetAwPartnerAIActionPara(int _planeLevel) {
		AIActionPara result = awPartnerPlaneData.Where(item => item.PlaneLev == _planeLevel).FirstOrDefault();
		return result;
	}

	// 获取生存游戏中的飞机行为参数
	public AIActionPara GetSurvivalAIActionPara(int _planeLevel) {
		AIActionPara result = survivalPlaneData.Where(item => item.PlaneLev == _planeLevel).FirstOrDefault();
		return result;
	}

	/// <summary>
	/// A value with no case leaves para null, and so does a grade that is missing from the chosen
	/// category.
	/// </summary>
	public AIActionPara GetAIActionPara(NpcPlaneAttrType attrType, int grade) {
		AIActionPara para = null;
		switch (attrType) {
		case NpcPlaneAttrType.Normal:
			para = GetOrdinaryAIActionPara(grade);
			break;
		case NpcPlaneAttrType.Boss:
			para = GetBossAIActionPara(grade);
			break;
		case NpcPlaneAttrType.PvpRobot:
			para = GetPvpRobotAIActionPara(grade);
			break;
		case NpcPlaneAttrType.LevelRace:
			para = GetLevelRaceAIActionPara(grade);
			break;
		case NpcPlaneAttrType.LevelRaceX2:
			para = GetLevelRaceX2AIActionPara(grade);
			break;
		case NpcPlaneAttrType.AWEnemy:
			para = GetAwEnemyAIActionPara(grade);
			break;
		case NpcPlaneAttrType.AWPartner:
			para = GetAwPartnerAIActionPara(grade);
			break;
		case NpcPlaneAttrType.Survival:
			para = GetSurvivalAIActionPara(grade);
			break;
		}
		return para;
	}
}
