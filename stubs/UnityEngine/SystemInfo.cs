// Stand-in for Unity's UnityEngine.SystemInfo: facts about this machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        // Stable for this machine and user, as on a device.
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
        }
    }

    // Mobile device extras: nothing to vibrate and no on-screen keyboard here.
    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public class TouchScreenKeyboard
    {
        public static bool visible { get { return false; } }
    }
}
