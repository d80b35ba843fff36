/*
 * Lays out the child cloud objects and picks a cloud colour from per-terrain parameters, looked up
 * by the terrain name held in the pre-game info. Awake sets the colour early, and Start places the
 * clouds and then reads the colour again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudManager : MonoBehaviour
{
    private Transform myTransform;

    public Color cloudColor = Color.white;

    private void Awake() {
        myTransform = this.transform;
        cloudColor = DataMgrSingleton<TerrainCloudParamMgr>.Inst.getCloudColor(MonoSingleton<BeforeGameInfo>.inst.TerrainName.ToString());
    }

    private void Start()
    {
        string terrainName = MonoSingleton<BeforeGameInfo>.inst.TerrainName.ToString();
        Dictionary<string, Vector3> positionDic = DataMgrSingleton<TerrainCloudParamMgr>.Inst.getAttrDic(terrainName, TerrainCloudAttr.positionAttr);
        Dictionary<string, Vector3> scaleDic = DataMgrSingleton<TerrainCloudParamMgr>.Inst.getAttrDic(terrainName, TerrainCloudAttr.scaleAttr);
        // When either table is missing for this terrain, the children keep their authored
        // transforms. Otherwise child i reads the key i.ToString(), so the third child uses "2",
        // and every child index must be present in both tables or the dictionary indexer throws.
        if (positionDic != null && scaleDic != null) {
            for (int i = 0; i < myTransform.childCount; i++) {
                Transform cloud = myTransform.GetChild(i);
                string indexStr = i.ToString();
                cloud.localPosition = positionDic[indexStr];
                cloud.localScale = scaleDic[indexStr];
            }
        }

        cloudColor = DataMgrSingleton<TerrainCloudParamMgr>.Inst.getCloudColor(terrainName);
    }
}
