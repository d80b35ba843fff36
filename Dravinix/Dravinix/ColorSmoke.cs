/*
 * Runs one pooled, colored smoke trail that follows a transform for a limited time and then
 * returns itself to its pool. StartEffect sets the color from a lookup shared by all instances,
 * starts the countdown and sets the transform to follow. Update ends the effect early if the
 * owning unit is missing or not alive, and freezes the countdown while paused. StopEffect halts
 * emission, tells the owner's plane action to forget this smoke id, and delays the pool return so
 * particles already emitted can finish.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityObjectPool;

namespace Dravinix
{
    public class ColorSmoke : MonoBehaviour
    {
        public ParticleSystem[] psArr;
        /// <summary>
        /// Static, so it is loaded by the first instance's Awake and shared by every later
        /// instance.
        /// </summary>
        static IDictionary<int, Color> ColorDic;


        public ColorSmoke()
        {
        }
        public int Id
        {
            get;
            private set;
        }
        public bool IsActive
        {
            get
            {
                // StopEffect sets the timer to -1, so a stopped effect reads as inactive even if
                // the timer ran out exactly at zero.
                return time2Exit > 0;
            }
        }
        public bool IsPause
        {
            get
            {
                return isPause;
            }
        }
        float time2Exit;
        Transform flowTrans;
        UnitManager unitManager;
        bool isPause;
        public float Remain
        {
            get
            {
                return time2Exit;
            }
        }
        private void Awake()
        {
            if (ColorDic == null)
            {
                ColorDic = Loader.ScriptableConfigLoader<AppearanceData>("AppearanceData").ColorSmokeColor;
            }
        }
        Color GetColor(int id)
        {
            if (ColorDic.TryGetValue(id, out var color))
                return color;
            // Ids missing from the table fall back to the entry at key 0, which must therefore
            // exist.
            return ColorDic[0];
        }
        /// <summary>
        /// Clear then Play on each system drops particles left from a previous use of the pooled
        /// object before the new color applies.
        /// </summary>
        public void StartEffect(UnitManager unitManager, Transform flowTrans, int id, float effectSustain)
        {
            Id = id;
            this.flowTrans = flowTrans;
            this.unitManager = unitManager;
            foreach (ParticleSystem ps in psArr)
            {
                ps.Clear();
                ps.Play();
                var main = ps.main;
                var color = GetColor(id);
                main.startColor = new ParticleSystem.MinMaxGradient(color);
            }
            time2Exit = effectSustain;
            isPause = false;

            // 需要取消回收事件
            CancelInvoke(nameof(DestroyPooled));
        }
        /// <summary>
        /// Only replaces the remaining time; it does not restart particles or change the color.
        /// </summary>
        public void ResetEffectSustain(float effectSustain)
        {
            time2Exit = effectSustain;
        }
        public void PauseEffect(bool pause)
        {
            // Ignored once the effect has ended, so a stopped smoke cannot be made to play again
            // through unpausing.
            if (!IsActive)
                return;
            isPause = pause;
            if (isPause)
            {
                foreach (ParticleSystem ps in psArr)
                {
                    ps.Stop();
                }
            }
            else
            {
                foreach (ParticleSystem ps in psArr)
                {
                    ps.Play();
                }
            }
        }
        private void Update()
        {
            // The owner check comes before the pause check, so a paused smoke still ends when its
            // unit dies.
            if (time2Exit > 0)
            {
                if (unitManager == null || !unitManager.IsAlive)
                {
                    StopEffect();
                    return;
                }
            }
            if (isPause)
                return;
            if (time2Exit > 0)
            {
                // Example: with 3 seconds sustain at 60 frames per second, about 180 frames pass
                // before the timer reaches zero and StopEffect runs.
                time2Exit -= Time.deltaTime;
                if (time2Exit <= 0)
                {
                    StopEffect();
                    return;
                }
                // Following happens only on frames where the timer is still positive, so a paused
                // or stopped smoke stays where it was.
                DoFlow();
            }
        }
        private void DoFlow()
        {
            if (flowTrans != null)
            {
                transform.position = flowTrans.position;
            }
        }

        void StopEffect()
        {
            // 时间耗尽
            time2Exit = -1;
            foreach (ParticleSystem ps in psArr)
            {
                ps.Stop();
            }
            // Waits one particle lifetime, read as the constant start lifetime of the first
            // system, so psArr needs at least one element.
            Invoke(nameof(DestroyPooled), psArr[0].main.startLifetime.constant);
            if (unitManager != null)
            {
                var planeAction = unitManager.Action as PlaneActionBase;
                if (planeAction != null)
                {
                    // Lets the owning plane action drop its reference to this smoke by id.
                    planeAction.ClearColorSmoke(Id);
                }
            }
        }
        private void DestroyPooled()
        {
            GenericPoolManager<ColorSmoke>.DestroyPooled(this);
            // Clears the pause flag so the next StartEffect on this pooled object begins unpaused.
            isPause = false;
        }
    }
}
