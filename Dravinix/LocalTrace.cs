using UnityEngine;
using Dravinix;

/// <summary>
/// Flies a missile that this client simulates: it drops from the rack, keeps the launching
/// plane's turn for a while, then leads its target, turning at most traceAbility degrees a
/// second, and loses the lock once the target is further than the missile can turn.
/// </summary>
public class LocalTrace
{
    private Dravinix.MissileProperty property;
    private Transform missile;
    private Transform target;
    private float rotateTime;
    private float downTime;
    private float speed;
    private float traceAbility;
    private Vector3 rotateSpeed;
    private Vector3 initForward;
    private Vector3 lastTargetPosition;
    private MissileTrace owner;

    public void SetUp(Dravinix.MissileProperty missileProperty, UnitManager attacker, Transform missileTransform, Transform targetTransform,
        float targetInitDistance, float rotateTime, float downTime, float startSpeed, Vector3 rotateSpeed, float traceAbility, MissileTrace owner)
    {
        property = missileProperty;
        missile = missileTransform;
        target = targetTransform;
        this.rotateTime = rotateTime;
        this.downTime = downTime;
        speed = startSpeed;
        this.rotateSpeed = rotateSpeed;
        this.traceAbility = traceAbility;
        this.owner = owner;
        initForward = missile.forward;
        if (target != null)
            lastTargetPosition = target.position;
    }

    public void Trace(float flyTime, float deltaTime)
    {
        if (flyTime < downTime)
            missile.Translate(0, -100f * deltaTime, 0);
        // A missile without an acceleration flies at its speed at once.
        speed = property.SpeedUp > 0f ? Mathf.MoveTowards(speed, property.Speed, property.SpeedUp * deltaTime) : (float)property.Speed;

        if (flyTime < rotateTime)
        {
            missile.Rotate(rotateSpeed * deltaTime);
        }
        else if (target != null && deltaTime > 0f)
        {
            // Leads the target by the time the missile needs to cover the distance at full speed.
            float leadTime = Vector3.Distance(target.position, missile.position) / Mathf.Max(property.Speed, 1f);
            Vector3 targetVelocity = (target.position - lastTargetPosition) / deltaTime;
            Vector3 direction = target.position + targetVelocity * leadTime - missile.position;
            if (direction != Vector3.zero)
                missile.rotation = Quaternion.RotateTowards(missile.rotation, Quaternion.LookRotation(direction, missile.up), traceAbility * deltaTime);
        }

        if (target != null)
        {
            if (Vector3.Angle(missile.forward, initForward) > property.MaxRotateAngle ||
                Vector3.Angle(missile.forward, target.position - missile.position) > property.MaxRotateAngle)
                SetTargetNull(true);
            else
                lastTargetPosition = target.position;
        }

        missile.Translate(0, 0, speed * deltaTime);
    }

    /// <summary>
    /// Drops the target; needSendMsg also tells the other clients.
    /// </summary>
    public void SetTargetNull(bool needSendMsg)
    {
        target = null;
        owner.SetTaregtNullFromTrace(needSendMsg);
    }
}
