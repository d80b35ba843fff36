using UnityEngine;

/// <summary>
/// An arrow on the radar that turns toward its target; parked at invisiblePosition while the
/// target is on screen.
/// </summary>
public abstract class Arrow : MonoBehaviour
{
    protected static readonly Vector3 invisiblePosition = new Vector3(0, -200000, 0);

    public ArrowType ArrowType { get; protected set; }
    public Transform Src { get; protected set; }
    public Transform Target { get; protected set; }

    /// <summary>
    /// Shows the arrow while the target is off screen, turned toward it; false when hidden.
    /// </summary>
    public virtual bool UpdateArror()
    {
        var camera = MonoSingleton<CameraManager>.Exist() ? MonoSingleton<CameraManager>.Inst.CurrentCamera : null;
        if (Src == null || Target == null || camera == null)
        {
            transform.localPosition = invisiblePosition;
            return false;
        }
        Vector3 viewport = camera.WorldToViewportPoint(Target.position);
        bool onScreen = viewport.z > 0f && viewport.x > 0f && viewport.x < 1f && viewport.y > 0f && viewport.y < 1f;
        if (onScreen)
        {
            transform.localPosition = invisiblePosition;
            return false;
        }
        // Behind the camera the screen direction is mirrored.
        Vector2 direction = new Vector2(viewport.x - 0.5f, viewport.y - 0.5f) * (viewport.z < 0f ? -1f : 1f);
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f);
        return true;
    }
}
