/// <summary>
/// Ids of the units in a battle, sent with their network events. Units made here count up from 1
/// (Reset starts again); a player's id comes from the user id, the same on every client, and lies
/// at or above PlayerBase, which is how IsPlayer tells them apart.
/// </summary>
public static class HashCodeMgr
{
    const int PlayerBase = 0x40000000;

    static int _last;

    /// <summary>
    /// Keys of the unit values in a network event's parameters.
    /// </summary>
    public static class NetEventParam
    {
        public enum Index : byte
        {
            // The message keys of CloudMsgKey, as the warship's batteries are built with them.
            UnitType = CloudMsgKey.UnitType,
            ControlType = CloudMsgKey.ManType,
            CampId = CloudMsgKey.Camp,
            UnitName = CloudMsgKey.NickName,
            Position = CloudMsgKey.Position,
            EulerAngles = CloudMsgKey.Rotation,
            CurrentHP = CloudMsgKey.HP,
            LifeCount = CloudMsgKey.LifeCount,
            PlaneProperty = CloudMsgKey.UnitProperty,
            MissileProperty = CloudMsgKey.MissileProperty,
            MissileGrProperty = CloudMsgKey.MissileGrProperty,
            CannonProperty = CloudMsgKey.CannonProperty,
            DecoyProperty = CloudMsgKey.DecoyProperty,
            FreeMissileProperty = CloudMsgKey.FreeMissileProperty,
            FreeMissileGrProperty = CloudMsgKey.FreeMissileGrProperty,
            FreeCannonProperty = CloudMsgKey.FreeCannonProperty,
            FreeDecoyProperty = 17,
            AiType = CloudMsgKey.AIId,
            BindScore = 19,
            UnitFlag = CloudMsgKey.UnitFlag,
            HashCode = 207,
        }
    }

    public static int PlayerHashCode
    {
        get { return GetHashCode(Identifys.UserId); }
    }

    public static new int GetHashCode()
    {
        return ++_last;
    }

    /// <summary>
    /// A player's id from the user id (FNV-1a of its characters).
    /// </summary>
    public static int GetHashCode(string userId)
    {
        uint hash = 2166136261;
        foreach (char c in userId ?? string.Empty)
        {
            hash = (hash ^ c) * 16777619;
        }
        return (int)(hash & (PlayerBase - 1)) | PlayerBase;
    }

    public static bool IsPlayer(int hashCode)
    {
        return hashCode >= PlayerBase;
    }

    public static void Reset()
    {
        _last = 0;
    }
}
