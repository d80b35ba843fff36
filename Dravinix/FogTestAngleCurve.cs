/*
 * Each frame turns originTrans about Y toward targetTrans's yaw, with a speed shaped by an
 * AnimationCurve. The signed shortest yaw gap is scaled against 60 degrees to pick a curve point,
 * the step is capped so it cannot pass the target, and the gap is logged.
 */
using UnityEngine;

public class FogTestAngleCurve : MonoBehaviour {

    public Transform originTrans;
    public Transform targetTrans;

    public AnimationCurve curve;

    public float speed = 1f;

	// Update is called once per frame
	void Update () {

        Vector3 targetEA = targetTrans.eulerAngles;
        Vector3 originEA = originTrans.eulerAngles;
        float deltaA = Mathf.DeltaAngle(originEA.y, targetEA.y);

        //计算旋转速率
        float rate = Mathf.Clamp(Mathf.Abs(deltaA) / 60f, 0f, 1f);
        // A 30 degree gap gives rate 0.5; any gap of 60 degrees or more clamps to 1, the curve's
        // right end.
        float curveVal = curve.Evaluate(rate);
        float speedVal = curveVal * speed * Time.deltaTime;

        // Caps the step at the remaining gap so a large speed or frame time cannot overshoot and
        // oscillate.
        if (Mathf.Abs(speedVal) > Mathf.Abs(deltaA))
        {
            speedVal = Mathf.Abs(deltaA);
        }

        // DeltaAngle's sign picks the shorter turning direction, e.g. from 350 to 10 the gap is
        // +20, so yaw increases.
        if (deltaA > 0)
        {
            originEA.y += speedVal;
        }
        else
        {
            originEA.y -= speedVal;
        }
        originTrans.rotation = Quaternion.Euler(originEA);

        float val = originEA.y + deltaA;
        Debug.Log(deltaA + "  " + val);

	}
}
