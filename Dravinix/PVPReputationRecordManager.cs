/*
 * Holds a pending reputation change in local storage across scenes. Record saves a value only when
 * it differs from the cached one. PostRecord sends any saved nonzero amount with UpdateReputation,
 * then zeroes and saves it so the same amount is not sent twice.
 */
using UnityEngine;


public class PVPReputationRecordManager : MonoSingleton<PVPReputationRecordManager>
{
    private int reputationAdd;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Record(int add)
    {
        if(reputationAdd != add)
        {
            reputationAdd = add;
            MonoSingleton<LocalUserProfileManager>.inst.SetInt("reputation", add);
            MonoSingleton<LocalUserProfileManager>.inst.Save();
        }
    }

    public void PostRecord()
    {
        reputationAdd = MonoSingleton<LocalUserProfileManager>.inst.GetInt("reputation", 0);

        if (reputationAdd != 0)
        {
            MonoSingleton<Client>.inst.RequestWithoutMask("UpdateReputation", reputationAdd);
            
            reputationAdd = 0;
            MonoSingleton<LocalUserProfileManager>.inst.SetInt("reputation", reputationAdd);
            MonoSingleton<LocalUserProfileManager>.inst.Save();
        }
    }

    public override void Release()
    {
    }
}
