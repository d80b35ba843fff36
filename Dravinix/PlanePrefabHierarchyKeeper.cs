/*
 * Binds the named attachment points of a plane prefab. OnValidate finds the child transforms,
 * creates any missing Flag, WAL, WAR or SO children at identity, and resets the smoke and missile
 * points. It scales missile mounts per prefab name and collects the engine-flame points. SetUp
 * loads the body and glass materials for a coat. SetMissile parents a pair of missile objects to
 * the mount pair that matches the weapon type. Outside battle, OnDestroy unparents whatever hangs
 * from the mounts, unless the application is quitting.
 */
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public abstract class PlanePrefabHierarchyKeeper : MonoBehaviour
{
    public Transform TL;
    public Transform TR;
    public Transform Wheel;
    public Transform SO;
    public Transform SO2;
    public Transform WAL;
    public Transform WAR;
    public Transform SP;
    public Transform Flag;
    /// <summary>
    /// Index 0 holds the ML0/MR0 mounts and index 1 the ML1/MR1 mounts. SetMissile picks one of the
    /// two pairs.
    /// </summary>
    public Transform[] LeftMissiles = new Transform[2];
    public Transform[] RightMissiles = new Transform[2];
    public List<Transform> EngineFlames;
    public PlaneMaterialLoader PlaneMaterialLoader;

    public Transform CannonGun;
    public Transform CannonGun2;

    /// <summary>
    /// Set in Awake and OnApplicationQuit. OnDestroy reads both to decide whether to detach the
    /// mounted missiles.
    /// </summary>
    private bool _isInBattlefield;
    private bool _appQuit;

    public void SetUp(int planeId, int coatId,bool inHangar, bool highQualityTexture, bool showPolit, bool combineMesh)
    {
        // Coat 0 means the plane's default coat: plane 12 maps to coat 1200.
        if (coatId == 0)
        {
            coatId = planeId * 100;
        }
        if (PlaneMaterialLoader != null)
        {
            string materialName = CfgDataCollection.GetPlaneMiscCfgData().GetPlaneMaterialName(coatId);
            PlaneMaterialLoader.Load(materialName, highQualityTexture, showPolit, combineMesh);

            // The glass material name is derived from the body material name with a "_Glass"
            // suffix.
            string glassName = materialName + "_Glass";
            PlaneMaterialLoader.LoadGlass(glassName, inHangar);
        }
    }

    protected virtual void OnValidate()
    {
        // The value array gives the local scale of mount pair 0 and pair 1, matched on the
        // GameObject name. For example, an object named "SR71" gets 0.7 on pair 0 and 0.5 on pair
        // 1. Names not listed keep a scale of 1.
        Dictionary<string, float[]> missileScale = new Dictionary<string, float[]>()
        {
            {"F2201", new [] {0.9f, 0.9f}},
            {"H20", new [] {0.7f, 0.7f}},
            {"YF-23", new [] {0.8f, 0.8f}},
            {"J5", new [] {1f, 0.9f}},
            {"F35", new [] {0.8f, 0.8f}},
            {"SR71", new [] {0.7f, 0.5f}},
            {"F22-2", new [] {0.9f, 0.9f}},
            {"Q5", new [] {1f, 0.9f}},
            {"F35K", new [] {0.75f, 0.75f}},
            {"SR72", new [] {0.7f, 0.5f}},
            {"J20K", new [] {0.7f, 0.7f}},
            {"F22", new [] {0.9f, 0.9f}},
            {"F22K", new [] {0.9f, 0.9f}},
            {"MIG19", new [] {1f, 0.9f}},
            {"B2A", new [] {0.5f, 0.5f}},


        };
        TL = transform.Find("TL");
        TR = transform.Find("TR");
        SP = transform.Find("SP");

        Flag = transform.Find("Flag");
        // Flag, WAL, WAR and SO are created as identity children when missing, but only while
        // gameObject.scene.name is not null.
        if (Flag == null)
        {
            if(gameObject.scene.name != null){ 
                Flag = new GameObject("Flag").transform;
                Flag.parent = transform;
                Flag.localPosition = Vector3.zero;
                Flag.localRotation = Quaternion.identity;
                Flag.localScale = Vector3.one;
            }
        }
        WAL = transform.Find("WAL");
        if (WAL == null)
        {
            if(gameObject.scene.name != null){ 
                WAL = new GameObject("WAL").transform;
                WAL.parent = transform;
                WAL.localPosition = Vector3.zero;
                WAL.localRotation = Quaternion.identity;
                WAL.localScale = Vector3.one;
            }
        }
        WAR = transform.Find("WAR");
        if (WAR == null)
        {
            if(gameObject.scene.name != null){ 
                WAR = new GameObject("WAR").transform;
                WAR.parent = transform;
                WAR.localPosition = Vector3.zero;
                WAR.localRotation = Quaternion.identity;
                WAR.localScale = Vector3.one;
            }
        }
        SO = transform.Find("SO");
        if (SO == null)
        {
            if(gameObject.scene.name != null){ 
                SO = new GameObject("SO").transform;
                SO.parent = transform;
                SO.localPosition = Vector3.zero;
                SO.localRotation = Quaternion.identity;
                SO.localScale = Vector3.one;
            }
        }
        // SO2 is only looked up, never created, so it may stay null. The player keeper then skips
        // the second sonic boom.
        SO2 = transform.Find("SO2");
        // Without both TL and TR, validation stops here. The missile mounts, the engine flames and
        // PlaneMaterialLoader are then left as they were.
        if ((TL == null) || (TR == null))
        {
            Debug.LogError(gameObject.name + " 拉烟点有问题", gameObject);
            return;
        }
        TL.localScale = Vector3.one;
        TR.localScale = Vector3.one;
        TL.localRotation = Quaternion.identity;
        TR.localRotation = Quaternion.identity;

        float[] scale = new[] { 1f, 1f };
        if (missileScale.ContainsKey(gameObject.name))
            scale = missileScale[gameObject.name];
        
        // 加载导弹挂载点
        for (int i = 0; i < 2; ++i)
        {
            LeftMissiles[i] = transform.Find("ML" + i);
            RightMissiles[i] = transform.Find("MR" + i);
            // Mount pair 0 is required, and a missing one ends validation. Pair 1 is optional and
            // a missing side is just skipped.
            if(i == 0)
            {
                if ((LeftMissiles[i] == null) || (RightMissiles[i] == null))
                {
                    Debug.LogError(gameObject.name + " 导弹位置有问题", gameObject);
                    return;
                }
            }
            if (LeftMissiles[i] != null)
            {
                LeftMissiles[i].localScale = Vector3.one * scale[i];
                LeftMissiles[i].localRotation = Quaternion.identity;
            }
            if (RightMissiles[i] != null)
            {
                RightMissiles[i].localScale = Vector3.one * scale[i];
                RightMissiles[i].localRotation = Quaternion.identity;
            }
            
        }

        // 加载尾焰
        EngineFlames = new List<Transform>();
        // EngineFlames keeps this order, limited to the names found on the prefab.
        var flameStr = new[] { "EL", "ER","EL2","ER2", "EM", "EM2",  "ELS", "ERS" };
        foreach (var str in flameStr)
        {
            var flame = transform.Find(str);
            if (flame != null)
            {
                EngineFlames.Add(flame);
            }
        }

        // Found last, so this lookup does not run when an earlier check returns.
        PlaneMaterialLoader = GetComponentInChildren<PlaneMaterialLoader>();
    }

    /// <summary>
    /// 设置飞机的导弹
    /// </summary>
    public void SetMissile(int id, GameObject[] missiles)
    {
        Dravinix.WeaponAttr itemAttr = CfgDataCollection.GetWeaponAttrCfgData().GetWeaponAttr(id);

        Transform leftMissle;
        Transform rightMissle;
        // Weapons of type Missile use mount pair 0. Every other weapon type uses pair 1.
        if (itemAttr.WType == Dravinix.WeaponType.Missile)
        {
            leftMissle = LeftMissiles[0];
            rightMissle = RightMissiles[0];

        }
        else
        {
            leftMissle = LeftMissiles[1];
            rightMissle = RightMissiles[1];
        }
        // Both mounts of the chosen pair must exist. Otherwise both missile objects are hidden.
        // The missiles array needs at least two entries in either case.
        if (leftMissle != null && rightMissle != null)
        {
            missiles[0].SetActive(true);
            missiles[1].SetActive(true);
            missiles[0].transform.SetParent(leftMissle);
            missiles[1].transform.SetParent(rightMissle);
            // The ratio comes from this object's own x scale. For example, a plane scaled 2 gives
            // the missiles a local scale of 0.5.
            var ratio = 1.0f / transform.localScale.x;
            // The chained assignment sets both localPosition and localEulerAngles to zero.
            missiles[0].transform.localPosition = missiles[0].transform.localEulerAngles = Vector3.zero;
            missiles[0].transform.localScale = Vector3.one * ratio;
            missiles[1].transform.localPosition = missiles[1].transform.localEulerAngles = Vector3.zero;
            missiles[1].transform.localScale = Vector3.one * ratio;
        }
        else
        {
            missiles[0].SetActive(false);
            missiles[1].SetActive(false);
        }
    }

    void Awake()
    {
        // Whether a BattleManager exists is recorded once, at Awake, and OnDestroy uses that
        // answer.
        if (BattleManager.Exist())
        {
            _isInBattlefield = true;
        }
    }

    void OnDestroy()
    {
        // Only outside battle and not during application quit, the mounts detach their children so
        // the missile objects are no longer parented to this plane.
        if (!_appQuit && !_isInBattlefield)
        {
            if (LeftMissiles[0] != null) LeftMissiles[0].DetachChildren();
            if (LeftMissiles[1] != null) LeftMissiles[1].DetachChildren();
            if (RightMissiles[0] != null) RightMissiles[0].DetachChildren();
            if (RightMissiles[1] != null) RightMissiles[1].DetachChildren();
        }
    }
    void OnApplicationQuit()
    {
        // Unity calls OnApplicationQuit before objects are destroyed on exit, so the flag is
        // already set when OnDestroy runs.
        _appQuit = true;
    }

    [InspectorButton]
    public void LoadMaterial()
    {
        // Loads the material named after this GameObject. It throws if PlaneMaterialLoader was not
        // found.
        PlaneMaterialLoader.Load(gameObject.name, true, true);
    }
}
