/*
 * Loads the duelData XML into a table of DuelData keyed by mission id, and GetDuelData looks
 * entries up by that id. Each child element of the root becomes one entry. Its npcPlane name is
 * turned into a plane id through PlaneEtcInfoMgr, so that manager must already be able to answer
 * when LoadConfig runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class DuelDataMgr : DataMgrSingleton<DuelDataMgr>
{
    private Dictionary<int, DuelData> dataDic = new Dictionary<int, DuelData>();

    protected override void LoadConfig()
    {
        // Cleared first so that a reload replaces the table. Add below throws on a repeated id,
        // which stops the load at that element.
        dataDic.Clear();
        string txt = ConfigDataHelper.ReadFileContent("duelData");
        XDocument xDoc = XDocument.Parse(txt);
        IEnumerable<XElement> items = from r in xDoc.Root.Elements() select r;
        foreach (var x in items)
        {
            int id = int.Parse(x.Attribute("id").Value);
            string npcPlane = x.Attribute("npcPlane").Value;
            int npcLev = int.Parse(x.Attribute("npcLev").Value);
            int gameTime = int.Parse(x.Attribute("gameTime").Value);
            int goldReward = int.Parse(x.Attribute("gold").Value);
            int expReward = int.Parse(x.Attribute("exp").Value);
            // DuelData keeps the plane by id and the NPC level as its AI id; the rewards are not kept.
            DuelData data = new DuelData(DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(npcPlane).Id, npcLev, gameTime);
            dataDic.Add(id, data);
        }
    }

    public DuelData GetDuelData(int duelMissionID)
    {
        DuelData tmp = null;
        // An unknown id leaves tmp null, so callers get null instead of an exception.
        dataDic.TryGetValue(duelMissionID, out tmp);
        return tmp;
    }
}
