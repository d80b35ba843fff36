using UnityEngine;

/// <summary>
/// Screen marker that follows one battle flag.
/// </summary>
public class FlagTargetRect : MonoBehaviour
{
    private Transform _targetTransform;

    public void InitTarget(Dravinix.FlagHierarchyKeeper flagKeeper)
    {
        transform.localScale = Vector3.one;
        _targetTransform = flagKeeper.transform;
    }

    void LateUpdate()
    {
        // Parked off screen while the flag is gone, unseen or behind the camera.
        if (_targetTransform == null || !MonoSingleton<CameraManager>.Exist() || MonoSingleton<CameraManager>.Inst.CurrentCamera == null)
        {
            transform.position = TargetRect.InvisiablePos;
            return;
        }
        Vector3 screenPosition = MonoSingleton<CameraManager>.Inst.CurrentCamera.WorldToScreenPoint(_targetTransform.position);
        if (screenPosition.z > 0.0f)
            transform.localPosition = MonoSingleton<ScreenHelper>.Inst.ScreenToUISpace(screenPosition);
        else
            transform.position = TargetRect.InvisiablePos;
    }
}
