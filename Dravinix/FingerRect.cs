/*
 * Defines a screen rectangle from four marker objects and tests whether a screen point lies inside
 * it. Construct converts the markers' world positions to screen points through UICamera once.
 * Contain compares against those cached points, so markers moved later don't affect the test until
 * the points are recomputed. In the editor, OnValidate fills missing references by scene object
 * name, and OnDrawGizmos outlines the rectangle.
 */
using UnityEngine;

/// <summary>
/// ScreenSpace Overlay
/// </summary>
[ExecuteInEditMode]
public class FingerRect:MonoSingleton<FingerRect>
{
    public GameObject Top;
    public GameObject Bottom;
    public GameObject Left;
    public GameObject Right;

    /// <summary>
    /// These hold screen-space positions cached by UpdateScreenPoint. They stay zero if any
    /// reference was missing when it ran.
    /// </summary>
    private Vector3 TopPosition;
    private Vector3 BottomPosition;
    private Vector3 LeftPosition;
    private Vector3 RightPosition;

    public Camera UICamera;

    protected override void Construct()
    {
        UpdateScreenPoint();
    }

    public override void Release()
    {

    }

    void UpdateScreenPoint()
    {
        // If any reference is null, nothing is computed and the cached points keep their previous
        // values.
        if(UICamera!=null && Top!=null && Bottom!=null && Left!=null && Right!=null)
        {
            TopPosition = UICamera.WorldToScreenPoint(Top.transform.position);
            BottomPosition = UICamera.WorldToScreenPoint(Bottom.transform.position);
            LeftPosition = UICamera.WorldToScreenPoint(Left.transform.position);
            RightPosition = UICamera.WorldToScreenPoint(Right.transform.position);
        }
    }

    void OnValidate()
    {
        if (Top == null)
        {
            Top = GameObject.Find("Top");
        }

        if (Bottom == null)
        {
            Bottom = GameObject.Find("Bottom");
        }

        if (Left == null)
        {
            Left = GameObject.Find("Left");
        }

        if (Right == null)
        {
            Right = GameObject.Find("Right");
        }

        if (UICamera == null)
        {
            // The camera is looked up by object name, and the Camera component is taken only if
            // that object exists.
            GameObject cam = GameObject.Find("UICamera");
            if (cam!=null)
            {
                UICamera = cam.GetComponent<Camera>();
            }
        }
    }

    public bool Contain(Vector3 pos)
    {
        // Only the markers are checked, not UICamera. If the points were never computed they are
        // all zero, and no point can satisfy both x > 0 and x < 0, so the result is false.
        if(Top!=null && Bottom!=null && Left!=null && Right!=null)
        {
            // Comparisons are strict, so a point exactly on an edge counts as outside. Only the X
            // of Left and Right and the Y of Top and Bottom are used.
            if(pos.x>LeftPosition.x && pos.x<RightPosition.x && pos.y>BottomPosition.y && pos.y<TopPosition.y)
            {
                return true;
            }
        }
        return false;
    }

    #region For Debug
    void OnDrawGizmos()
    {

        if (Top!=null && Bottom != null && Left != null && Right != null)
        {
            Gizmos.color = Color.yellow;

            // Corners pair the Left or Right X with the Top or Bottom Y at Z 0 in world space,
            // giving an axis-aligned outline.
            Vector3 vLeftTop = new Vector3(Left.transform.position.x,Top.transform.position.y,0);
            Vector3 vRightTop = new Vector3(Right.transform.position.x, Top.transform.position.y, 0);
            Vector3 vLeftBottom = new Vector3(Left.transform.position.x, Bottom.transform.position.y, 0);
            Vector3 vRightBottom = new Vector3(Right.transform.position.x, Bottom.transform.position.y, 0);

            Gizmos.DrawLine(vLeftTop, vRightTop);
            Gizmos.DrawLine(vRightTop, vRightBottom);
            Gizmos.DrawLine(vLeftTop, vLeftBottom);
            Gizmos.DrawLine(vLeftBottom, vRightBottom);
        }
    }
    #endregion


}
