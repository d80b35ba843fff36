/*
 * Lazily loads three identifiers from PlayerPrefs, generating and saving each one the first time
 * it is missing, and caches them in static fields. UserId falls back to DeviceId, so the first
 * read of UserId on a fresh install also creates and stores DeviceId. DeviceId comes from the
 * Unity device identifier with hyphens removed, forced to exactly 32 characters; InstallId is a
 * fresh GUID.
 */
using UnityEngine;

public class Identifys
{
    private static string userId;
    public static string UserId
    {
        get
        {
            // An empty cache counts as unloaded, so every read re-checks PlayerPrefs until a
            // non-empty value is held.
            if (string.IsNullOrEmpty(userId))
            {
                if (PlayerPrefs.HasKey("UserId"))
                {
                    userId = PlayerPrefs.GetString("UserId");
                }
                else
                {
                    userId = DeviceId;
                    PlayerPrefs.SetString("UserId", userId);
                    PlayerPrefs.Save();
                }
            }
            return userId;
        }
        set
        {
			userId = value;
			// Assigning null deletes the stored key, so the next read regenerates UserId from
			// DeviceId; any other value, including an empty string, is saved as given.
			if (userId != null)
            {
                PlayerPrefs.SetString("UserId", userId);
                PlayerPrefs.Save();
            }
			else
			{
				PlayerPrefs.DeleteKey ("UserId");
				PlayerPrefs.Save();
			}
        }
    }

    private static string deviceId;
    public static string DeviceId
    {
        get
        {
            if (string.IsNullOrEmpty(deviceId))
            {
                if (PlayerPrefs.HasKey("DeviceId"))
                {
                    deviceId = PlayerPrefs.GetString("DeviceId");
                }
                else
                {
                    deviceId = SystemInfo.deviceUniqueIdentifier;
                    deviceId = deviceId.Replace("-", string.Empty);
                    // For example, a 40-character identifier keeps its first 32 characters, while
                    // a 16-character one gets 16 '0' characters appended.
                    if (deviceId.Length > 32)
                    {
                        deviceId = deviceId.Substring(0, 32);
                    }
                    else
                    {
                        deviceId = deviceId.PadRight(32, '0');
                    }
                    PlayerPrefs.SetString("DeviceId", deviceId);
                    PlayerPrefs.Save();
                }
            }
            return deviceId;
        }
    }

    private static string installId;
    public static string InstallId
    {
        get
        {
            if (string.IsNullOrEmpty(installId))
            {
                if (PlayerPrefs.HasKey("InstallId"))
                {
                    installId = PlayerPrefs.GetString("InstallId");
                }
                else
                {
                    // The "N" format yields 32 hex digits with no hyphens, the same length as
                    // DeviceId.
                    installId = System.Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString("InstallId", installId);
                    PlayerPrefs.Save();
                }
            }
            return installId;
        }
    }
}
