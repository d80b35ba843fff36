/*
 * Plays pooled particle effects for explosions, fire and smoke, and for most of them also a sound
 * at the same spot. Each public method picks a fixed pool key and spawns an instance from
 * PoolManager's Pools dictionary. It hands that key, and sometimes a Transform to bind to, to the
 * instance's ExplosionParticlesControl.Play, and may play a clip through UnitsAudioHelper. Callers
 * reach it through the static inst property. The pools must already exist, because the dictionary
 * indexer throws for an absent key.
 */
using UnityEngine;
using Dravinix;

/// <summary>
/// 爆炸管理器, 请挂载到场景内的物体
/// </summary>
public class ExplosionManager : MonoBehaviour
{
    #region Function
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; if more than one ExplosionManager wakes up, the last
    /// Awake overwrites the earlier ones.
    /// </summary>
    static ExplosionManager s_Instance = null;
    void Awake()
    {
        s_Instance = this;
    }

	// ==========================================================================
	/// <summary>
	/// 创建对象
	/// </summary>
    public static ExplosionManager inst
    {
        get
        {
            // The scene search runs only while no instance is stored, for example when inst is
            // read before any Awake. A failed search is logged and null is returned, so the
            // caller's next method call on it throws.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ExplosionManager)) as ExplosionManager;
                if (s_Instance == null)
                    MyDebug.Debug.Log("Could not locate a ExplosionManager object. You have to have exactly one ExplosionManager in the scene.");
            }
            return s_Instance;
        }
    }

    void OnDestroy()
    {
        // The shared reference is cleared without checking that it points to this object, so the
        // next inst access searches the scene again.
        s_Instance = null;
        return;
    }

    #endregion Function

    // 各种游戏内爆炸/开火特效的 API 接口
    #region GameCode

    /// <summary>
    /// 统一调用接口:巨大爆炸
    /// </summary>
    public void BigExplosion(Vector3 position)
    {
        ParticleExplosion("BigExplosionPool", position);

        // When no GameInfo singleton exists, the player position stays at the world origin, so the
        // near/far choice then measures from (0,0,0).
        Vector3 PlayerPosistion = Vector3.zero;

        if (MonoBehaviourSingleton<GameInfo>.Exist())
        {
            PlayerPosistion = MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition;
        }

        //播放巨大爆炸音效
        float distance = Vector3.SqrMagnitude(PlayerPosistion - position);

        // Squared distances are compared to avoid a square root. The limit is 500 * 500 = 250000,
        // so an explosion 300 units away gives 90000 and picks the near clip. One 600 units away
        // gives 360000 and picks the far clip, and exactly 500 counts as far.
        float fDistance = 500 * 500;
        var clipName = distance < fDistance ? "Plane_exp_near" : "Plane_exp_far";

        UnitsAudioHelper.PlayClip(clipName, position);
    }
    /// <summary>
    /// 统一调用接口:巨大爆炸,只在玩家死亡爆炸的时候调用
    /// </summary>
    public void BigExplosionPlayer(Vector3 position)
    {
        // A player death uses its own pool and clip, with no distance check.
        ParticleExplosion("BigExplosionPlayerPool", position);

        UnitsAudioHelper.PlayClip("PlayerPlane_exp", position);
    }
    /// <summary>
    /// 统一调用接口:中等爆炸（不会抖镜头）
    /// </summary>
    public void MissileExplosionShort(Vector3 position)
    {
        MissileExplosion("MissileExplosionPoolShortPool", position);
    }
    /// <summary>
    /// 统一调用接口:中等爆炸（不会抖镜头）
    /// </summary>
    public void MissileExplosionShort(Transform bindTrans)
    {
        MissileExplosion("MissileExplosionPoolShortPool", bindTrans);
    }
    /// <summary>
    /// 统一调用接口:中等爆炸(会抖镜头）
    /// </summary>
    public void MissileExplosionLong(Vector3 position)
    {
        MissileExplosion("MissileExplosionLongPool", position);
    }
    /// <summary>
    /// 统一调用接口:中等爆炸(会抖镜头）
    /// </summary>
    public void MissileExplosionLong(Transform bindTrans)
    {
        MissileExplosion("MissileExplosionLongPool", bindTrans);
    }
    /// <summary>
    /// Shared by both Short and Long overloads: only the pool name differs, and the sound is always
    /// Missile_exp.
    /// </summary>
    void MissileExplosion(string poolName, Vector3 position)
    {
        ParticleExplosion(poolName, position);
        UnitsAudioHelper.PlayClip("Missile_exp", position);
    }
    /// <summary>
    /// The effect spawns at the Transform's current position and the Transform itself goes to Play.
    /// bindTrans must not be null, since its position is read directly.
    /// </summary>
    void MissileExplosion(string poolName, Transform bindTrans)
    {
        ParticleExplosion(poolName, bindTrans);
        UnitsAudioHelper.PlayClip("Missile_exp", bindTrans.position);
    }
    /// <summary>
    /// 飞机炮弹在空中爆炸
    /// </summary>
    public void CannonExplosion(Vector3 position, Quaternion rotation)
    {
        ParticleExplosion("CannonExplosionPool", position, rotation);
    }
    /// <summary>
    /// 飞机导弹扔到地上巨大爆炸
    /// </summary>
    public void MissileToTerrainExplosion(Vector3 position)
    {
        // These are the same steps as ParticleExplosion(poolName, position), written inline,
        // followed by the missile sound.
        GameObject goMissileToTerrainExplosion = MonoSingleton<PoolManager>.inst.Pools["MissileToTerrainExplosionPool"].Spawn(position, Quaternion.identity);
        var control = goMissileToTerrainExplosion.GetComponent<ExplosionParticlesControl>();
        control.Play("MissileToTerrainExplosionPool", null);

        UnitsAudioHelper.PlayClip("Missile_exp", position);
    }
    /// <summary>
    /// 飞机炮弹扔到地上巨大爆炸,用于单人模式的坦克
    /// </summary>
    public void CannonToTerrainExplosion(Vector3 position)
    {
        // Cannon hits on terrain or water play particles only, with no sound.
        GameObject goCannonToTerrainExplosion = MonoSingleton<PoolManager>.inst.Pools["CannonToTerrainExplosionPool"].Spawn(position, Quaternion.identity);
        var control = goCannonToTerrainExplosion.GetComponent<ExplosionParticlesControl>();
        control.Play("CannonToTerrainExplosionPool", null);
    }
    /// <summary>
    /// 飞机炮弹扔到水里爆炸,用于单人模式的坦克
    /// </summary>
    public void CannonToWaterExplosion(Vector3 position)
    {
        GameObject goCannonToWaterExplosion = MonoSingleton<PoolManager>.inst.Pools["CannonToWaterExplosionPool"].Spawn(position, Quaternion.identity);
        var control = goCannonToWaterExplosion.GetComponent<ExplosionParticlesControl>();
        control.Play("CannonToWaterExplosionPool", null);
    }
    /// <summary>
    /// 地面兵种爆炸,用于单人模式的坦克
    /// </summary>
    public void GroundUnitExplosion(Vector3 position)
    {
        ParticleExplosion("GroundUnitExplosionPool", position);
    }
    /// <summary>
    /// 飞机的导弹打到水里爆炸
    /// </summary>
    public void MissileToWaterExplosion(Vector3 position)
    {
        //播粒子
        ParticleExplosion("MissileToWaterPool", position);

        //播声音
        UnitsAudioHelper.PlayClip("MissileWater_exp", position);
    }
    /// <summary>
    /// 航空母舰爆炸
    /// </summary>
    public void CarrierExplosion(Vector3 position, Quaternion rotation)
    {
        ParticleExplosion("CarrierExplosion", position, rotation);
    }
    /// <summary>
    /// 驱逐舰爆炸
    /// </summary>
    public void DestroyerExplosion(Vector3 position, Quaternion rotation)
    {
        ParticleExplosion("DestroyerExplosion", position, rotation);
    }

    /// <summary>
    /// Pools[poolName] throws KeyNotFoundException if the pool has not been built yet, for example
    /// before PoolManager's Start has finished. If the prefab has no ExplosionParticlesControl,
    /// GetComponent returns null and Play then throws. The spawn key is also the name given to
    /// Play.
    /// </summary>
    void ParticleExplosion(string poolName, Vector3 position)
    {
        GameObject instance = MonoSingleton<PoolManager>.inst.Pools[poolName].Spawn(position, Quaternion.identity);
        var control = instance.GetComponent<ExplosionParticlesControl>();
        control.Play(poolName, null);
    }

    void ParticleExplosion(string poolName, Transform bindTrans)
    {
        GameObject instance = MonoSingleton<PoolManager>.inst.Pools[poolName].Spawn(bindTrans.position, Quaternion.identity);
        var control = instance.GetComponent<ExplosionParticlesControl>();
        control.Play(poolName, bindTrans);
    }
    /// <summary>
    /// This is the only overload that uses a rotation from the caller; the others spawn with
    /// Quaternion.identity.
    /// </summary>
    void ParticleExplosion(string poolName, Vector3 position, Quaternion rotation)
    {
        GameObject instance = MonoSingleton<PoolManager>.inst.Pools[poolName].Spawn(position, rotation);
        var control = instance.GetComponent<ExplosionParticlesControl>();
        control.Play(poolName, null);
    }

    /// <summary>
    /// 飞机起火
    /// </summary>
    public void PlaneFireFollowExplosion(Vector3 position, Quaternion rotation)
    {
        ParticleExplosion("PlaneFireFollow", position, rotation);
    }
    /// <summary>
    /// 飞机冒黑烟
    /// </summary>
    public PlaneSmokeControl PlaneSmoke(Transform target)
    {
        // A null target returns null without spawning anything, so callers must check the result.
        // Otherwise the smoke instance's target is set and its control is returned to the caller.
        if (target != null)
        {
            GameObject instance = MonoSingleton<PoolManager>.inst.Pools["PlaneSmoke"].Spawn(target.position, Quaternion.identity);
            PlaneSmokeControl control = instance.GetComponent<PlaneSmokeControl>();
            control.target = target;
            return control;
        }

        return null;
    }
    #endregion GameCode
}
