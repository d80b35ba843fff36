/// <summary>
/// Sends each weapon-record operation to the MissileGr, missile and cannon record managers. A
/// purchase goes only to the manager matching the weapon's configured type.
/// </summary>
public static class WeaponRecordHelper
{
    public static void ClearWeapon()
    {
        // Clearing checks Exist first, so it never creates a manager. TakeSnapshot and
        // LoadLocalActiveWeapon go through Inst, which for MissileRecordMgr creates a manager when
        // none exists.
        if (MissileGrRecordMgr.Exist())
        {
            MissileGrRecordMgr.Inst.ClearWeapon();
        }
        if (MissileRecordMgr.Exist())
        {
            MissileRecordMgr.Inst.ClearWeapon();
        }
        if (CannonRecordMgr.Exist())
        {
            CannonRecordMgr.Inst.ClearWeapon();
        }
    }

    public static void TakeSnapshot()
    {
        MissileGrRecordMgr.Inst.TakeSnapshot();
        MissileRecordMgr.Inst.TakeSnapshot();
        CannonRecordMgr.Inst.TakeSnapshot();
    }

    public static void PurchaseWeapon(string weaponName, int waresID)
    {
        // An unknown name gives null here, and the WType read then throws NullReferenceException.
        // A type outside the three branches does nothing.
        WeaponAttr weaponAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);

        if (weaponAttr.WType == WeaponType.Cannon)
        {
            CannonRecordMgr.Inst.PurchaseWeapon(weaponName, waresID);
        }
        else if (weaponAttr.WType == WeaponType.Missile)
        {
            MissileRecordMgr.Inst.PurchaseWeapon(weaponName, waresID);
        }
        else if (weaponAttr.WType == WeaponType.MissileGr)//跟踪
        {
            MissileGrRecordMgr.Inst.PurchaseWeapon(weaponName, waresID);
        }
    }

    public static void LoadLocalActiveWeapon()
    {
        MissileGrRecordMgr.Inst.LoadLocalActiveWeapon();
        MissileRecordMgr.Inst.LoadLocalActiveWeapon();
        CannonRecordMgr.Inst.LoadLocalActiveWeapon();
    }
}
