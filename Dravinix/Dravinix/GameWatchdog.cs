/*
 * Passes one-off events between points of the game through keyed SGData entries, plus a timer. A
 * Put method stores an event under a fixed key. When the key is present, the matching Seek method
 * pops it and acts: it either shows the level-up popup and submits user data, or requests a
 * user-profile update. Update must be called regularly and fires a delayed achievement refresh
 * once its time has passed.
 */
using UnityEngine;

namespace Dravinix
{
    public class GameWatchdog
    {
        const string EventKey_PlayerUpgrade = "GWE_PlayerUpgrade";
        const string EventKey_RequestUpdateUserProfile = "GWE_UpdateUserProfile";

        /// <summary>
        /// Pending flag and absolute deadline for the achievement refresh, so only one refresh can
        /// be pending at a time.
        /// </summary>
        static bool isRefreshAchievementDelay = false;
        static float refreshAchievementDelayAt;

        public GameWatchdog()
        {
        }

        public static void PutEvent_PlayerUpgrade(int level)
        {
            SGData.Put (EventKey_PlayerUpgrade, level, SGData.DataScope.Scene);
        }

        public static void SeekEvent_PlayerUpgrade()
        {
            if (SGData.HasKey (EventKey_PlayerUpgrade, SGData.DataScope.Scene)) {
                // Reads the stored level, 0 if missing, and passes it with isLevelUp set to true
                // to LevelUpPage.
                int level = SGData.PopInt (EventKey_PlayerUpgrade, 0, SGData.DataScope.Scene);
                PageParam pp = new PageParam ();
                pp ["level"] = level;
                pp ["isLevelUp"] = true;
                PageMgr.ShowPopPage ("LevelUpPage", pp);
                RoleDataManager.SubmitUserData ();
            }
        }

        public static void PutEvent_RequestUpdateUserProfile()
        {
            SGData.Put (EventKey_RequestUpdateUserProfile, true, SGData.DataScope.Game);

            // Also pops the Mark_WaitServerResponse entry in Game scope. When Han does not exist,
            // the request stays stored until a later SeekEvent_RequestUpdateUserProfile call.
            SGData.Pop ("Mark_WaitServerResponse", SGData.DataScope.Game);

            if(Han.Exist ())
                SeekEvent_RequestUpdateUserProfile ();
        }

        /// <summary>
        /// Returns true only when a request was pending and has now been sent.
        /// </summary>
        public static bool SeekEvent_RequestUpdateUserProfile()
        {
            if (SGData.HasKey (EventKey_RequestUpdateUserProfile, SGData.DataScope.Game)) {
                SGData.Pop (EventKey_RequestUpdateUserProfile, SGData.DataScope.Game);

                if (BattleManager.Exist ()) {
                    Client.Request("UpdateUserProfile");
                } else {
                    Client.Request("UpdateUserProfile");
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Each call overwrites the deadline, so only the latest delay counts. For example, a call
        /// at Time.time 10 with delay 2 runs the refresh on the first Update after 12.
        /// </summary>
        public static void RefreshAchievementDelay(float delay)
        {
            isRefreshAchievementDelay = true;
            refreshAchievementDelayAt = Time.time + delay;
        }

        public static void Update()
        {
            // The comparison is strict, so nothing fires at exactly the deadline.
            if (isRefreshAchievementDelay && Time.time > refreshAchievementDelayAt) {
                isRefreshAchievementDelay = false;
                ProfileMgr.AchievementProfile.RefreshAchievement ();
            }
        }
    }
}
