/*
 * Loads the terrainCloudParam config into one TerrainCloudParam per map name and answers attribute
 * and color lookups by map name. The config is a JSON object whose values are themselves JSON
 * text, so each is deserialized a second time before its attribute names become TerrainCloudAttr
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using MyDebug;
using MiniJSON;

//地图云参数管理类
public class TerrainCloudParamMgr : DataMgrSingleton<TerrainCloudParamMgr> {
    //该字典保存所有地图的云参数类
    private Dictionary<string, TerrainCloudParam> cloudParamDic = new Dictionary<string, TerrainCloudParam>();

    //加载时调用
    protected override void LoadConfig()
    {
        // Cleared first so a reload replaces every map instead of making Add fail on names already
        // present.
        cloudParamDic.Clear();
        string str = ConfigDataHelper.ReadFileContent("terrainCloudParam");
        var obj = Json.Deserialize(str);
        Dictionary<string, object> objDic = obj as Dictionary<string, object>;
        if (objDic == null)
        {
            MyDebug.Debug.LogError("param is not exist!!!!");
            return;
        }
        //遍历每个地图
        foreach (KeyValuePair<string, object> dicItem in objDic)
        {
            string terrainName = dicItem.Key;
            //云属性保存的属性字典
            Dictionary<TerrainCloudAttr, string> attrDic = new Dictionary<TerrainCloudAttr, string>();
            //地图参数字典
            Dictionary<string, object> paramDic = Json.Deserialize(dicItem.Value.ToString()) as Dictionary<string, object>;
            // A map whose value text is not a JSON object is logged and skipped; the other maps
            // still load.
            if (paramDic == null)
            {
                MyDebug.Debug.LogError(terrainName + " param is not exist!!!");
                continue;
            }
            // Attribute names must match TerrainCloudAttr members exactly; an unknown name throws
            // from Enum.Parse and stops the rest of the load.
            foreach(KeyValuePair<string, object> attrItem in paramDic)
            {
                //获得属性枚举
                TerrainCloudAttr attr = (TerrainCloudAttr)System.Enum.Parse(typeof(TerrainCloudAttr), attrItem.Key);
                //获得属性值的字符串形式
                attrDic.Add(attr, attrItem.Value.ToString());
            }
            //用属性字典创建cloudParam并加入到对应地图名字的字典
            TerrainCloudParam cloudParam = new TerrainCloudParam(attrDic);
            cloudParamDic.Add(terrainName, cloudParam);
        }
    }

    //外部调用 参数为  地图名  云属性  返回该属性的属性字典
    public Dictionary<string, Vector3> getAttrDic(string terrain, TerrainCloudAttr attrtype)
    {
        if(cloudParamDic.ContainsKey(terrain))
        {
            return cloudParamDic[terrain].getAttrList(attrtype);
        }

        // Unknown maps log an error and return null, while getCloudColor falls back to white.
        MyDebug.Debug.LogError(terrain + " param is not exist!!!");
        return null;
    }

    //外部调用 参数为  地图名  返回该地图的三层粒子颜色
    public Color getCloudColor(string terrain)
    {
        if(cloudParamDic.ContainsKey(terrain))
        {
            return cloudParamDic[terrain].getCloudColor();
        } 

        MyDebug.Debug.LogError(terrain + " cloud color is not exist!!!");
        return Color.white;
    }
}
