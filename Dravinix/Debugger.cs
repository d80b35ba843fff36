using System;
using System.IO;
using MyDebug;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class Debugger
{

    public static void ProcessDebug(string cmd)
    {
        cmd = cmd.Replace("Debug://", string.Empty).Trim();
        if(cmd == "LocalUserProfile")
        {
            DebugLocalUserProfile();
        }
        else if(cmd == "FindAllMaterial")
        {
            FindAllMaterials();
        }
        else if(cmd == "UnloadUnusedAsset")
        {
            Resources.UnloadUnusedAssets();
        }
        else if(cmd.StartsWith("ChangeServer"))
        {
            // Everything after "ChangeServer=" is stored under the PlayerPrefs key
            // GameServerAddress and saved at once.
            string address = cmd.Replace("ChangeServer=", string.Empty);
            PlayerPrefs.SetString("GameServerAddress", address);
            PlayerPrefs.Save();
        }
        else if(cmd == "ToggleLog")
        {
            LogManager.inst.ToggleLog();
        }
        else if(cmd.StartsWith("SetKey:"))
        {
            // Expects "SetKey:name=value"; for example, "SetKey:lang=en" stores "en" under "lang".
            // Only the first two pieces of the split on '=' are used.
            string tmpStr = cmd.Replace("SetKey:", string.Empty);
            string[] pairs = tmpStr.Split('=');
            string key = pairs[0];
            string value = pairs[1];
            SetKey(key, value);
        }
    }

    public static void DebugLocalUserProfile()
    {
        // Reaches the Android application context through JNI to get the package name, which names
        // the shared_prefs XML read below. This only works on an Android device.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        string PackageName = context.Call<string>("getPackageName");
        string dest_path = string.Format("/data/data/{0}/shared_prefs/{0}.xml", PackageName);
        if (File.Exists(dest_path))
        {
            string xmlContent = File.ReadAllText(dest_path);
            // Copies the XML unchanged into PlayerPrefs.txt under persistentDataPath, overwriting
            // any earlier copy.
            using (StreamWriter outputFile = new StreamWriter(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), false))
            {
                outputFile.Write(xmlContent);
            }
        }
        else
        {
            Debug.Log(dest_path + " not exit");
        }
    }

    public static void FindAllMaterials()
    {
        // FindObjectsOfTypeAll also returns loaded assets and hidden objects, not only materials
        // used in open scenes.
        UnityEngine.Material[] materials = Resources.FindObjectsOfTypeAll<UnityEngine.Material>();
        for(int i = 0; i < materials.Length; i++)
        {
            Debug.Log(materials[i]);
        }
        materials = null;
    }

    public static void SetKey(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
        Debug.Log(string.Format("Set {0} as {1}", key, value));
    }
}
