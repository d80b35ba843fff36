/*
 * Moves this object along its local Z so the background fills the 3D camera's vertical view. When
 * the screen is narrower than the background's aspect, the fitted height shrinks to match the
 * screen.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackgroundPosition : MonoBehaviour
{
    public Vector2 backgroundSize;
    public Camera camera3d;
    // Use this for initialization
    void Start()
    {
        RepositionBackground();
    }

    public void RepositionBackground()
    {
        if (camera3d)
        {
            Vector2 rs = new Vector2(Screen.width, Screen.height);

            // This is the height that matches the screen aspect at the background's width. For
            // example, a 1920x1080 screen with width 1000 gives 562.5.
            float tmp_resolution = rs.y * backgroundSize.x / rs.x;

            float realSize = backgroundSize.y;
            if (backgroundSize.y > tmp_resolution)
            {
                realSize = tmp_resolution;// 如果宽大于
            }

            // Distance at which realSize exactly spans the vertical field of view: half the height
            // divided by tan of half the FOV.
            float realPosZ = realSize * 0.5f / Mathf.Tan(camera3d.fieldOfView * 0.5f * Mathf.Deg2Rad);// 实际换算位置
            transform.localPosition = new Vector3(0, 0, realPosZ);
        }
    }
}
