/*
 * Flashes a UI graphic as a damage indicator. It fades the graphic in over 0.2 seconds and out
 * over 3 seconds, timed with real time so it keeps running when the time scale changes. Only the
 * alpha changes; the other colour channels come from the colour cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Dravinix
{
    public class MissileDamageEffect : MonoBehaviour
    {
        public Graphic Image;
        /// <summary>
        /// Saved in Start. Every alpha write reuses its RGB, which overwrites any colour set on the
        /// graphic elsewhere.
        /// </summary>
        private Color _spriteColor;
        bool SpriteEnabled
        {
            set
            {
                if (Image != null)
                {
                    Image.enabled = value;
                }
            }
        }

        float SpriteAlpha
        {
            set
            {
                if (Image != null)
                {
                    _spriteColor.a = value;
                    Image.color = _spriteColor;
                }
            }
        }

        void Start()
        {
            SpriteEnabled = false;
            if (Image != null)
            {
                _spriteColor = Image.color;
            }
        }

        public void Enable()
        {
            if (gameObject.activeInHierarchy)
            {
                // A new hit restarts the flash from zero instead of layering a second fade.
                StopAllCoroutines();
                StartCoroutine(FadeInThenFadeOutCoroutine());
            }
        }

        void OnDisable()
        {
            SpriteAlpha = 0;
            SpriteEnabled = false;
        }

        IEnumerator FadeInThenFadeOutCoroutine()
        {
            float timeStamp = Time.realtimeSinceStartup;
            float during = 0;

            SpriteEnabled = true;
            while (during < 0.2f)
            {
                during = Time.realtimeSinceStartup - timeStamp;
                SpriteAlpha = during / 0.2f;
                yield return null;
            }
            // The last loop pass can overshoot. For example, a frame at 0.21 seconds sets alpha to
            // 1.05, so the value is pinned to 1 here.
            SpriteAlpha = 1;
            timeStamp = Time.realtimeSinceStartup;
            during = 0;

            while (during < 3)
            {
                during = Time.realtimeSinceStartup - timeStamp;
                SpriteAlpha = 1 - during / 3;
                yield return null;
            }
            // The last fade-out pass can leave alpha slightly below zero, so it is set to exactly
            // 0 before the graphic is hidden.
            SpriteAlpha = 0;
            SpriteEnabled = false;
        }
    }
}
