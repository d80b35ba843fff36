/*
 * Missile variant of the weapon record manager, kept as a single instance that survives scene
 * loads. Inst returns the stored instance, finds one in the scene, or creates a new GameObject.
 * InitData sets the active and free missile to WeaponAttrMgr's free missile under the profile key
 * "Missile". The overrides send the purchase request to Client and announce switches and amount
 * updates through Messenger.
 */
using UnityEngine;

public class MissileRecordMgr : BaseWeanponRecordMgr
{
    private static MissileRecordMgr _inst = null;

    public static MissileRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = FindObjectOfType(typeof (MissileRecordMgr)) as MissileRecordMgr;
                if (_inst == null)
                {
                    var go = new GameObject("MissileRecordMgr");

                    // AddComponent runs Awake at once, and Awake already stores the new component
                    // in _inst. InitData runs only for an instance created here, not for one found
                    // in the scene.
                    _inst = go.AddComponent<MissileRecordMgr>();

                    _inst.InitData();
                }
            }

            return _inst;
        }
    }

    public static bool Exist()
    {
        return _inst != null;
    }


    #region Unity methods

    void Awake()
    {
        // A second copy destroys its own GameObject, so the first instance is kept.
        if (_inst != null && _inst != this)
        {
            Destroy(gameObject);
            return;
        }

        _inst = this;

        DontDestroyOnLoad(gameObject);
    }

    #endregion

    #region Implementation of BaseWeanponRecordMgr

    protected override void InitData()
    {
        weaponType = WeaponType.Missile;

        activeWeapon = DataMgrSingleton<WeaponAttrMgr>.Inst.FreeMissile;
        freeWeapon = DataMgrSingleton<WeaponAttrMgr>.Inst.FreeMissile;

        localProfileKey = "Missile";
    }

    protected override void RequestPurchase(string weaponName, int waresID)
    {
        MonoSingleton<Client>.inst.Request("PurchaseMissileAmt", weaponName, waresID);
    }

    protected override void BroadcastMsgAfterSwitch(string weaponName)
    {
        Messenger.Broadcast("SwitchActiveWeapon");
        Messenger<string>.Broadcast("SwitchMissileInMenu", weaponName);
    }

    protected override void BroadcastMsgAfterAmountUpdate()
    {
        Messenger.Broadcast("MissileLeftAmountUpdate");
    }

    #endregion
}
