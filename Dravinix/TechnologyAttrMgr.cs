/*
 * Holds per-technology parameter tables read from the "technologyAttr" XML config. LoadConfig
 * walks three element levels below the root. Each technology element is named after a
 * TechnologyType member and carries an id attribute; each child names a TechParaType; each element
 * below that carries one attr value per upgrade level, in document order. The results are
 * TechnologyAttr objects owning TechnologyPara lists, looked up by type or ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class TechnologyAttr
{
    int id;
    TechnologyType techType;
    List<TechnologyPara> dataList;

    /// <summary>
    /// Keeps the given list by reference, and the DataList getter returns that same list.
    /// </summary>
    public TechnologyAttr(int id, TechnologyType techType, List<TechnologyPara> dataList)
    {
        this.id = id;
        this.techType = techType;
        this.dataList = dataList;
    }

    public int Id
    {
        get
        {
            return id;
        }
    }

    public TechnologyType TechType
    {
        get
        {
            return techType;
        }
    }

    public List<TechnologyPara> DataList
    {
        get
        {
            return dataList;
        }
    }

    public override string ToString()
    {
        return string.Format("[TechnologyAttr: id={0}, techType={1}, dataList={2}]", id, techType, MiniJSON.Json.Serialize(dataList));
    }
}

public class TechnologyAttrMgr : DataMgrSingleton<TechnologyAttrMgr>
{
    private List<TechnologyAttr> dataList = new List<TechnologyAttr>();

    public TechnologyAttrMgr()
    {
    }

    protected override void LoadConfig()
    {
        dataList.Clear();

        string text = ConfigDataHelper.ReadFileContent("technologyAttr");
        var root = XDocument.Parse(text);

        foreach (var techNode in root.Root.Elements())
        {
            // Enum.Parse is case sensitive here and throws on a name that is not an enum member,
            // so element names must match exactly.
            TechnologyType techType = (TechnologyType)Enum.Parse(typeof(TechnologyType), techNode.Name.ToString());
            var paraList = new List<TechnologyPara>();
            int id = int.Parse(techNode.Attribute("id").Value);

            foreach (var paraTypeNode in techNode.Elements())
            {
                TechParaType paraType = (TechParaType)Enum.Parse(typeof(TechParaType), paraTypeNode.Name.ToString());
                var attrList = new List<float>();
                foreach (var paraNode in paraTypeNode.Elements())
                {
                    // The n-th element becomes the value for level n, as read later by
                    // TechnologyPara.GetAttr.
                    float attr = PlaneParameterMgr.ParseFloat(paraNode.Attribute("attr").Value);
                    attrList.Add(attr);
                }

                var techPara = new TechnologyPara(paraType, attrList);
                paraList.Add(techPara);
            }

            var techAttr = new TechnologyAttr(id, techType, paraList);
            dataList.Add(techAttr);
        }
    }

    /// <summary>
    /// Returns the first match in load order, or null when there is none.
    /// </summary>
    public TechnologyAttr GetTechnologyAttr(TechnologyType techType)
    {
        return dataList.Where(item => item.TechType == techType).FirstOrDefault();
    }

    public TechnologyAttr GetTechnologyAttr(int techId)
    {
        return dataList.Where(item => item.Id == techId).FirstOrDefault();
    }
}
