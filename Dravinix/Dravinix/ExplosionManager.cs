/*
 * Spawns pooled explosion effects for planes, missiles, cannon shells and a few test-mission
 * units, plays a sound for most, and schedules each effect's return to its pool. Start registers
 * every pool by name with the loader, adding two pools only in certain game modes. Each spawn
 * method creates the effect at the given position, restarts its particles, and asks the Invoker
 * singleton to return the object after a fixed delay between 1 and 8 seconds. Every delayed return
 * carries the same group id, so Release can cancel all pending returns at once. The pool name
 * string is the key for creation, return and loading, and must match exactly in all three places.
 */
using UnityEngine;

namespace Dravinix
{
    using UnityObjectPool;
    public class ExplosionManager : MonoSingleton<ExplosionManager>
    {
        /// <summary>
        /// Group id attached to every delayed pool return queued by this class.
        /// </summary>
        const int DelayInvokerGroup = 20190726;

        static void CancelDelayInvokerGroup()
        {
            // Both singletons are checked so cancelling during shutdown does not touch an Invoker
            // or manager that no longer exists.
            if (MonoSingleton<ExplosionManager>.Exist() && MonoSingletonAC<Invoker>.Exist())
                MonoSingletonAC<Invoker>.Inst.CancelInvokeEventByGroupId(DelayInvokerGroup);
        }
        #region 特爆

        public void OtherPlaneExplosion(Vector3 position)
        {
            var eff = PoolManager.CreatePooled("OtherPlaneExplosion", position, Quaternion.identity);
            eff.GetComponent<ExplosionParticleSystem>().MakeEffect();
            // 播放爆炸音效
            var playerPos = BattleContext.PlayerPosition;
            // Squared distance avoids a square root; it is compared against a squared limit.
            var dis = (playerPos - position).sqrMagnitude;
            const float distance = 500 * 500;
            // Example: a player 300 units away gives 90000, below 250000, so the near clip plays;
            // at 600 units, 360000 picks the far clip.
            var sfx = dis < distance ? "Plane_exp_near" : "Plane_exp_far";
            UnitsAudioHelper.PlayClip(sfx, position);
            // Plane explosions stay out for 8 seconds before the object returns to its pool.
            MonoSingletonAC<Invoker>.Inst.InvokeDelay(() =>
            {
                PoolManager.DestroyPooled("OtherPlaneExplosion", eff);
            }, 8f, DelayInvokerGroup);
        }
        public void PlayerPlaneExplosion(Vector3 position)
        {
            var eff = PoolManager.CreatePooled("PlayerPlaneExplosion", position, Quaternion.identity);
            eff.GetComponent<ExplosionParticleSystem>().MakeEffect();
            // 播放爆炸音效
            UnitsAudioHelper.PlayClip("PlayerPlane_exp", position);
            MonoSingletonAC<Invoker>.Inst.InvokeDelay(() =>
            {
                PoolManager.DestroyPooled("PlayerPlaneExplosion", eff);
            }, 8f, DelayInvokerGroup);
        }

        #endregion

        #region 导弹爆炸

        public void MissileExplosion_HitOther(Vector3 position)
        {
            var eff = PoolManager.CreatePooled("MissileExplosion_HitOther", position, Quaternion.identity);
            eff.GetComponent<ExplosionParticleSystem>().MakeEffect();
            // 播放爆炸音效
            UnitsAudioHelper.PlayClip("Missile_exp", position);
            // Missile hits on units and the player are kept 3 seconds, water hits 2 seconds.
            MonoSingletonAC<Invoker>.Inst.InvokeDelay(() =>
            {
                PoolManager.DestroyPooled("MissileExplosion_HitOther", eff);
            }, 3f, DelayInvokerGroup);
        }

        public void MissileExplosion_HitPlayer(Vector3 position)
        {
            var eff = PoolManager.CreatePooled("MissileExplosion_HitPlayer", position, Quaternion.identity);
            eff.GetComponent<ExplosionParticleSystem>().MakeEffect();
            // 播放爆炸音效
            UnitsAudioHelper.PlayClip("Missile_exp", position);
            MonoSingletonAC<Invoker>.Inst.InvokeDelay(() =>
            {
                PoolManager.DestroyPooled("MissileExplosion_HitPlayer", eff);
            }, 3f, DelayInvokerGroup);
        }

        public void MissileExplosion_HitWater(Vector3 position)
        {
            var eff = PoolManager.CreatePooled("MissileExplosion_HitWater", position, Quaternion.identity);
            eff.GetComponent<ExplosionParticleSystem>().MakeEffect();
            // 播放爆炸音效
            UnitsAudioHelper.PlayClip("MissileWater_exp", position);
            MonoSingletonAC<Invoker>.Inst.InvokeDelay(() =>
            {
                PoolManager.DestroyPooled("MissileExplosion_HitWater", eff);
            }, 2f, DelayInvokerGroup);
        }

        public void MissileExplosion_HitTerrain(Vector3 position)
        {
            // Terrain hits reuse the effect, sound and timing of a missile hitting another unit.
            MissileExplosion_HitOther(position);
        }

        #endregion

        #region 重炮爆炸

        public void CannonExplosion_HitWater(Vector3 position)
        {
            var eff = PoolManager.CreatePooled("CannonExplosion_HitWater", position, Quaternion.identity);
            eff.GetComponent<ExplosionParticleSystem>().MakeEffect();

            // Cannon water hits play no sound and return after 1 second.
            MonoSingletonAC<Invoker>.Inst.InvokeDelay(() =>
            {
                PoolManager.DestroyPooled("CannonExplosion_HitWater", eff);
            }, 1f, DelayInvokerGroup);
        }
        public void CannonExplosion_HitTerrain(Vector3 position)
        {
            const string clipName = "CannonExplosion_HitTerrain";
            var eff = PoolManager.CreatePooled(clipName, position, Quaternion.identity);
            var controller = eff.GetComponent<ExplosionParticlesControl>();
            // This path uses ExplosionParticlesControl instead of ExplosionParticleSystem and
            // queues no delayed return here.
            controller.Play(clipName, null);
        }
        /// <summary>
        /// Cannon hits on units take the caller's rotation rather than identity, as do boat
        /// explosions.
        /// </summary>
        public void CannonExplosion_HitOther(Vector3 position, Quaternion rotation)
        {
            var eff = PoolManager.CreatePooled("CannonExplosion_HitOther", position, rotation);
            eff.GetComponent<ExplosionParticleSystem>().MakeEffect();

            MonoSingletonAC<Invoker>.Inst.InvokeDelay(() =>
            {
                PoolManager.DestroyPooled("CannonExplosion_HitOther", eff);
            }, 1f, DelayInvokerGroup);
        }
        #endregion

        #region 测试任务特爆
        /// <summary>
        /// Uses a pool that Start registers only in the three test game modes, so it must not be
        /// called in other modes.
        /// </summary>
        public void GroundUnitExplosion(Vector3 position)
        {
            var eff = PoolManager.CreatePooled("GroundUnitExplosion", position, Quaternion.identity);
            eff.GetComponent<ExplosionParticleSystem>().MakeEffect();

            MonoSingletonAC<Invoker>.Inst.InvokeDelay(() =>
            {
                PoolManager.DestroyPooled("GroundUnitExplosion", eff);
            }, 5f, DelayInvokerGroup);
        }
        /// <summary>
        /// Its pool is registered only in the naval battle mode.
        /// </summary>
        public void BoatExplosion(Vector3 position, Quaternion rotation)
        {
            var eff = PoolManager.CreatePooled("BoatExplosion", position, rotation);
            eff.GetComponent<ExplosionParticleSystem>().MakeEffect();

            MonoSingletonAC<Invoker>.Inst.InvokeDelay(() =>
            {
                PoolManager.DestroyPooled("BoatExplosion", eff);
            }, 6f, DelayInvokerGroup);
        }
        #endregion

        protected override void Construct()
        {
        }

        void Start()
        {
            bool cullingConstructOpt = false;
            // Each pool is created once here, keyed by the same name passed to the loader.
            Singleton<PoolManager>.Inst.Init("OtherPlaneExplosion", Loader.ExplosionLoader("OtherPlaneExplosion"), 2, cullingConstructOpt);
            Singleton<PoolManager>.Inst.Init("PlayerPlaneExplosion", Loader.ExplosionLoader("PlayerPlaneExplosion"), 1, cullingConstructOpt);
            Singleton<PoolManager>.Inst.Init("MissileExplosion_HitOther", Loader.ExplosionLoader("MissileExplosion_HitOther"), 2, cullingConstructOpt);
            Singleton<PoolManager>.Inst.Init("MissileExplosion_HitPlayer", Loader.ExplosionLoader("MissileExplosion_HitPlayer"), 2, cullingConstructOpt);
            Singleton<PoolManager>.Inst.Init("MissileExplosion_HitWater", Loader.ExplosionLoader("MissileExplosion_HitWater"), 2, cullingConstructOpt);
            Singleton<PoolManager>.Inst.Init("CannonExplosion_HitWater", Loader.ExplosionLoader("CannonExplosion_HitWater"), 8, cullingConstructOpt);
            Singleton<PoolManager>.Inst.Init("CannonExplosion_HitTerrain", Loader.ExplosionLoader("CannonExplosion_HitTerrain"), 4, cullingConstructOpt);
            Singleton<PoolManager>.Inst.Init("CannonExplosion_HitOther", Loader.ExplosionLoader("CannonExplosion_HitOther"), 4, cullingConstructOpt);


            // 测试任务专属
            if (BattleContext.GameMode == GameMode.LABS_NAVAL_BATTLE || BattleContext.GameMode == GameMode.PHOTON_ACT_BDB || BattleContext.GameMode == GameMode.Demo_BDB)
            {

                Singleton<PoolManager>.Inst.Init("GroundUnitExplosion", Loader.ExplosionLoader("GroundUnitExplosion"), 2, cullingConstructOpt);
            }

            if (BattleContext.GameMode == GameMode.LABS_NAVAL_BATTLE)
            {
                Singleton<PoolManager>.Inst.Init("BoatExplosion", Loader.ExplosionLoader("BoatExplosion"), 1, cullingConstructOpt);
            }


        }

        public override void Release()
        {
            // Cancelling the group keeps queued returns from firing after this manager is
            // released.
            CancelDelayInvokerGroup();
        }
    }
}
