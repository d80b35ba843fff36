/*
 * Shows bullet-hole images on a UI overlay. Each call to ShowBulletHole takes the first hole that
 * is not already showing and runs a one-second animation on it. The flag array tracks which holes
 * are busy, and that slot is freed when its animation ends. Disabling the object stops every
 * animation and hides every hole.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Dravinix
{
    public class BulletHoleControl : MonoBehaviour
    {
        /// <summary>
        /// Holds one flag per entry in Holes; true means that hole's animation is still running.
        /// </summary>
        private bool[] _holeIsShow;
        public Image[] Holes;
        private void Awake()
        {
            _holeIsShow = new bool[Holes.Length];
            SetToInvisiable();
        }
        private void OnDisable()
        {
            SetToInvisiable();
        }
        public void ShowBulletHole()
        {
            if (gameObject.activeInHierarchy)
            {
                // The first free hole is used. When every hole is busy, the hit shows nothing.
                for (int i = 0; i < _holeIsShow.Length; i++)
                {
                    if (!_holeIsShow[i])
                    {
                        StartCoroutine(ShowHoleReal(i));
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The flags are cleared here because the stopped coroutines never reach the line that
        /// frees their slots. The null check skips this step if the flag array was never created.
        /// </summary>
        private void SetToInvisiable()
        {
            StopAllCoroutines();
            foreach (Image item in Holes)
            {
                SetSpriteEnable(item, false);
            }
            if (_holeIsShow != null)
            {
                for (int i = 0; i < _holeIsShow.Length; i++)
                {
                    _holeIsShow[i] = false;
                }
            }
        }
        IEnumerator ShowHoleReal(int index)
        {
            UnitsAudioHelper.PlayeUIClip("Cannon_exp");
            _holeIsShow[index] = true;
            Image single = Holes[index];
            SetSpriteEnable(single, true);
            SetSpriteAplha(single, 1);
            // Each hit gets a random rotation and a scale between 0.5 and 1.5, so repeated holes
            // look different.
            single.transform.localEulerAngles = new Vector3(0, 0, Random.value * 360);
            single.transform.localScale = Vector3.one * Random.Range(0.5f, 1.5f);
            float time = 0;
            float factor;
            // Alpha follows the elapsed time. At 0.5 seconds it is 0.5, and the loop ends once a
            // full second has passed.
            while (time < 1)
            {
                factor = time / 1.0f;
                SetSpriteAplha(single, factor);
                time += Time.deltaTime;
                yield return null;
            }

            SetSpriteEnable(single, false);
            _holeIsShow[index] = false;
        }

        private static void SetSpriteEnable(Image sprite, bool enabled)
        {
            if (sprite != null)
            {
                sprite.enabled = enabled;
            }
        }

        private static void SetSpriteAplha(Image sprite, float alpha)
        {
            Color currColor = sprite.color;
            currColor.a = alpha;
            sprite.color = currColor;
        }
        void OnValidate()
        {
            // Runs in the editor and refills Holes with every Image found on this object and its
            // children.
            Holes = GetComponentsInChildren<Image>();
        }
    }
}
