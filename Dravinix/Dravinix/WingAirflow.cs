/*
 * Shows wing airflow particles during certain aerobatic manoeuvres: while enabled it listens for
 * the StartAerobatic message and runs a coroutine that plays every particle system for a set time
 * and then stops them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// 机翼高速运动时空气的变形效果
    /// </summary>
    public class WingAirflow : MonoBehaviour
    {

        public ParticleSystem[] particleSystemArr;

        void Start()
        {

        }

        void OnEnable()
        {
            // Clears and stops every particle system on enable, so nothing left over shows before
            // a manoeuvre starts.
            foreach (var item in particleSystemArr)
            {
                item.Clear();
                item.Stop();
            }
            Messenger<AerobaticType>.AddListener("StartAerobatic", OnStartAerobatic);
        }

        void OnDisable()
        {
            Messenger<AerobaticType>.RemoveListener("StartAerobatic", OnStartAerobatic);
        }

        void OnStartAerobatic(AerobaticType aeroType)
        {
            // Climbout plays for 1.5 s and FlipFlop for 3.0 s; any other type shows nothing.
            if (aeroType == AerobaticType.Climbout)// 卡巴库特急降回升
            {
                StartCoroutine(StartEffect(1.5f));
            }
            else if (aeroType == AerobaticType.FlipFlop)// 旗舰急转弯
            {
                StartCoroutine(StartEffect(3.0f));
            }
        }

        IEnumerator StartEffect(float sustain)
        {
            foreach (var item in particleSystemArr)
            {
                item.Play();
            }
            yield return Yielders.GetWaitForSeconds(sustain);
            foreach (var item in particleSystemArr)
            {
                item.Stop();
            }
        }
    } // class WingAirflow

} // namespace Dravinix
