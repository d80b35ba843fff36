/*
 * Copies a target's rotation onto a follower every frame, in edit mode as well as play mode, while
 * each ignored axis keeps the follower's own angle. For example, with target angles (10, 90, 0),
 * follower angles (0, 0, 5) and ignoreAngleZ set, the follower ends at (10, 90, 5).
 */
using UnityEngine;

[ExecuteInEditMode]
public class FollowRotation : MonoBehaviour{

    public Transform target;
    public Transform follower;

    public bool ignoreAngleX = false;
    public bool ignoreAngleY = false;
    public bool ignoreAngleZ = false;

	void Update(){
        if (target == null || follower == null)
            return;
        Vector3 fromAngle = target.eulerAngles;
        Vector3 toAngle = follower.eulerAngles;
        if (ignoreAngleX) fromAngle.x = toAngle.x;
        if (ignoreAngleY) fromAngle.y = toAngle.y;
        if (ignoreAngleZ) fromAngle.z = toAngle.z;
        follower.eulerAngles = fromAngle;
	}
}
