/*
 * Loads prefabs from Resources by name and keeps an ObjectPool for each, for other code to spawn
 * from and return objects to. Start stores the transform and waits frame by frame until
 * ObbManager.ObbLoaded is true. It then fills Prefabs from the static name-to-path table and
 * builds the standard pools, in that order, because building a pool reads its prefab entry.
 * CreatePoolInBattle adds four further pools and ReleasePoolInBattle drops them, while
 * UnspawnObjectPoolWhenLeaveBattlefield recalls active explosion effects. Release sets both
 * dictionaries to null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyDebug;

/// <summary>
/// 对象池管理器 V2.0
/// 在场景里挂载该脚本, 并将需要缓存的物体拖拽到 Pools 属性内存进去
/// 
/// V2.0 新功能:
/// 可以换场景加载
/// </summary>
public class PoolManager : MonoSingleton<PoolManager>
{
    #region Variable

    /// <summary>
    /// 服务器和客户端需要确认的PoolName必须一致
    /// </summary>
    private static Dictionary<string, string> poolResourcePathDic = new Dictionary<string, string>
    {
        { "MissilePool", "Prefabs/ExplosionPrefabs/MissileTrace" },
        { "MissilePoolPvpAI", "Prefabs/ExplosionPrefabs/MissileTrace" },

        { "FlameTracerPool", "Prefabs/ExplosionPrefabs/FlameTracer" },
        { "CannonPool", "Prefabs/ExplosionPrefabs/InstantBullet" },
        { "BigExplosionPool", "Prefabs/ExplosionPrefabs/BigExplosion" },//飞机大爆炸，相当于近炸的概念
        { "BigExplosionPlayerPool", "Prefabs/ExplosionPrefabs/BigExplosionPlayer" },//玩家飞机大爆炸，相当于近炸的概念
        { "MissileExplosionPoolShortPool", "Prefabs/ExplosionPrefabs/MissileExplosionShort" },//导弹打中目标爆炸，该爆炸没有抖动镜头
        { "MissileExplosionLongPool", "Prefabs/ExplosionPrefabs/MissileExplosionLong" },//导弹打中目标爆炸，该爆炸有抖动镜头
        { "MissileToTerrainExplosionPool", "Prefabs/ExplosionPrefabs/MissileToTerrainExplosion" },//飞机导弹扔到地上巨大爆炸

        { "CannonExplosionPool", "Prefabs/ExplosionPrefabs/CannonExplosion" },//飞机炮弹在空中爆炸
        { "CannonToTerrainExplosionPool", "Prefabs/ExplosionPrefabs/CannonToTerrainExplosion" },//飞机炮弹打中地形导致爆炸
        { "CannonToWaterExplosionPool", "Prefabs/ExplosionPrefabs/CannonToWaterExplosion" },//飞机炮弹打中水面导致爆炸

        { "DamageSmokePool", "Prefabs/ExplosionPrefabs/DamageSmoke" },//飞机伤害冒黑烟
        { "GroundUnitExplosionPool", "Prefabs/ExplosionPrefabs/GroundUnitExplosion" },//地面兵种爆炸
        { "MissileToWaterPool", "Prefabs/ExplosionPrefabs/MissileToWaterExplosion" },//飞机导弹进入水中
        { "PlaneFireFollow", "Prefabs/ExplosionPrefabs/PlaneFireFollow" },//飞机起火粒子效果
        { "PlaneSmoke", "Prefabs/ExplosionPrefabs/PlaneSmoke" },//飞机冒烟
        { "FakeBulletPool", "Prefabs/ExplosionPrefabs/FakeBullet" },
        { "ChunkPool", "Prefabs/ExplosionPrefabs/MissileChunk" },

        //动态创建的对象池---------开始
        { "TargetRectPool", "Prefabs/MenuPrefabs_HD/TargetRect" },
        { "ShipTargetRectPool", "Prefabs/MenuPrefabs_HD/ShipTargetRect" },
        { "MissileArrowRadarPool", "Prefabs/MenuPrefabs_HD/MissileArrowRadar" },
        { "ArrowRadarPool", "Prefabs/MenuPrefabs_HD/ArrowRadar" },
        //动态创建的对象池---------结束
    };

    /// <summary>
    /// 存储实例化的每一个prefab的GameObject
    /// </summary>
    public Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// 存储的要初始化的对象池
    /// </summary>
    public Dictionary<string, ObjectPool> Pools = new Dictionary<string, ObjectPool>();
    #endregion Variable


    #region Function

    /// <summary>
    /// Static copy of this object's transform, assigned at the top of Start, so Trans reads null
    /// until Start has run.
    /// </summary>
    static Transform trans = null;
    public static Transform Trans
    {
        get
        {
            return trans;
        }
    }

    /// <summary>
    /// Start runs as a coroutine that Unity resumes after each yield, so the pools appear on the
    /// first frame where ObbLoaded is true. Before that, Spawn returns null and direct Pools
    /// lookups throw.
    /// </summary>
    IEnumerator Start()
    {
        trans = gameObject.transform;

        while (!ObbManager.ObbLoaded)
        {
            yield return null;
        }

        // Prefabs must be filled before CreatePool, because CreateObjectPool reads
        // Prefabs[poolName] for every pool it builds.
        LoadPrefabs();
        CreatePool();
    }

    void LoadPrefabs()
    {
        #region Pools
        // Each name here must be a key of poolResourcePathDic, or it only logs an error and gets
        // no prefab. The four battle UI names are left out and are loaded by CreatePoolInBattle
        // instead.
        List<string> srcList = new List<string>
        {
            "MissilePool",
            "MissilePoolPvpAI",

            "FlameTracerPool",
            "CannonPool",
            
            "BigExplosionPool",
            "BigExplosionPlayerPool",
            "MissileExplosionPoolShortPool",
            "MissileExplosionLongPool",
            "MissileToTerrainExplosionPool",
            "CannonExplosionPool",
            "CannonToTerrainExplosionPool",
            "CannonToWaterExplosionPool",
            "DamageSmokePool",
            "GroundUnitExplosionPool",
            "MissileToWaterPool",
            "PlaneFireFollow",
            "PlaneSmoke",
            "FakeBulletPool",
            "ChunkPool",
        };

        foreach (var poolName in srcList)
        {
            LoadPoolOriginPrefabResource(poolName);
        }



        #endregion Pools
    }

    /// <summary>
    /// 切换场景时重新加载prefab用
    /// </summary>
    /// <param name="poolName"></param>
    void LoadPoolOriginPrefabResource(string poolName)
    {
        // Names already present are skipped, so a second load keeps the existing prefab instead of
        // calling Resources.Load again.
        if (Prefabs.ContainsKey(poolName))
            return;

        if (poolResourcePathDic.ContainsKey(poolName))
        {
            string path = poolResourcePathDic[poolName];

            // Resources.Load returns null when no GameObject is found at the path. That null is
            // still stored, so the name counts as loaded afterwards.
            GameObject prefabResource = Resources.Load(path, typeof(GameObject)) as GameObject;
            Prefabs[poolName] = prefabResource;
        }
        else
        {
            MyDebug.Debug.LogError(poolName + " refab 资源路径未配置.");
        }
    }



    /// <summary>
    /// 生成缓冲池
    /// </summary>
    public void CreatePool()
    {
        // Clearing removes the existing pool entries without calling DestroyAll on them. Each call
        // below then adds a fresh pool, since CreateObjectPool skips only names still present.
        Pools.Clear();
        #region Pools
        //======================================================
        // ========== 生成标准的各种缓冲池
        //飞机导弹
        CreateObjectPool("MissilePool", 16, 5, true);
        // Arguments are name, total capacity, instances created up front and the persistent flag:
        // here 8 slots, with 4 instantiated immediately.
        CreateObjectPool("MissilePoolPvpAI", 8, 4, true);

        CreateObjectPool("ChunkPool", 8, 5, true);

        CreateObjectPool("FlameTracerPool", 5, 5, true);

        // CannonPool and FakeBulletPool get the largest up-front counts, 13 of 15.
        CreateObjectPool("CannonPool", 15, 13, true);

        //飞机的大爆炸效果
        CreateObjectPool("BigExplosionPool", 2, 2, true);
        CreateObjectPool("BigExplosionPlayerPool", 2, 2, true);
        CreateObjectPool("MissileExplosionPoolShortPool", 5, 2, true);
        CreateObjectPool("MissileExplosionLongPool", 5, 2, true);
        CreateObjectPool("MissileToTerrainExplosionPool", 10, 2, true);

        //飞机的击中地面效果
        CreateObjectPool("CannonExplosionPool", 10, 3, true);
        CreateObjectPool("CannonToTerrainExplosionPool", 10, 5, true);
        CreateObjectPool("CannonToWaterExplosionPool", 15, 5, true);

        //飞机导弹击中水面的爆炸
        CreateObjectPool("MissileToWaterPool", 10, 5, true);

        //飞机受伤冒黑烟
        CreateObjectPool("DamageSmokePool", 4, 4, true);

        //地面兵种爆炸
        CreateObjectPool("GroundUnitExplosionPool", 10, 5, true);

        //飞机起火
        CreateObjectPool("PlaneFireFollow", 2, 2, true);

        //飞机冒烟
        CreateObjectPool("PlaneSmoke", 4, 4, true);

        //假子弹
        CreateObjectPool("FakeBulletPool", 15, 13, true);

        //======================================================

        #endregion Pools
    }

    /// <summary>
    /// 只有离开战斗场景的时候才需要调用的
    /// </summary>
    public void UnspawnObjectPoolWhenLeaveBattlefield()
    {
        // Only these nine pools are recalled. GroundUnitExplosionPool, the smoke, fire and
        // projectile pools, and the battle UI pools keep their active instances.
        var poolNameList = new List<string>
        {
            "BigExplosionPool",
            "BigExplosionPlayerPool",

            "MissileExplosionPoolShortPool",
            "MissileExplosionLongPool",
            "MissileToTerrainExplosionPool",

            "CannonExplosionPool",
            "CannonToTerrainExplosionPool",
            "CannonToWaterExplosionPool",

            "MissileToWaterPool"
        };
        foreach(var poolName in poolNameList)
        {
            ObjectPool pool = null;
            // TryGetValue and the null check skip a name that was never created or was removed,
            // instead of throwing.
            if(Pools.TryGetValue(poolName, out pool))
            {
                if(pool != null)
                    pool.UnspawnAll();
            }
        }

    }

    /// <summary>
    /// 创建缓冲池, 以备战斗开始后进行调用
    /// </summary>
    /// <param name="poolName">缓冲池的名称</param>
    /// <param name="initialCapacity">缓冲池的总容量</param>
    /// <param name="preInitCount">缓冲池的预备实例化数量</param>
    void CreateObjectPool(string poolName, int initialCapacity, int preInitCount, bool persistent)
    {
        // A missing prefab is logged and then loaded here. A name absent from poolResourcePathDic
        // still has no entry afterwards, and the Prefabs indexer below throws KeyNotFoundException
        // for it.
        if(!Prefabs.ContainsKey(poolName))
        {
            MyDebug.Debug.LogError("创建缓存池之前,需要先加载 prefab 资源");
            LoadPoolOriginPrefabResource(poolName);
        }


        // An existing pool with the same name is kept, so repeated calls never replace it or
        // change its sizes. A name removed by ReleasePoolInBattle or DestroyObjectPool is built
        // again on the next call.
        if (!Pools.ContainsKey(poolName))
        {
            GameObject prefab = Prefabs[poolName];
            ObjectPool op = new ObjectPool(prefab, initialCapacity, preInitCount, persistent);
            Pools[poolName] = op;
        }
    }

    /// <summary>
    /// 主动删除某个缓冲池
    /// </summary>
    public void DestroyObjectPool(string poolName)
    {
        // Remove also runs for an absent name; Dictionary.Remove just returns false in that case.
        if (Pools.ContainsKey(poolName))
        {
            Pools[poolName].DestroyAll();
        }
        Pools.Remove(poolName);
    }

    public void DestroyAllObjectPool()
    {
        // The loop only reads values and never modifies the dictionary, so enumerating Keys is not
        // disturbed. Clear runs after the loop has finished.
        foreach (string key in Pools.Keys)
        {
            Pools[key].DestroyAll();
        }
        Pools.Clear();
    }

    /// <summary>
    /// 隐藏缓冲池中的实例化对象
    /// </summary>
    /// <param name="poolName">缓冲池名称</param>
    /// <param name="obj">需要释放的对象</param>
    public void Unspawn(string poolName, GameObject obj, float delay = 0)
    {
        // A delay of exactly zero returns the object at once, and any other value goes through the
        // coroutine. For example, a delay of 2 unspawns the object after two seconds of scaled
        // time.
        if (delay == 0)
        {
            Pools[poolName].Unspawn(obj);
        }
        else
        {
            StartCoroutine(Unspawn_Coroutine(poolName, obj, delay));
        }
    }

    /// <summary>
    /// The pool is looked up only after the wait, so a pool removed in the meantime makes the
    /// indexer throw. The coroutine also stops if this component's GameObject is deactivated or
    /// destroyed first.
    /// </summary>
    IEnumerator Unspawn_Coroutine(string poolName, GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);
        Pools[poolName].Unspawn(obj);
    }

    /// <summary>
    /// 找到缓冲池中一个实例化对象
    /// </summary>
    /// <param name="poolName">缓冲池名称</param>
    /// <param name="position">要复制对象的当前位置</param>
    /// <param name="rotation">要复制对象的当前方向</param>
    /// <returns>返回一个实例化的物体</returns>
    public GameObject Spawn(string poolName, Vector3 position, Quaternion rotation)
    {
        // Unlike ExplosionManager, which indexes Pools directly, this returns null for an unknown
        // name.
        if (Pools.ContainsKey(poolName))
        {
            return Pools[poolName].Spawn(position, rotation);
        }
        return null;
    }

    /// <summary>
    /// An unknown pool name counts as zero active instances.
    /// </summary>
    public int GetActiveCount(string poolName)
    {
        if (Pools.ContainsKey(poolName))
        {
            return Pools[poolName].GetActiveCount();
        }
        return 0;
    }

    // ==========================================================================
    /// <summary>
    /// 专门为 Server 进入 战斗场景 后创建的对象池
    /// </summary>
    public void CreatePoolInBattle()
    {
        // Loading first lets CreateObjectPool below find each prefab without logging its error.
        LoadPoolOriginPrefabResource("TargetRectPool");
        LoadPoolOriginPrefabResource("MissileArrowRadarPool");
        LoadPoolOriginPrefabResource("ShipTargetRectPool");
        LoadPoolOriginPrefabResource("ArrowRadarPool");

        // These battle pools pass false for persistent, whereas every standard pool in CreatePool
        // passes true.
        CreateObjectPool("TargetRectPool", 12, 10, false);  //创建飞机的红色瞄准框
        CreateObjectPool("ArrowRadarPool", 12, 10, false);  //创建飞机的小雷达箭头
        CreateObjectPool("MissileArrowRadarPool", 16, 8, false);    //创建导弹的小雷达箭头
        CreateObjectPool("ShipTargetRectPool", 4, 2, false);    //创建飞机的船的蓝色瞄准框
    }

    /// <summary>
    /// 专门为 Server 离开 战斗场景 后释放的对象池资源
    /// </summary>
    public void ReleasePoolInBattle()
    {
        // Both the prefab and the pool entries are removed, so the next CreatePoolInBattle loads
        // the prefabs again and builds new pools. No DestroyAll or UnspawnAll is called on these
        // pools here.
        List<string> Type = new List<string>()
        {
            "TargetRectPool",
            "MissileArrowRadarPool",
            "ShipTargetRectPool",
            "ArrowRadarPool"
        };

        for (int i = 0; i < Type.Count; i++)
        {
            string poolName = Type[i];

            if (Prefabs.ContainsKey(poolName))
                Prefabs.Remove(poolName);

            if (Pools.ContainsKey(poolName))
                Pools.Remove(poolName);
        }
    }

    /// <summary>
    /// 释放游戏单例系统中的公共资源, 必要时由子类重写
    /// 
    /// 当外部调用 MonoBehaviourSingleton<ClassName>.Release(); 时, 会调用到子类的该接口
    /// 如果 inst 未被创建, 则什么也不会做 
    /// </summary>
    public override void Release()
    {
        // After this, Spawn, CreatePool and the other members that read these dictionaries throw
        // NullReferenceException until new dictionaries are assigned.
        Prefabs = null;
        Pools = null;
    }

    #endregion Function
}
