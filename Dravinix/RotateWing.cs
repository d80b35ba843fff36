/*
 * Swings a wing about its local y axis in response to speed messages, but only when a
 * BattleManager exists at Awake. Awake mirrors the angles for the right wing, snaps the wing to
 * the normal angle and subscribes three handlers. Each message advances one SmoothDampAngle step
 * toward the speed, slow or normal angle. OnDestroy unsubscribes under the same battlefield check.
 */
using UnityEngine;
using Dravinix;

public class RotateWing : MonoBehaviour
{
    public bool isLeft = false;
    public float slowAngle = 40;
    public float normalAngle = 20;
    public float speedAngle = 0;

    private Transform myTransform;
    private float currentAngle;
    private bool _inBattlefield = false;
    // Use this for initialization
    void Awake()
    {
        if (MonoSingleton<BattleManager>.Exist())
        {
            _inBattlefield = true;
        }
        if (!_inBattlefield)
        {
            return;
        }

        myTransform = transform;
        if (!isLeft)
        {
            // The right wing negates slow and normal angles so that both sides deflect
            // symmetrically; speedAngle is left unchanged.
            slowAngle = -slowAngle;
            normalAngle = -normalAngle;
        }
        Vector3 _angle = myTransform.localEulerAngles;
        currentAngle = _angle.y = normalAngle;
        myTransform.localEulerAngles = _angle;

        Messenger.AddListener("InUpSpeed", new Messegers.Callback(SpeedUping));
        Messenger.AddListener("InDownSpeed", new Messegers.Callback(SpeedDowning));
        Messenger.AddListener("InAdjustSpeed", new Messegers.Callback(SpeedNormaling));
    }
    private void OnDestroy()
    {
        if (!_inBattlefield)
        {
            return;
        }

        Messenger.RemoveListener("InUpSpeed", new Messegers.Callback(SpeedUping));
        Messenger.RemoveListener("InDownSpeed", new Messegers.Callback(SpeedDowning));
        Messenger.RemoveListener("InAdjustSpeed", new Messegers.Callback(SpeedNormaling));
    }

    void SpeedUping()
    {
        RotateTo(speedAngle, 1f);

    }
    void SpeedDowning()
    {
        RotateTo(slowAngle, 0.17f);
    }
    void SpeedNormaling()
    {
        RotateTo(normalAngle, 0.2f);
    }
    /// <summary>
    /// Performs one damping step per call, so the wing only keeps moving while the messages keep
    /// arriving. The velocity field is shared by all three targets.
    /// </summary>
    void RotateTo(float targetAngle, float smoothTime = 0.2f)
    {
        currentAngle = Mathf.SmoothDampAngle(currentAngle, targetAngle, ref velocity, smoothTime);
        Vector3 _angle = myTransform.localEulerAngles;
        _angle.y = currentAngle;
        myTransform.localEulerAngles = _angle;
    }
    float velocity;

}
