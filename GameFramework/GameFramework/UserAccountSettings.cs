using UnityEngine;

namespace GameFramework
{
    /// <summary>
    /// Settings asset of the account service, loaded through Loader.UserAccountSettingsLoader.
    /// </summary>
    public class UserAccountSettings : ScriptableObject
    {
    }
}
