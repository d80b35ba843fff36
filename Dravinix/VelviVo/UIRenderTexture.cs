/*
 * Freezes a camera's view into a texture. DisableCameraAndRenderTexture renders one frame into an
 * RGB565 texture sized by Scale, shows that texture on BKG if BKG is set, and disables the camera.
 * EnableCamera clears the target texture and turns the camera back on.
 */
using UnityEngine;
using UnityEngine.UI;
using Dravinix;

namespace VelviVo
{
    [RequireComponent(typeof(Camera))]
    public class UIRenderTexture : MonoBehaviour
    {
        public Camera Camera;
        public RawImage BKG;
        [Range(0, 1)]
        public float Scale = 1.0f;

        private RenderTexture _renderTexture;
        private void Awake()
        {
            // Awake replaces any camera assigned in the Inspector with this object's own camera.
            Camera = GetComponent<Camera>();
        }

        [InspectorButton]
        public void DisableCameraAndRenderTexture()
        {
            Camera.enabled = false;

            // The texture is created only once, so later changes to Scale or to the screen size do
            // not resize it.
            if (_renderTexture == null)
            {
                _renderTexture = new RenderTexture(Mathf.RoundToInt(Screen.width * Scale), Mathf.RoundToInt(Screen.height * Scale), 0, RenderTextureFormat.RGB565);
            }
            Camera.targetTexture = _renderTexture;
            Camera.Render();

            if (BKG != null)
            {
                BKG.texture = _renderTexture;
            }
        }

        [InspectorButton]
        public void EnableCamera()
        {
            Camera.targetTexture = null;
            Camera.enabled = true;
        }
    }
}
