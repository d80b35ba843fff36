/*
 * Drives a missile battery's model. SetUp points both FollowRotation components at the barrel
 * transform and then shows the missile. ReloadMissileModel hides the missile and shows it again
 * after a delay in seconds.
 */
using UnityEngine;

public class MissileBatteryModelHierarchyKeeper : MonoBehaviour
{
    public FollowRotation horizFollow;
    public FollowRotation vertFollow;

    public GameObject missileModel;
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
        Reset();

    }


    public void ReloadMissileModel(float delay)
    {
        missileModel.SetActive(false);
        // Invoke is called by method name, so this string must match ShowMissileModel exactly.
        // Reset cancels a reload that is still pending.
        Invoke("ShowMissileModel", delay);        
    }

    void ShowMissileModel()
    {
        missileModel.SetActive(true);
    }

    public void Reset()
    {
        missileModel.SetActive(true);
        CancelInvoke("ShowMissileModel");
    }

}
