/*
 * Parses the scuffleData XML config into ScuffleData entries and looks them up by id. Each child
 * of the root supplies id, npcLev, exp, gold and gameTime attributes, and its own child elements
 * list AI names through their name attribute.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
public class ScuffleDataMgr : DataMgrSingleton<ScuffleDataMgr>
{
	private List<ScuffleData> dataList = new List<ScuffleData>();

	protected override void LoadConfig()
	{
		dataList.Clear();

		string result = ConfigDataHelper.ReadFileContent("scuffleData");
		XDocument doc = XDocument.Parse(result);
		foreach (XElement xml in doc.Root.Elements())
		{
			int id = int.Parse(xml.Attribute("id").Value);
			int level = int.Parse(xml.Attribute("npcLev").Value);

			int exp = int.Parse(xml.Attribute("exp").Value);
			int gold = int.Parse(xml.Attribute("gold").Value);

			int time = int.Parse(xml.Attribute("gameTime").Value);
			//当前xml下所有节点
			List<string> ais = new List<string>();

			// AI names keep the order of the child elements.
			foreach (XElement item in xml.Elements())
			{
				string name = item.Attribute("name").Value;
				ais.Add(name);
			}
			ScuffleData data = new ScuffleData(id, level, ais, exp, gold, time);

			dataList.Add(data);
		}
	}

	public ScuffleData GetScuffleData(int scuffleID)
	{
		// Returns the first entry with the id, or null when none matches.
		return dataList.Where(item => item.Id == scuffleID).FirstOrDefault();
	}
}
