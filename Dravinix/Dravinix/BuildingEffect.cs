/*
 * Plays a destruction effect on a scene object: five explosions near where it stood, then the
 * object sinking out of view. The position saved in Start anchors both the explosion points and
 * the sinking depth, and Reset puts the object back there.
 */
using UnityEngine;
using System.Collections;

namespace Dravinix
{
    public class BuildingEffect : MonoBehaviour
    {
        private Vector3 initPosition;
        private bool isInited = false;

        void Start()
        {
            Init();
        }


        void Init()
        {
            isInited = true;
            initPosition = transform.position;
        }

        /// <summary>
        /// Does nothing until Start has saved the position, so an early call leaves the transform
        /// where it is.
        /// </summary>
        public void Reset()
        {
            if (isInited)
            {
                StopAllCoroutines();
                transform.position = initPosition;
            }
        }

        public void DoDestroyEffect()
        {
            // Both coroutines run side by side, and the StopAllCoroutines call in Reset ends both
            // of them.
            StartCoroutine("DestroyExplosion");
            StartCoroutine("DestroyAnim");
            
        }



        IEnumerator DestroyAnim()
        {
            yield return Yielders.GetWaitForSeconds(Random.Range(2, 2.5f));
            Vector3 position = this.transform.position;
            float _time = Time.time;
            float _deltaTime;
            // The object drops 20 units per second of game time and stops once it is 200 units
            // below the start, which takes about ten seconds after the 2 to 2.5 second delay.
            while (position.y > (initPosition.y - 200))
            {
                _deltaTime = Time.time - _time;
                position.y -= _deltaTime * 20f;
                this.transform.position = position;
                _time = Time.time;
                yield return Yielders.EndOfFrame;
            }
            yield return null;
        }

        IEnumerator DestroyExplosion()
        {
            yield return Yielders.GetWaitForSeconds(0.2f);
            for (int i = 0; i < 5; i++)
            {
                // Each blast lands at a random point within 50 units of a spot 50 units above the
                // start position.
                MonoSingleton<ExplosionManager>.Inst.GroundUnitExplosion(initPosition + Vector3.up * 50 + Random.onUnitSphere * 50);
                yield return Yielders.GetWaitForSeconds(1);
            }
            yield return Yielders.EndOfFrame;
        }
    }
}
