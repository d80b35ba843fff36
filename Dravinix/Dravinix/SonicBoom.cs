/*
 * Plays a one-second sonic boom flash on a mesh. MakeEffect shows the object and starts the clock.
 * Update then sets alpha, scale and rotation each frame from the elapsed time. StopEffect hides
 * the object after one second or on the GameOver message. A subsidiary instance animates the same
 * way but without camera shake or sound.
 */
using System;
using UnityEngine;

namespace Dravinix
{
    public class SonicBoom : MonoBehaviour
    {
        public bool IsDisplaying { get; private set; }
        public MeshRenderer renderer;
        private float effectStartTime;
        private Color color;
        private Material material;
        private float majorAlpha;
        private float majorScale;
        private bool isSubsidiary = false;

        public void SetSubsidiary(bool isSubsidiary)
        {
            this.isSubsidiary = isSubsidiary;
        }

        void Start()
        {
            gameObject.SetActive(false);
            IsDisplaying = false;
        }

        /// <summary>
        /// The GameOver listener exists only while the object is active, which is while the effect
        /// is showing.
        /// </summary>
        private void OnEnable()
        {
            Messenger.AddListener("GameOver", OnGameOver);
        }

        private void OnDisable()
        {
            Messenger.RemoveListener("GameOver", OnGameOver);
        }

        void Update()
        {
            if (IsDisplaying)
            {
                var rotation = transform.localEulerAngles;
                // A new random angle every frame makes the mesh flicker about its axis.
                rotation.z = UnityEngine.Random.Range(0, 360);
                transform.localEulerAngles = rotation;

                float dt = Time.time - effectStartTime;
                // Alpha fades in over the first 0.1 s, holds at 1 until 0.8 s, then falls to 0 at
                // 1.0 s; for example, dt = 0.9 gives 1 - 0.1/0.2 = 0.5.
                if (dt < 0.1f)
                {
                    majorAlpha = dt / 0.1f;
                }
                else if (dt > 0.8f)
                {
                    majorAlpha = 1 - (dt - 0.8f) / 0.2f;
                }
                else
                {
                    majorAlpha = 1;
                }

                majorAlpha = Mathf.Clamp01(majorAlpha);

                float rnd = UnityEngine.Random.Range(0.8f, 1f);
                color.a = majorAlpha * rnd;
                material.color = color;


                // Scale grows from 0 to 1 over 0.1 s, then rises linearly to 1.2 at 1.0 s; for
                // example, dt = 0.55 gives 1 + 0.45/0.9 × 0.2 = 1.1.
                if (dt < 0.1f)
                {
                    majorScale = dt / 0.1f;
                }
                else
                {
                    majorScale = 1 + (dt - 0.1f) / 0.9f * 0.2f;
                }

                Vector3 localScale = transform.localScale;
                localScale.x = UnityEngine.Random.Range(0.8f, 1.2f);
                localScale.y = UnityEngine.Random.Range(0.9f, 1.1f);
                localScale.z = UnityEngine.Random.Range(0.9f, 1.1f);

                localScale *= majorScale;
                transform.localScale = localScale;

                if (dt > 1)
                {
                    StopEffect();
                }
            }
        }

        public void MakeEffect()
        {
            // Calls made while the effect is running are ignored, so they do not restart it.
            if (IsDisplaying)
            {
                return;
            }

            IsDisplaying = true;
            effectStartTime = Time.time;
            gameObject.SetActive(true);
            // Renderer.material returns this renderer's own instance, so the alpha changes do not
            // reach other objects that share the material.
            material = renderer.material;

            majorAlpha = 0;
            color.a = majorAlpha;
            color = material.color;

            majorScale = 0.5f;
            transform.localScale = Vector3.one * majorScale;

            if (!isSubsidiary)
            {
                Messenger<ShakeType>.Broadcast("ShakeCameraBegin", ShakeType.ShakeBySonicBoom);
                // 播放声音
                UnitsAudioHelper.PlayeUIClip("SonicBoom");
            }
        }

        private void StopEffect()
        {
            if (!IsDisplaying)
            {
                return;
            }

            IsDisplaying = false;
            gameObject.SetActive(false);
        }

        private void OnGameOver() { StopEffect(); }
    }
} // namespace Dravinix
