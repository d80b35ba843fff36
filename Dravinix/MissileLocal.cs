/*
 * Per-frame guidance for a missile: a short drop after launch, then unguided flight until
 * beginRotateTime, then a turn toward a lead point at a capped rate. The target is released
 * through missileManager when the nose strays beyond maxRotateAngle. The remaining squared
 * distance is reported each frame.
 */
using UnityEngine;

[System.Serializable]
public class MissileLocal : MissileBase {
    public override void Trace() {
        Transform targetTransform = modelTF != null ? modelTF : target;
        if (move) {
            if (liveTimeTemp <= 0)
                EndMoveForward();

            bool isCloseToInitForward = false;
            bool keepRotateToTargetDir = false;
            // For the first 0.04 s the missile sinks 100 units per second along its local down
            // axis and holds startSpeed when one is set. Steering starts only once flyTime reaches
            // beginRotateTime.
            if (flyTime < beginRotateTime) {
                keepRotateToTargetDir = false;
                if (flyTime < 0.04f) {
                    isCloseToInitForward = true;
                    myTransform.Translate(0, -100 * Time.deltaTime, 0);
                    if (startSpeed != 0) {
                        nowSpeed = startSpeed;
                    }
                }
                else {
                    isCloseToInitForward = false;
                }
            }
            else {
                keepRotateToTargetDir = true;
                isCloseToInitForward = false;
            }
            flyTime += Time.deltaTime;

            if (!isCloseToInitForward) { 
                // Closes 2·deltaTime of the gap between nowSpeed and speed each frame. This is
                // skipped during the launch drop.
                nowSpeed = Mathf.Lerp(nowSpeed, speed, Time.deltaTime * 2.0f);
            }

            if (targetTransform) {
                if (keepRotateToTargetDir) {
                    // Lead estimate: with 300 units to go at speed 150, it aims where the target
                    // will be in 2 s, using the target's motion since the previous frame.
                    float time = Vector3.Distance(targetTransform.position, myTransform.position) / speed;
                    Vector3 targetVeloc = (targetTransform.position - lastTargetPosition) / Time.deltaTime;
                    Vector3 nextTargetPos = targetTransform.position + targetVeloc * time;
                    direction = (nextTargetPos - myTransform.position).normalized;

                    angle = Vector3.Angle(myTransform.forward, direction);
                    if (direction != Vector3.zero)
                        // 过渡旋转到坐标 limitRotateAngle1每秒转速度
                        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.LookRotation(direction, myTransform.up), limitRotateAngle1 * Time.deltaTime);
                }
                // Lock is dropped if the missile has turned more than maxRotateAngle from its
                // launch heading, or if the target lies more than that far off the nose.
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

            if (targetTransform) {
                missileInfo.distanceSqrm = Vector3.SqrMagnitude(targetTransform.position - myTransform.position);
                if (targetTransform == modelTF)
                    Messenger<MissileInfo>.Broadcast("MissileIncomingAlert", missileInfo);
                else
                    targetTransform.SendMessage("SetBeFiringDistance", missileInfo, SendMessageOptions.DontRequireReceiver);
                if (cancelTraceAfterAttackerDestroy && attackerTrans == null)
                    missileManager.SetTargetNull();
            }
        }
    }
}
