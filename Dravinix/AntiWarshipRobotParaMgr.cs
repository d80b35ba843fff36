/*
 * Holds anti-warship robot parameter rows loaded from the "antiWarshipRobotPara" XML config and
 * picks one row at random for a mission. LoadConfig turns each root child's attributes into an
 * AntiWarshipRobotPara. GetRandomRobotPara filters those rows by missionID and draws one, weighted
 * by its prob.
 */
using UnityEngine;
using System.Xml.Linq;
using System.Collections.Generic;

public class AntiWarshipRobotPara {
	public int missionID;
	public int level;
	public int prob;
	public int lowMedal;
	public int highMedal;
	public int lowCannon;
	public int highCannon;
	public int lowMissile;
	public int highMissile;
	/// <summary>
	/// These lists stay empty unless the config row carries a planeList attribute.
	/// </summary>
	public List<int> planeList = new List<int>();
	public List<float> probList = new List<float>();

	public override string ToString() {
		return string.Format("[AntiWarshipRobotPara: missionID={0}, level={1}, prob={2}, lowMedal={3}, highMedal={4}, lowCannon={5}, highCannon={6}, lowMissile={7}, highMissile={8}, planeList={9}, probList={10}]", missionID, level, prob, lowMedal, highMedal, lowCannon, highCannon, lowMissile, highMissile, planeList, probList);
	}
}

public class AntiWarshipRobotParaMgr : DataMgrSingleton<AntiWarshipRobotParaMgr> {
	private List<AntiWarshipRobotPara> paraList = new List<AntiWarshipRobotPara>();

	public AntiWarshipRobotParaMgr() {
	}

	protected override void LoadConfig() {
		paraList.Clear();
		string content = ConfigDataHelper.ReadFileContent("antiWarshipRobotPara");
		XDocument doc = XDocument.Parse(content);
		foreach (var elem in doc.Root.Elements()) {
			AntiWarshipRobotPara para = new AntiWarshipRobotPara();
			para.missionID = int.Parse(elem.Attribute("missionID").Value);
			para.level = int.Parse(elem.Attribute("level").Value);
			para.prob = int.Parse(elem.Attribute("prob").Value);
			para.lowMedal = int.Parse(elem.Attribute("lowMedal").Value);
			para.highMedal = int.Parse(elem.Attribute("highMedal").Value);
			para.lowCannon = int.Parse(elem.Attribute("lowCannon").Value);
			// The attribute read here is spelled hightCannon, so the config must use that name for
			// this value.
			para.highCannon = int.Parse(elem.Attribute("hightCannon").Value);
			para.lowMissile = int.Parse(elem.Attribute("lowMissile").Value);
			para.highMissile = int.Parse(elem.Attribute("highMissile").Value);
			para.lowMedal = int.Parse(elem.Attribute("lowMedal").Value);
			para.highMedal = int.Parse(elem.Attribute("highMedal").Value);

			// planeList is optional, but when it is present probList must also exist with at least
			// as many comma entries, because both are indexed by the same i.
			if (elem.Attribute("planeList") != null) {
				string[] planeIdPart = elem.Attribute("planeList").Value.Split(',');
				string[] probPart = elem.Attribute("probList").Value.Split(',');

				List<int> planeList = new List<int>();
				List<float> probList = new List<float>();
				for (int i = 0; i < planeIdPart.Length; i++) {
					planeList.Add(int.Parse(planeIdPart[i]));
					probList.Add(float.Parse(probPart[i], System.Globalization.CultureInfo.InvariantCulture));
				}

				para.planeList = planeList;
				para.probList = probList;
			}


			paraList.Add(para);
		}
	}

	/// <summary>
	/// Returns null when no row has this missionID.
	/// </summary>
	public AntiWarshipRobotPara GetRandomRobotPara(int missionID) {
		List<AntiWarshipRobotPara> matchedParaList = new List<AntiWarshipRobotPara>();
		int totalProb = 0;
		foreach (var para in paraList) {
			if (para.missionID == missionID) {
				matchedParaList.Add(para);
				totalProb += para.prob;
			}
		}

		AntiWarshipRobotPara validItem = null;
		// Each step draws from [0, remaining total) and takes the row when the draw falls below
		// its prob; otherwise it removes that row's weight from the total. This gives each row a
		// chance proportional to its prob. With probs 30 and 70, the first draw over 0–99 picks
		// row one 30% of the time; otherwise the total becomes 70 and the second row is always
		// taken.
		foreach (var item in matchedParaList) {
			int randomInt = UnityEngine.Random.Range(0, totalProb);
			if (randomInt < item.prob) {
				validItem = item;
				break;
			} else {
				totalProb -= item.prob;
			}
		}
		return validItem;
	}

}
