using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace Common
{
    public static class Utility
    {
        public static bool InternetReachabe
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// False when the app has been changed after it was built.
        /// </summary>
        public static bool Genuine
        {
            get { return Application.genuine; }
        }

        /// <summary>
        /// Name of the platform's folder of asset bundles.
        /// </summary>
        public static string GetPlatformName()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                    return "OSX";
                default:
                    return "Windows";
            }
        }

        /// <summary>
        /// A POST of json to url, not sent yet.
        /// </summary>
        public static UnityWebRequest PostJson(string url, string json)
        {
            var www = new UnityWebRequest(url, "POST");
            www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");
            return www;
        }

        /// <summary>
        /// Sets the screen size and waits a frame for it to take effect.
        /// </summary>
        public static IEnumerator SetResolution(int width, int height, bool fullscreen)
        {
            Screen.SetResolution(width, height, fullscreen);
            yield return null;
        }
    }
}
