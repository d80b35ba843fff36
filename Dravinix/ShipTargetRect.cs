/*
 * Keeps a screen-space marker over one warship, placing it each LateUpdate by projecting the
 * ship's world position through the current camera into UI space. It stays parked at
 * TargetRect.InvisiablePos until SetVisiable(true) is called. It is also parked whenever the
 * camera is missing or the ship lies behind it.
 */
using UnityEngine;

public class ShipTargetRect : MonoBehaviour
{
    private Transform _targetTransform;
    private Dravinix.Warship _warship;

    bool _visiable = false;

    private Vector3 _screenPosition;


    public void InitTarget(Dravinix.Warship warship)
    {
        transform.localScale = Vector3.one;
        _warship = warship;
        _targetTransform = warship.transform;
        // The marker starts hidden, so whoever registers the ship must call SetVisiable(true) to
        // show it.
        _visiable = false;
    }

    void LateUpdate()
    {
        UpdateTargetRect();
    }

    /// <summary>
    /// 更新UI跟随敌方单位
    /// </summary>
    /// <returns></returns>
    public bool UpdateTargetRect()
    {
        // Returns false only when the warship is gone or dead; a hidden but living ship still
        // returns true.
        if (_targetTransform == null || _warship == null || !_warship.IsAlive)
        {
            transform.position = TargetRect.InvisiablePos;
            return false;
        }

        if (_visiable)
        {
            if (MonoSingleton<CameraManager>.Exist() && MonoSingleton<CameraManager>.Inst.CurrentCamera != null &&
                _targetTransform != null)
            {
                _screenPosition = MonoSingleton<CameraManager>.Inst.CurrentCamera.WorldToScreenPoint(
                    _targetTransform.position);
                // A non-positive z means the point is behind the camera, where projecting it would
                // mirror the marker onto the screen.
                if (_screenPosition.z > 0.0f)
                {
                    transform.localPosition =
                        MonoSingleton<ScreenHelper>.Inst.ScreenToUISpace(_screenPosition);
                }
                else
                {
                    transform.position = TargetRect.InvisiablePos;
                }
            }
            else
            {
                transform.position = TargetRect.InvisiablePos;
            }
        }
        else
        {
            transform.position = TargetRect.InvisiablePos;
        }


        return true;
    }


    public void SetVisiable(bool visiable)
    {
        _visiable = visiable;
    }
}
