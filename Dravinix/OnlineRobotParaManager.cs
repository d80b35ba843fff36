using UnityEngine;
using System.Xml.Linq;
using System.Collections.Generic;

public class OnlineRobotPara {
	public int area;
	public int lowArea;
	public int highArea;
	public int lowMedal;
	public int highMedal;
	public int medalFactor;
	public int lowRobotMedal;
	public int highRobotMedal;
	public int lowExp;
	public int highExp;
	public int lowCannon;
	public int highCannon;
	public int lowMissile;
	public int highMissile;
	public List<int> planeList = new List<int>();
	public List<float> probList = new List<float>();
}

/// <summary>
/// Robots of the online match, one row per medal area: the players' medal range of the area, the
/// areas it is matched with, its medal factor, and the ranges the robots' medal, exp, weapons and
/// planes are drawn from.
/// </summary>
public class OnlineRobotParaMgr : DataMgrSingleton<OnlineRobotParaMgr> {
	private List<OnlineRobotPara> paraList = new List<OnlineRobotPara>();
	private Dravinix.RobotNameCfgData robotNames = new Dravinix.RobotNameCfgData();

	protected override void LoadConfig() {
		paraList.Clear();
		XDocument doc = XDocument.Parse(ConfigDataHelper.ReadFileContent("onlineRobotPara"));
		foreach (var elem in doc.Root.Elements()) {
			OnlineRobotPara para = new OnlineRobotPara();
			para.area = ReadInt(elem, "area");
			para.lowArea = ReadInt(elem, "lowArea");
			para.highArea = ReadInt(elem, "highArea");
			para.lowMedal = ReadInt(elem, "lowMedal");
			para.highMedal = ReadInt(elem, "highMedal");
			para.medalFactor = ReadInt(elem, "medalFactor");
			para.lowRobotMedal = ReadInt(elem, "lowRobotMedal");
			para.highRobotMedal = ReadInt(elem, "highRobotMedal");
			para.lowExp = ReadInt(elem, "lowExp");
			para.highExp = ReadInt(elem, "highExp");
			para.lowCannon = ReadInt(elem, "lowCannon");
			para.highCannon = ReadInt(elem, "highCannon");
			para.lowMissile = ReadInt(elem, "lowMissile");
			para.highMissile = ReadInt(elem, "highMissile");
			// Planes and their weights are paired by index.
			string[] planeIdPart = elem.Attribute("planeList").Value.Split(',');
			string[] probPart = elem.Attribute("probList").Value.Split(',');
			for (int i = 0; i < planeIdPart.Length; i++) {
				para.planeList.Add(int.Parse(planeIdPart[i]));
				para.probList.Add(float.Parse(probPart[i], System.Globalization.CultureInfo.InvariantCulture));
			}
			paraList.Add(para);
		}
		robotNames.LoadConfig(ConfigDataHelper.ReadFileContent(robotNames.ConfigFileName));
	}

	static int ReadInt(XElement elem, string name) {
		return int.Parse(elem.Attribute(name).Value);
	}

	public int MaxArea {
		get {
			int max = 0;
			foreach (var para in paraList) {
				max = Mathf.Max(max, para.area);
			}
			return max;
		}
	}

	/// <summary>
	/// Null when no row has this area.
	/// </summary>
	public OnlineRobotPara GetOnlineRobotPara(int area) {
		return paraList.Find(para => para.area == area);
	}

	/// <summary>
	/// The row whose medal range holds the medal; above every range, the row with the highest one.
	/// </summary>
	public OnlineRobotPara GetOnlineRobotParaWithMedal(int medal) {
		OnlineRobotPara top = null;
		foreach (var para in paraList) {
			if (medal >= para.lowMedal && medal <= para.highMedal) {
				return para;
			}
			if (top == null || para.highMedal > top.highMedal) {
				top = para;
			}
		}
		return top;
	}

	public int GetPlayerMedalArea(int medal) {
		return GetOnlineRobotParaWithMedal(medal).area;
	}

	/// <summary>
	/// 0 for an area no row has.
	/// </summary>
	public int GetMedalFactor(int area) {
		OnlineRobotPara para = GetOnlineRobotPara(area);
		return para != null ? para.medalFactor : 0;
	}

	public string GetRandomRobotName() {
		List<string> names = robotNames.AllRobotNames;
		return names != null && names.Count > 0 ? names[Random.Range(0, names.Count)] : string.Empty;
	}

	/// <summary>
	/// Avatars are numbered 1 to 41, as for a team member seen the first time.
	/// </summary>
	public string GetRandomRobotAvatar() {
		return Random.Range(1, 42).ToString();
	}
}
