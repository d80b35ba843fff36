/*
 * Replays a remote cannon burst. CannonFire records the burst's id, duration and firing flag.
 * Update then fires shots until the elapsed time passes that duration. Fire position and rotation
 * default to the object's transform unless a subclass overrides them.
 */
using UnityEngine;
using System.Collections.Generic;
using Dravinix;



public abstract class MirrorActionBase : OffensiveUnitActionBase
{
    [ShowInInspector]
    protected bool IsRemoteCannonPressed = false;
    [ShowInInspector]
    private float _cannonLeftTime = 0f;
    private float _lastCannonLanchTime;
    [ShowInInspector]
    private float _cannonContinueTime = 0f;
    protected virtual Vector3 GetMissileFirePosition(int weaponId, bool isLeft)
    {
        return transform.position;
    }
    protected virtual Quaternion GetMissileFireRotation(int weaponId, bool isLeft)
    {
        return transform.rotation;
    }
    protected virtual Vector3 GetCannonFirePosition()
    {
        return transform.position;
    }
    protected virtual Quaternion GetCannonFireRotation()
    {
        return transform.rotation;
    }
    public void CannonFire(Dictionary<byte, object> parameters)
    {
        int fireId = (int)parameters[(byte)ParameterCode.FireId];
        // Ids older than the last accepted one are dropped; an equal id is accepted and restarts
        // the burst.
        if (fireId < LastCannonFireId)
        {
            Dravinix.Debugger.LogError("传来的fireId比上次的小,一种可能的情况就是服务端的CannonCheck造成的");
            return;
        }
        LastCannonFireId = fireId;
        _cannonLeftTime = (float)parameters[(byte)ParameterCode.CannonFireDuration];
        IsRemoteCannonPressed = (bool)parameters[(byte)ParameterCode.IsFiring];
        // Resetting elapsed time gives each accepted message the full duration.
        _cannonContinueTime = 0;
    }
    public virtual void Update()
    {
        if (IsRemoteCannonPressed)
        {
            // The stop check runs before this frame's time is added, so a zero duration still
            // allows one frame of firing.
            if (_cannonContinueTime > _cannonLeftTime)
            {
                IsRemoteCannonPressed = false;
                return;
            }
            // The burst's time counts every frame, so it lasts the given duration.
            _cannonContinueTime += Time.deltaTime;
            // Shots are throttled to one per SparkInterval seconds, measured from the previous
            // shot even across bursts.
            if (Time.time - _lastCannonLanchTime > CannonProperty.SparkInterval)
            {
                _lastCannonLanchTime = Time.time;
                CannonFire_Base(UnitManager, CannonProperty, GetCannonFirePosition(), GetCannonFireRotation(),
                    LastCannonFireId, false);
            }
        }
    }
    public override void DestroyUnit()
    {
        base.DestroyUnit();
        IsRemoteCannonPressed = false;
        _cannonContinueTime = 0;
    }
}
