using UnityEngine;

namespace VelviVo
{
    /// <summary>
    /// The plane cluster screen; its share shot is also taken by the coat page.
    /// </summary>
    public class PlaneClusterPage : AbstractPage
    {
        /// <summary>
        /// Renders the 3D camera and the capture layer of the 2D camera (found by their culling
        /// masks) into a screen-sized texture; null when either camera is missing.
        /// </summary>
        public static Texture2D GetShareTexture(LayerMask laymask2d, LayerMask laymask3d)
        {
            Camera cam2d = null, cam3d = null;
            foreach (Camera cam in Camera.allCameras)
            {
                if (cam.cullingMask == laymask2d)
                    cam2d = cam;
                else if (cam.cullingMask == laymask3d)
                    cam3d = cam;
            }
            if (cam2d == null || cam3d == null)
                return null;

            cam3d.enabled = false;
            cam2d.enabled = false;
            int width = Screen.width, height = Screen.height;
            RenderTexture rt = RenderTexture.GetTemporary(width, height, 16);
            cam3d.targetTexture = rt;
            cam3d.Render();
            int cullMask = cam2d.cullingMask;
            cam2d.cullingMask = 1 << LayerMask.NameToLayer("Capture");
            cam2d.targetTexture = rt;
            cam2d.Render();
            RenderTexture restoreRt = RenderTexture.active;
            RenderTexture.active = rt;
            var shot = new Texture2D(width, height, TextureFormat.RGB24, false);
            shot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            shot.Apply(false, false);
            RenderTexture.active = restoreRt;
            RenderTexture.ReleaseTemporary(rt);
            cam2d.cullingMask = cullMask;
            cam3d.targetTexture = null;
            cam2d.targetTexture = null;
            cam3d.enabled = true;
            cam2d.enabled = true;
            return shot;
        }
    }
}
