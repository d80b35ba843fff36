/*
 * Points the horizontal and vertical FollowRotation components at the barrel transform of a
 * VirtualBarrel. A null barrel changes nothing, and a follower that is not assigned is skipped.
 */
using UnityEngine;

public class CannonBatteryModelHierarchyKeeper : MonoBehaviour
{
    public FollowRotation horizFollow;
    public FollowRotation vertFollow;

    public void SetUp(VirtualBarrel virtualBarrel)
    {
        if (virtualBarrel == null)
        {
            return;
        }
        if(horizFollow != null)
        {
            horizFollow.target = virtualBarrel.barrelTrans;
        }
        if(null != vertFollow)
        {
            vertFollow.target = virtualBarrel.barrelTrans;
        }
    }

}
