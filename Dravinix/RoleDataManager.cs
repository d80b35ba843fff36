/*
 * Records the user's level on each call, returning early when it equals the last recorded level.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp]
public static class RoleDataManager
{
    static int _level;
    
    public static void SubmitUserData()
    {
        if (_level == Singleton<UserProfile>.Inst.Level)
        {
            return;
        }
        _level = Singleton<UserProfile>.Inst.Level;
    }
}
