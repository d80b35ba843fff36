/*
 * Drives the plane forward each frame. Move chooses speed and turn-rate targets from the
 * PowerState and smooths toward them. It then adds a gravity term from the model's pitch, updates
 * the speed effect and translates the plane along the model's forward axis. Init must run first to
 * copy transforms and starting values from the FlyController and to read the gravity factor from
 * config. Messenger broadcasts report the active speed phase every frame.
 */
using UnityEngine;
using ObscuredTypes;
using Dravinix;

[System.Serializable]
public class PowerSystem
{
    private Transform planeTrans;
    private Transform modelTrans;
    private FlyController controller;
    private FlyParams flyParams;

    public ObscuredFloat currentSpeed;
    public ObscuredFloat currentGravitySpeed;

    public ObscuredVector2 planeRotateSpeed;

    public ObscuredFloat originSpeed;

    private ObscuredFloat gravitySpeedParam;

    private float speedVelocity;
    private Vector2 rotateSpeedVelocity;

    public void Init(FlyController controller)
    {
        this.controller = controller;
        planeTrans = controller.planeTrans;
        modelTrans = controller.modelTrans;
        flyParams = controller.flyParams;
        // originSpeed records the base speed, which later tells SpeedAdjust when speed counts as
        // normal again.
        originSpeed = currentSpeed = flyParams.planeSpeed;
        planeRotateSpeed = flyParams.planeRotateSpeed;
        gravitySpeedParam = CfgDataCollection.GetPlaneCommonAttrCfgData(true).GravitySpeedParam;
    }

    private void SpeedChange(PowerState state)
    {
        // Speed eases toward max when speeding up, otherwise toward min, and is then clamped to
        // that range.
        float targetSpeed = state== PowerState.SpeedUp ? flyParams.planeMaxSpeed : flyParams.planeMinSpeed;
        float time = state== PowerState.SpeedUp ? flyParams.speedUpTime : flyParams.speedDownTime;
        currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedVelocity, time);
        currentSpeed = Mathf.Clamp(currentSpeed, flyParams.planeMinSpeed, flyParams.planeMaxSpeed);
        if(state == PowerState.SpeedDown)
        {
            Messenger.Broadcast("InDownSpeed");
        }
        else
        {
            Messenger.Broadcast("InUpSpeed");
        }
    }

    private void SpeedAdjust(PowerState state)
    {
        // Speed returns to the base speed, and "NormalSpeed" is reported once it is within 0.5 of
        // originSpeed; for example, 10.3 against 10 counts as normal.
        float time = state== PowerState.AdjustFromSpeedDown ? flyParams.adjustFromSpeedDownTime : flyParams.adjustFromSpeedUpTime;
        currentSpeed = Mathf.SmoothDamp(currentSpeed, flyParams.planeSpeed, ref speedVelocity, time);
        if(Mathf.Abs(currentSpeed - originSpeed) > 0.5f)
        {
            Messenger.Broadcast("InAdjustSpeed");
        }
        else
        {
            Messenger.Broadcast("NormalSpeed");
        }
    }

    private void RotateSpeedAdjust()
    {
        // The turn rate eases back to base with no speed limit and uses the frame's deltaTime.
        planeRotateSpeed = Vector2.SmoothDamp(planeRotateSpeed, flyParams.planeRotateSpeed, ref rotateSpeedVelocity, flyParams.adjustRotateSpeedTime, Mathf.Infinity, Time.deltaTime);
    }

    private void RotateSpeedUp()
    {
        // While slowing down, the turn rate rises by addRotateSpeed on both axes above base.
        planeRotateSpeed = Vector2.SmoothDamp(planeRotateSpeed, flyParams.planeRotateSpeed + Vector2.one * flyParams.addRotateSpeed, ref rotateSpeedVelocity, flyParams.rotateSpeedUpTime, Mathf.Infinity, Time.deltaTime);
    }

    public void Move(Vector2 input, PowerState state)
    {
        bool isSpeedUpEffect = false;
        // Any other state changes neither speed nor turn rate, but gravity and movement below
        // still apply.
        if (state == PowerState.SpeedUp || state == PowerState.SpeedDown)
        {
            SpeedChange(state);
            if(state == PowerState.SpeedDown)
            {
                RotateSpeedUp();
            }
            else
            {
                RotateSpeedAdjust();
            }
            // The speed-up effect runs only while speeding up outside aerobatics; every other
            // frame stops it.
            if(state == PowerState.SpeedUp && !controller.isAerobatic)
            {
                isSpeedUpEffect = true;
            }
        }
        else if (state == PowerState.AdjustFromSpeedUp || state == PowerState.AdjustFromSpeedDown || state == PowerState.Normal)
        {
            SpeedAdjust(state);
            RotateSpeedAdjust();
        }
        if (isSpeedUpEffect)
        {
            controller.speedingEffect.StartSpeedUpEffect();
        }
        else
        {
            controller.speedingEffect.StopSpeedUpEffect();
        }
        // The angle between model forward and world up, minus 90, gives -90 straight up, 0 level
        // and 90 straight down. So diving adds speed and climbing subtracts it; for example, speed
        // 100, param 0.2 and a 45 degree dive add 10.
        float dirAngle = Vector3.Angle(modelTrans.forward, Vector3.up) - 90;
        currentGravitySpeed = currentSpeed * gravitySpeedParam * dirAngle / 90;
        controller.speedingEffect.UpdateSpeed(state, currentSpeed + currentGravitySpeed);

        // During a movie, speed and effects still update but the plane does not move.
        if(MonoSingleton<BattleManager>.Exist() && MonoSingleton<BattleManager>.Inst.IsInMovie) { return; }
        // The step runs along the model's forward axis, is scaled by smoothDeltaTime and is
        // applied in world space.
        Vector3 targetVector = modelTrans.TransformDirection(0, 0, (currentSpeed + currentGravitySpeed) * Time.smoothDeltaTime);
        planeTrans.Translate(targetVector, Space.World);
    }
}
