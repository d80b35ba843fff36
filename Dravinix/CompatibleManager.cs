/*
 * Moves settings stored directly in PlayerPrefs to where they are kept now, then deletes the old
 * keys. CompatibleCheck runs the avatar, plane, push plane, push pack and other steps in turn,
 * then saves LocalUserProfileManager so everything copied into it persists. Planes go to
 * PlaneRecordMgr, the remaining values go to LocalUserProfileManager, and a differing avatar is
 * sent to the server. Because each copied key is deleted, a later run finds nothing left to move.
 */
#region
using System;
using UnityEngine;
using MiniJSON;
#endregion

public class CompatibleManager : MonoSingleton<CompatibleManager>
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void CompatibleCheck()
    {
        // avatar
        CkeckAvatar();
        CheckPlane();
        CheckPushPlane();
        CheckPushPack();
        CheckOther();
        
        // Saving comes last, after every step has written into LocalUserProfileManager.
        MonoSingleton<LocalUserProfileManager>.inst.Save();
    }

    void CkeckAvatar()
    {
        // avatar
        if (PlayerPrefs.HasKey("UserAvatar"))
        {
            string saveAvater = PlayerPrefs.GetString("UserAvatar");
            // Only a non-empty saved avatar that differs from the profile is sent; an empty or
            // matching value leaves the key in place.
            if (!string.IsNullOrEmpty(saveAvater))
            {
                if (saveAvater != UserProfile.inst.UserAvatar)
                {
                    // The key is removed before the ChangeAvatar request is sent, so a later run
                    // does not send the request again.
                    PlayerPrefs.DeleteKey("UserAvatar");
                    MonoSingleton<Client>.inst.Request("ChangeAvatar", new System.Object[] { saveAvater });
                }
            }
        }
    }

    void CheckPlane()
    {
        // Each plane key is checked on its own; an absent key leaves the matching PlaneRecordMgr
        // value unchanged.
        if (PlayerPrefs.HasKey("CurrentPlane"))
        {
            Singleton<PlaneRecordMgr>.inst.CurrentPlane = PlayerPrefs.GetString("CurrentPlane", "J7");
            PlayerPrefs.DeleteKey("CurrentPlane");
        }
        if (PlayerPrefs.HasKey("Plane1"))
        {
            Singleton<PlaneRecordMgr>.inst.Plane1 = PlayerPrefs.GetString("Plane1");
            PlayerPrefs.DeleteKey("Plane1");
        }
        if (PlayerPrefs.HasKey("Plane2"))
        {
            Singleton<PlaneRecordMgr>.inst.Plane2 = PlayerPrefs.GetString("Plane2");
            PlayerPrefs.DeleteKey("Plane2");
        }
        if (PlayerPrefs.HasKey("Plane3"))
        {
            Singleton<PlaneRecordMgr>.inst.Plane3 = PlayerPrefs.GetString("Plane3");
            PlayerPrefs.DeleteKey("Plane3");
        }
    }

    void CheckPushPlane()
    {
        if (PlayerPrefs.HasKey("LastPushPlane"))
        {
            // Times and flags are copied as strings, exactly as they were stored.
            MonoSingleton<LocalUserProfileManager>.inst.SetString("LastPushPlane", PlayerPrefs.GetString("LastPushPlane"));
            PlayerPrefs.DeleteKey("LastPushPlane");
        }
        if (PlayerPrefs.HasKey("LastAutoPushPlaneTime"))
        {
            MonoSingleton<LocalUserProfileManager>.inst.SetString("LastAutoPushPlaneTime", PlayerPrefs.GetString("LastAutoPushPlaneTime"));
            PlayerPrefs.DeleteKey("LastAutoPushPlaneTime");
        }
    }

    void CheckPushPack()
    {
        if (PlayerPrefs.HasKey("LastAutoPushPackTime"))
        {
            MonoSingleton<LocalUserProfileManager>.inst.SetString("LastAutoPushPackTime", PlayerPrefs.GetString("LastAutoPushPackTime"));
            PlayerPrefs.DeleteKey("LastAutoPushPackTime");
        }
        if (PlayerPrefs.HasKey("StarterPack"))
        {
            MonoSingleton<LocalUserProfileManager>.inst.SetString("StarterPack", PlayerPrefs.GetString("StarterPack"));
            PlayerPrefs.DeleteKey("StarterPack");
        }
        if (PlayerPrefs.HasKey("LastAutoSpecialPushPackTime"))
        {
            MonoSingleton<LocalUserProfileManager>.inst.SetString("LastAutoSpecialPushPackTime", PlayerPrefs.GetString("LastAutoSpecialPushPackTime"));
            PlayerPrefs.DeleteKey("LastAutoSpecialPushPackTime");
        }
    }

    void CheckOther()
    {
        if (PlayerPrefs.HasKey("DoubleClickSwitchCloseUp"))
        {
            // This value is copied as an int, unlike the string values of the other steps.
            MonoSingleton<LocalUserProfileManager>.inst.SetInt("DoubleClickSwitchCloseUp", PlayerPrefs.GetInt("DoubleClickSwitchCloseUp"));
            PlayerPrefs.DeleteKey("DoubleClickSwitchCloseUp");
        }
    }

    #region implement MonoSingleton
    public override void Release()
    {
    }
    #endregion
}
