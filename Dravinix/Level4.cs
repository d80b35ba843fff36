/*
 * Sets up the battle scene. Awake points PageMgr at this scene's UI parent and camera. Start
 * creates the gesture recognizer, shows HUDPage and initializes the object pools for bullets,
 * missiles, smoke and decoys from Loader prefabs.
 */
using UnityEngine;
using Dravinix;
using UnityEngine.Serialization;

public class Level4 : MonoSingleton<Level4>
{
    /// <summary>
    /// Keeps inspector values saved under the old field name uiCam.
    /// </summary>
    [FormerlySerializedAs("uiCam")]
    public Camera UICam;
    public Transform UIParent;

    /// <summary>
    /// The battle is shown once the loading scene has finished its display.
    /// </summary>
    public bool LevelFullReady
    {
        get { return MonoSingletonAC<Photon.GameRoomMgr>.Inst.LoadingScnenDisplyEnd; }
    }

    /// <summary>
    /// Set by the older transition scene once it has loaded everything.
    /// </summary>
    public bool LevelFullLoaded;

    void Awake()
    {
        PageMgr.UIParent = UIParent;
        PageMgr.UICam = UICam;
    }

    void Start()
    {
        // The clone is renamed to drop the "(Clone)" suffix that Unity adds.
        GameObject obj = Instantiate<GameObject>(Loader.GameEctPrefabLoader("GestureRecognizer"));
        obj.gameObject.name = "GestureRecognizer";


        PageMgr.ShowBasePage("HUDPage");

        bool isDistributed = false;
        // Each pool is built from the prefab component its Loader method returns; only the
        // FakeBullet pool passes true as the last argument.
        Singleton<UnityObjectPool.GenericPoolManager<BulletMove>>.Inst.Init(Loader.BulletLoader(), 15, isDistributed);
        Singleton<UnityObjectPool.GenericPoolManager<FakeBullet>>.Inst.Init(Loader.FakeBulletLoader(), 0, true);
        Singleton<UnityObjectPool.GenericPoolManager<MissileTrace>>.Inst.Init(Loader.MissileTraceLoader(), 8, isDistributed);
        Singleton<UnityObjectPool.GenericPoolManager<MissileChunk>>.Inst.Init(Loader.MissileChunkLoader(), 8, isDistributed);
        Singleton<UnityObjectPool.GenericPoolManager<ColorSmoke>>.Inst.Init(Loader.ColorSmokeLoader(), 2, isDistributed);
        Singleton<UnityObjectPool.GenericPoolManager<PlaneSmokeControl>>.Inst.Init(Loader.PlaneSmokeLoader(), 1, isDistributed);
        Singleton<UnityObjectPool.GenericPoolManager<DecoyOne>>.Inst.Init(Loader.DecoyOneLoader(), 2, isDistributed);

    }
}
