/*
 * Treats every ParticleSystem under one GameObject as a single effect addressed by unitName and
 * subIndex. Awake gathers the systems and registers with the ParticleControllerUtil singleton, and
 * OnDestroy unregisters, so the registry lists only live units. Enabling the object stops all
 * systems, which leaves the effect idle until Play is called. Play restarts a running effect from
 * the beginning and, for two specific unit names, also plays a UI sound clip.
 */
using UnityEngine;

namespace Dravinix
{
    public class ParticleUnit : MonoBehaviour
    {
        public string unitName = "";
        public int subIndex = 0;
        public bool isUnique = true;
        public bool isUI = true;

        [InspectorReadOnly]
        public ParticleSystem[] particles;

        void Awake()
        {
            // The array is filled before registering, so the registry can query IsPlaying at once;
            // it holds the systems on this object and its active children.
            particles = GetComponentsInChildren<ParticleSystem>();
            ParticleControllerUtil.Inst.Init(this);
        }

        void OnEnable()
        {
            Stop();
        }

        void OnDestroy()
        {
            ParticleControllerUtil.Inst.Delete(this);
        }

        public bool IsPlaying
        {
            get
            {
                bool playing = false;
                // True as soon as any one system reports playing.
                if (particles.Length > 0)
                {
                    foreach (var item in particles)
                    {
                        if (particles != null)
                        {
                            if (item.isPlaying)
                            {
                                playing = true;
                                break;
                            }
                        }
                    }
                }
                return playing;
            }
        }

        [ContextMenu("播放特效")]
        public bool Play()
        {
            // Stopping first makes a second Play restart the effect instead of continuing it.
            if (IsPlaying)
                Stop();

            if (particles == null)
                return false;
            foreach (var item in particles)
            {
                if (particles != null)
                    item.Play();
            }

            //控制换装的特效声音
            //根据名称判断，如果新优化为2D动画，请关闭AnimationEvent->audioplay
            if (unitName == "GoldHelmetParticle")
            {
                UnitsAudioHelper.PlayeUIClip("PerchanceGoldHelmet");
            }
            else if (unitName == "NewCoat")
            {
                UnitsAudioHelper.PlayeUIClip("GotNewCoat");
            }
            return true;
        }
        public bool Stop()
        {
            if (particles == null)
                return false;
            foreach (var item in particles)
            {
                if (particles != null)
                    item.Stop();
            }
            return true;
        }
    }
}
