/*
 * Builds engine flames, air flow and trails under a plane model by instantiating pooled prefabs at
 * named child nodes and tinting them by the plane's Nature. Each engine call looks up the plane's
 * PlaneParameter and turns Nature into a string key. That key reads the static colour, alpha and
 * colour-animation tables, so Nature must be one of their four keys or the dictionary indexer
 * throws. Both EquipEngineInMenu and EquipEngineInBattlefield go through EquipEngine. The menu
 * version then adds PlaneEngineInMenu and scales each emitter, while ResetEngineColor retints
 * flames already attached.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 机型引擎尾焰 管理器
/// </summary>
public static class AppearanceControl
{
    private static Dictionary<string, int> sq;

    /// <summary>引擎颜色字典</summary>
    static Dictionary<string, Color> engineColor = new Dictionary<string, Color>()
    {
    {"Agility",             UIDataUtils.ConvertColor(38.6f, 85.2f, 131.3f, 90)},
    {"Defense",             UIDataUtils.ConvertColor(183.8f, 124, 68.9f, 70)},
    {"Attack",              UIDataUtils.ConvertColor(211.9f,74.6f, 51.4f, 80)},
    {"Blance",              UIDataUtils.ConvertColor(195, 108, 193, 80)},
    };

    /// <summary>引擎alpha字典</summary>
    static Dictionary<string, Vector2> engineAlpha = new Dictionary<string, Vector2>()
    {
        {"Agility",             new Vector2(40 * UIDataUtils.CX, 140 * UIDataUtils.CX)},
        {"Defense",             new Vector2(40 * UIDataUtils.CX, 140 * UIDataUtils.CX)},
        {"Attack",              new Vector2(40 * UIDataUtils.CX, 140 * UIDataUtils.CX)},
        {"Blance",              new Vector2(40 * UIDataUtils.CX, 140 * UIDataUtils.CX)},
    };

    /// <summary>引擎颜色渐变字典</summary>
    static Dictionary<string, Color[]> colorAnim = new Dictionary<string, Color[]>()
    {
    {"Agility", new Color[]     {UIDataUtils.ConvertColor(180, 180, 180, 86), UIDataUtils.ConvertColor(188, 188, 188, 115), 
                                             UIDataUtils.ConvertColor(188, 188, 188, 43), UIDataUtils.ConvertColor(188, 188, 188, 37), UIDataUtils.ConvertColor(188, 188, 188, 41)}},
    {"Defense", new Color[]     {UIDataUtils.ConvertColor(180, 180, 180, 86), UIDataUtils.ConvertColor(188, 188, 188, 115), 
                                             UIDataUtils.ConvertColor(188, 188, 188, 43), UIDataUtils.ConvertColor(188, 188, 188, 37), UIDataUtils.ConvertColor(188, 188, 188, 41)}},
    {"Attack",  new Color[]     {UIDataUtils.ConvertColor(180, 180, 180, 86), UIDataUtils.ConvertColor(188, 188, 188, 115), 
                                             UIDataUtils.ConvertColor(188, 188, 188, 43), UIDataUtils.ConvertColor(188, 188, 188, 37), UIDataUtils.ConvertColor(188, 188, 188, 41)}},
    {"Blance",  new Color[]     {UIDataUtils.ConvertColor(62, 163, 234, 86), UIDataUtils.ConvertColor(105, 167, 219, 115), 
                                             UIDataUtils.ConvertColor(188, 188, 188, 43), UIDataUtils.ConvertColor(188, 188, 188, 37), UIDataUtils.ConvertColor(188, 188, 188, 41)}},
    };

    /// <summary>菜单场景中飞机外形管理器挂在到外形节点下</summary>
    public static void EquipEngineInMenu(string planeName, Transform modelTrans)
    {
        string[] engineFlags = { "EL", "ER", "EL2", "ER2", "EM", "EM2", "ELS", "ERS" };

        // Only the x component of the parent's world scale is read, so the later size and velocity
        // scaling assumes uniform scale; with no parent, the model's own scale is used. Example: a
        // parent scale of 0.5 turns sizes 2 and 4 into 1 and 2, and a velocity of (0,0,-60) into
        // (0,0,-30).
        float globalScale;
        if (modelTrans.parent != null)
            globalScale = modelTrans.parent.lossyScale.x;
        else
            globalScale = modelTrans.lossyScale.x;

        for (int i = 0; i < engineFlags.Length; i++)
        {
            GameObject engine = EquipEngine(planeName, modelTrans, engineFlags[i]);

            // 挂到引擎节点下
            // 如果该引擎节点下 不存在引擎粒子 将返回null
            if (engine != null)
            {
                ParticleEmitter[] es = engine.GetComponentsInChildren<ParticleEmitter>();

                // Every emitter in the flame, children included, is set up in order: menu switch
                // component, tint from the Nature tables, velocity reset, then scaling last, which
                // multiplies whatever values the earlier calls left.
                for (int j = 0; j < es.Length; j++)
                {
                    // 挂上引擎根据摄像头距离控制开关组件
                    PlaneEngineInMenu pim = es[j].gameObject.AddComponent<PlaneEngineInMenu>();
                    // AddComponent runs PlaneEngineInMenu.Awake at once, which turns emission off
                    // and subscribes to events. Init must follow so the component knows which
                    // plane name to compare against.
                    pim.Init(planeName);

                    // 颜色修改
                    EngineFlame engineFlame = es[j].gameObject.GetComponent<EngineFlame>();

                    // 获取机型定位
                    PlaneParameter planeParam = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
                    // Any Nature string other than the four table keys makes the indexers below
                    // throw KeyNotFoundException.
                    string suffix = planeParam.Nature.ToString();

                    // 重新根据定位设置颜色
                    engineFlame.ResetColor(engineColor[suffix], engineAlpha[suffix]);

                    // 修改最小弹出速度
                    engineFlame.SetEmitterLocalVelocity(EngineFlame.SpeedStatus.Normal);

                    // 设置尺寸
                    es[j].minSize *= globalScale;
                    es[j].maxSize *= globalScale;

                    // 弹射速度乘以缩放系数
                    es[j].localVelocity *= globalScale;
                }
            }
        }
    }

    /// <summary>根据机型名 重置引擎节点颜色</summary>
    public static void ResetEngineColor(string planeName, Transform modelTrans)
    {
        string[] engineFlags = { "EL", "ER", "EL2", "ER2", "EM", "EM2", "ELS", "ERS" };

        for (int i = 0; i < engineFlags.Length; i++)
        {
            // Transform.Find with a plain name searches direct children only, so the engine nodes
            // must sit right under modelTrans.
            Transform engineFlag = modelTrans.Find(engineFlags[i]);

            // 如果该引擎节点下 不存在引擎粒子
            if (engineFlag == null)
                continue;

            Transform engine = engineFlag.GetChild(0);
            // Instantiated flames are named after their prefab plus "(Clone)", so clones of
            // EngineFlame, EngineFlameBig and EngineFlameSmall all pass this test.
            if (engine != null && engine.name.Contains("EngineFlame"))
            {
                PlaneParameter planeParam = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
                string suffix = planeParam.Nature.ToString();

                // Only the flame root's renderer is tinted here. Because the tint goes on the
                // shared material, every renderer using that material changes too.
                engine.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", engineColor[suffix]);
                SetParticleAnimatorColorAnimation(engine.gameObject, suffix);
            }
        }
    }

    /// <summary>
    /// 根据机型名设置引擎ParticleAnimator 颜色动画
    /// </summary>
    /// <param name="engine"></param>
    public static void SetParticleAnimatorColorAnimation(GameObject engine, string suffix)
    {
        // Only the object passed in is searched, so a ParticleAnimator on a child is not updated,
        // and an object without one is left unchanged.
        ParticleAnimator am = engine.GetComponent<ParticleAnimator>();
        if (am == null)
            return;

        // Each key's array holds five colours. Blance differs from the other three only in its
        // first two entries.
        am.colorAnimation = colorAnim[suffix];
    }

    /// <summary>战场场景中飞机外形管理器挂在到外形节点下</summary>
    public static void EquipEngineInBattlefield(string planeCode, Transform modelTrans)
    {
        //飞机外形节点下的所有引擎节点
        string[] engineFlags = { "EL", "ER", "EL2", "ER2", "EM", "EM2", "ELS", "ERS", "ELX", "ERX" };
        // The battlefield list extends the menu list with ELX and ERX. The returned flames are not
        // used here, so no scaling or menu component is applied.
        for (int i = 0; i < engineFlags.Length; i++)
        {
            EquipEngine(planeCode, modelTrans, engineFlags[i]);
        }
    }
    /// <summary>装备单个飞机引擎</summary>
    private static GameObject EquipEngine(string planeName, Transform modelTrans, string engineFlag)
    {
        Transform man = modelTrans.Find(engineFlag);

        // 如果该引擎节点下 不存在引擎粒子
        if (man == null)
        {
            return null;
        }

        // 获取机型定位
        PlaneParameter planeParam = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        string suffix = planeParam.Nature.ToString();

        GameObject engine = null;
        // Side engines (EL, ER, EL2, ER2) get the standard flame, middle engines (EM, EM2) the big
        // one, and ELS and ERS the small one. Any other flag falls to default, and the method
        // returns null.
        switch (engineFlag)
        {
            case "EL":
            case "ER":
            case "ER2":
            case "EL2":
                engine = Object.Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/OhterPrefabs/EngineFlame")) as GameObject;
                break;
            case "EM":
            case "EM2":
                engine = Object.Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/OhterPrefabs/EngineFlameBig")) as GameObject;
                break;
            case "ELS":
            case "ERS":
                engine = Object.Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/OhterPrefabs/EngineFlameSmall")) as GameObject;
                break;
            default:
                break;
        }

        if (engine == null)
        {
            return null;
        }

        // Assigning transform.parent keeps the world pose, so local position and rotation are
        // reset afterwards to put the flame exactly on the node. Vector2.zero converts implicitly
        // to Vector3.zero.
        engine.transform.parent = man;
        engine.transform.localPosition= Vector2.zero;
        engine.transform.localRotation = Quaternion.identity;

            // Alpha is the same pair for every key: 40 and 140, each multiplied by UIDataUtils.CX.
            Color color = engineColor[suffix];
            Vector2 alpha = engineAlpha[suffix];
            Renderer[] renderers = engine.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                // Each renderer in the flame gets the tint on its shared material, and those
                // carrying an EngineFlame also get ResetColor with the same colour and alpha.
                renderers[i].sharedMaterial.SetColor("_TintColor", color);
                EngineFlame ef = renderers[i].gameObject.GetComponent<EngineFlame>();
                if (ef != null)
                {
                    ef.ResetColor(color, alpha);
                }
            }

        // 设置ParticleAnimator 色彩渐变动画
        SetParticleAnimatorColorAnimation(engine, suffix);

        return engine;
    }

    /// <summary>
    /// 装备空气流动画
    /// </summary>
    /// <param name="parentTrans"></param>
    public static void EquipAirFlow(Transform parentTrans)
    {
        // A new air-flow object is created on every call and placed at the parent's origin with
        // its rotation, so calling twice adds two flows.
        GameObject flow = Object.Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/OhterPrefabs/AirFlow")) as GameObject;
        flow.transform.parent = parentTrans;
        flow.transform.localPosition = Vector3.zero;
        flow.transform.localRotation = Quaternion.identity;
    }

    /// <summary>装备机型尾巴拖点效果</summary>
    public static void EquipTrail(Transform modelTrans)
    {
        string[] trailFlags = { "TL", "TR"};
        for (int i = 0; i < trailFlags.Length; i++)
        {
            EquipTrail(modelTrans, trailFlags[i]);
        }
    }
    private static void EquipTrail(Transform modelTrans, string trailFlag)
    {
        // The trail is instantiated before its node is looked up, then parented and zeroed the
        // same way as the engine flames.
        GameObject trail = Object.Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/OhterPrefabs/Trail")) as GameObject;
        Transform target = modelTrans.Find(trailFlag);   
        trail.transform.parent = target;
        trail.transform.localPosition = Vector3.zero;
        trail.transform.localRotation = Quaternion.identity;
    }
}
