/*
 * Same tracking, lock release and distance reporting as the local missile, but with no launch drop
 * or delayed steering: it turns toward the predicted target position from the first frame.
 * Acceleration toward speed is scaled by the MisRemoteSpeedUpMul parameter.
 */
using UnityEngine;

public class MissileRemote : MissileBase {
    public override void Trace() {
        Transform targetTransform = modelTF != null ? modelTF : target;
        if (move){
            if (liveTimeTemp <= 0)
                EndMoveForward();

            // startSpeed is applied only while flyTime is still zero or below, that is, before the
            // first increment.
            if (flyTime <= 0.0f) {
                if (startSpeed != 0) {
                    nowSpeed = startSpeed;
                }
            }
            flyTime += Time.deltaTime;

            // With a multiplier of 1 this matches the local missile's ramp. A value of 2 doubles
            // the share of the speed gap closed each frame.
            nowSpeed = Mathf.Lerp(nowSpeed,speed,Time.deltaTime * 2.0f * DataMgrSingleton<PhotonParamMgr>.Inst.MisRemoteSpeedUpMul);

            if (targetTransform) {
                float time = Vector3.Distance(targetTransform.position, myTransform.position) / speed;
                Vector3 targetVeloc = (targetTransform.position - lastTargetPosition) / Time.deltaTime;
                Vector3 nextTargetPos = targetTransform.position + targetVeloc * time;
                direction = (nextTargetPos - myTransform.position).normalized;

                angle = Vector3.Angle(myTransform.forward, direction);
                if (direction != Vector3.zero)
                    // 过渡旋转到坐标 limitRotateAngle1每秒转速度
                    myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.LookRotation(direction, myTransform.up), limitRotateAngle1 * Time.deltaTime);

                totleRotateAngle = Vector3.Angle(myTransform.forward, initMissileForward);
                if (totleRotateAngle > maxRotateAngle) {
                    missileManager.SetTargetNull();
                }
                else {
                    float angleToTarget = Vector3.Angle(myTransform.forward, targetTransform.position - myTransform.position);
                    if (angleToTarget > maxRotateAngle)
                        missileManager.SetTargetNull();
                }
                lastTargetPosition = targetTransform.position;
            }

            myTransform.Translate(0, 0, nowSpeed * Time.deltaTime);
            liveTimeTemp -= Time.deltaTime;

            // When the target is modelTF, a global MissileIncomingAlert is broadcast. Any other
            // target gets SetBeFiringDistance via SendMessage, which is ignored if it has no
            // receiver.
            if (targetTransform) {
                missileInfo.distanceSqrm = Vector3.SqrMagnitude(targetTransform.position - myTransform.position);
                if (targetTransform == modelTF)
                    Messenger<MissileInfo>.Broadcast("MissileIncomingAlert", missileInfo);
                else
                    targetTransform.SendMessage("SetBeFiringDistance", missileInfo, SendMessageOptions.DontRequireReceiver);
                
                // With cancelTraceAfterAttackerDestroy set, attackerTrans becoming null also
                // releases the target.
                if (cancelTraceAfterAttackerDestroy && attackerTrans == null)
                    missileManager.SetTargetNull();
            }
        }
    }
}
