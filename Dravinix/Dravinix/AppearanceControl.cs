using System.Collections.Generic;

namespace Dravinix
{
    using UnityEngine;

    public static class AppearanceControl
    {
        private readonly static AppearanceData AppearanceData;
        private readonly static int TintColorId;

        #region 特殊外观
        private static Dictionary<int, string> SpecialWingAirflowDic = new Dictionary<int, string>()
        {
            { 417, "WingAirflow_H20"},//H20
            { 101, "WingAirflow_J7"},//J7
            { 118, "WingAirflow_J7"},//J7-CIK
            { 309, "WingAirflow_X31"},
            { 304, "WingAirflow_F16XL"},//F16XL
            { 214, "WingAirflow_B2A"},//B2A
        };

        private static Dictionary<int, string> specialEngineDic = new Dictionary<int, string>()
        {
            { 213, "EngineFlameV5_Attack_F117" },//F117
            { 214, "EngineFlameV5_Attack_B2A" },//B2A
            { 301, "EngineFlameV5_Attack_F22" },//F22
            { 310, "EngineFlameV5_Agility_SR71" },//SR71
            { 401, "EngineFlameV5_Attack_YF23" },//YF23
            { 409, "EngineFlameV5_Agility_F22" },//F-36
            { 411, "EngineFlameV5_Attack_SR72" },//SR72
            { 412, "EngineFlameV5_Attack_FY37" },//FY-37
            { 413, "EngineFlameV5_Attack_F22" },//F-22J
            { 416, "EngineFlameV5_Agility_F22" },//ZERO
            { 417, "EngineFlameV5_Attack_H20" },//H20
        };
        #endregion

        static AppearanceControl()
        {
            AppearanceData = Loader.ScriptableConfigLoader<AppearanceData>("AppearanceData");

            TintColorId = Shader.PropertyToID("_TintColor");
        }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        public static GameObject EquipAirFlow(Transform parentTrans)
    {
        GameObject airFlow = GameObject.Instantiate(Loader.GameEctPrefabLoader("AirFlow"), parentTrans, true) as GameObject;

        airFlow.transform.localPosition = Vector3.zero;
        airFlow.transform.localRotation = Quaternion.identity;

        return airFlow;
    }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        public static List<TrailRender> EquipTrail(Transform modelTrans, bool isPlayer)
    {
        var result = new List<TrailRender>();

        var trailFlags = new string[] { "TL", "TR" };

        foreach (var trailFlag in trailFlags)
            result.Add(EquipTrail(modelTrans, trailFlag, isPlayer));

        return result;
    }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        private static TrailRender EquipTrail(Transform modelTrans, string trailFlag, bool isPlayer)
    {
        var trail = modelTrans.Find(trailFlag);

        GameObject trailObj = GameObject.Instantiate(Loader.GameEctPrefabLoader("Trail"), trail, true) as GameObject;

        trailObj.transform.localPosition = Vector3.zero;
        trailObj.transform.localRotation = Quaternion.identity;

        TrailRender trailRender = trailObj.GetComponent<TrailRender>();
        trailRender.Init(isPlayer);

        return trailRender;
    }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        public static void EquipWingAirflow(int planeId, Transform modelTrans)
    {
            var airflowFlags = new string[] { "WAL", "WAR" };

            string airflowName = string.Empty;
            if (!SpecialWingAirflowDic.TryGetValue(planeId, out airflowName))
                airflowName = "WingAirflow";

            foreach (var airflowFlag in airflowFlags)
            {
                var airflowExpandTrans = modelTrans.Find(airflowFlag);
                if(airflowExpandTrans != null)
                {
                    var airflowTrans = GameObject.Instantiate(Loader.GameEctPrefabLoader(airflowName), airflowExpandTrans, true) as GameObject;
                    var localScale = airflowTrans.transform.localScale;
                    localScale.x *= airflowExpandTrans.localScale.x;
                    localScale.y *= airflowExpandTrans.localScale.y;
                    localScale.z *= airflowExpandTrans.localScale.z;
                    airflowTrans.transform.localScale = localScale;
                    airflowTrans.transform.localPosition = Vector3.zero;
                    airflowTrans.transform.localRotation = Quaternion.identity;
                }
            }
    }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        public static SonicBoom EquipSonicBoombEffect(Transform parentTrans)
    {
        GameObject sonicBoom = GameObject.Instantiate(Loader.GameEctPrefabLoader("SonicBoom"), parentTrans, true) as GameObject;

        sonicBoom.transform.localPosition = Vector3.zero;
        sonicBoom.transform.localRotation = Quaternion.identity;

        return sonicBoom.GetComponent<SonicBoom>();
    }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        public static void EquipEngineInMenu(int planeId, Transform modelTrans)
    {
        string[] engineFlags;
            engineFlags = new string[] { "EL", "ER", "EL2", "ER2", "EM", "EM2", "ELS", "ERS" };

            foreach (var engineFlag in engineFlags)
        {
            GameObject trail = EquipEngine(planeId, modelTrans, engineFlag);
            if (trail != null)
                trail.SetActive(ProfileMgr.PlaneProfile.ContainsPlane(planeId));
        }
    }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        public static void ActiveEngineInMenu(Transform modelTrans, bool active)
    {
        var engineFlams = modelTrans.GetComponentsInChildren<IEngineFlame>(true);

        foreach (var engineFlam in engineFlams)
            ((Component)engineFlam).gameObject.SetActive(active);
    }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        public static List<GameObject> EquipEngineInBattlefield(int planeId, Transform modelTrans)
    {
        List<GameObject> result = new List<GameObject>();

        string[] engineFlags;
            engineFlags = new string[] { "EL", "ER", "EL2", "ER2", "EM", "EM2", "ELS", "ERS", "ELX", "ERX"};

            foreach (var engineFlag in engineFlags)
        {
            GameObject trail = EquipEngine(planeId, modelTrans, engineFlag);
            if (trail != null)
                result.Add(trail);
        }

        return result;
    }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        private static GameObject EquipEngine(int planeId, Transform modelTrans, string engineFlag)
    {
        var trail = modelTrans.Find(engineFlag);
        if (trail == null)
            return null;

        var planeParameter = CfgDataCollection.GetPlaneParameterCfgData(true).GetPlaneParameter(planeId);
        string nature = planeParameter != null ? planeParameter.Nature.ToString() : "Agility";

        string flameObjName = null;
        if(specialEngineDic.ContainsKey(planeId))
        {
            flameObjName = specialEngineDic[planeId];
        }
        else
        {
            flameObjName = "EngineFlameV5_" + nature;
        }

        GameObject flameObj = GameObject.Instantiate(Loader.GameEctPrefabLoader(flameObjName));

        flameObj.transform.parent = trail;
        flameObj.transform.localRotation = Quaternion.identity;

        flameObj.transform.localPosition = CfgDataCollection.GetPlaneMiscCfgData(true).GetPlaneEngineFlamePosition(planeId);

        Vector3 scale = CfgDataCollection.GetPlaneMiscCfgData(true).GetPlaneEngineFlameScale(planeId);
        Vector3 localScale = trail.localScale;
        localScale.x *= scale.x;
        localScale.y *= scale.y;
        localScale.z *= scale.z;
        trail.localScale = localScale;

        flameObj.transform.localScale = Vector3.one;

        return flameObj;
    }
    }

}
