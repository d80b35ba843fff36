// Stand-in for Prime31's Google Play Games plug-in: there is no Play Games sign-in here, so the player stays signed out.
using System;
using UnityEngine;

namespace Prime31
{
    public enum GPGToastPlacement { Top }

    public class GPGPlayerInfo
    {
        public string playerId;
    }

    public static class PlayGameServices
    {
        private const string NotSignedIn = "Play Games sign-in is not available";

        public static void enableDebugLog(bool shouldEnable) { }

        public static void setToastSettings(GPGToastPlacement placement) { }

        public static void attemptSilentAuthentication()
        {
            authenticate();
        }

        public static void authenticate()
        {
            SdkCallbacks.Post(() => GPGManager.authenticationFailedEvent?.Invoke(NotSignedIn));
        }

        public static bool isSignedIn()
        {
            return false;
        }

        public static void signOut() { }

        // Null while no player is signed in.
        public static GPGPlayerInfo getLocalPlayerInfo()
        {
            return null;
        }

        public static void showAchievements()
        {
            Debug.Log(NotSignedIn);
        }

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { }

        public static void showLeaderboards()
        {
            Debug.Log(NotSignedIn);
        }
    }

    // The sign-in events the game listens to.
    public static class GPGManager
    {
        public static Action<string> authenticationSucceededEvent;
        public static Action<string> authenticationFailedEvent;
    }
}
