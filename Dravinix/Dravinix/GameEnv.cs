/*
 * Singleton Unity component that adds a TimeWatcher to its GameObject on Start, calls
 * GameWatchdog.Update every frame and saves the local user profile on pause and quit. An inspector
 * flag can swap a battle's terrain, and a once-per-second timer drives RepeatingCall.
 */
namespace Dravinix
{
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class GameEnv : MonoSingleton<GameEnv>
    {
        private static float REPEAT_INTERVAL = 1f;

        //是否调试
        public bool debug = false;
        //指定debug的地形
        public TerrainName debugTerrain;

        private float nextRepeatTime = 0;


        protected override void Construct()
        {

        }

        public override void Release()
        {

        }

        public TerrainName GetDebugTerrain(TerrainName originTerrain)
        {
            // With debug on, every mode except LABS_NAVAL_BATTLE gets debugTerrain instead of the
            // terrain passed in.
            if (debug)
            {
                if (BattleContext.GameMode == GameMode.LABS_NAVAL_BATTLE)
                    return originTerrain;

                return debugTerrain;
            }

            return originTerrain;
        }

        private void RepeatingCall()
        {
        }

        private void Start()
        {
            gameObject.AddComponent<TimeWatcher>();
            nextRepeatTime = Time.time + REPEAT_INTERVAL;
        }

        void Update()
        {
            GameWatchdog.Update();
            if (Time.time > nextRepeatTime)
            {
                // The next time is set from the current time rather than advanced by the interval,
                // so a long frame delays later calls instead of queuing catch-up calls.
                nextRepeatTime = Time.time + REPEAT_INTERVAL;
                RepeatingCall();
            }
        }

        // 游戏进入后台时确保本地记录保存
        private void OnApplicationPause(bool pause)
        {
            // Saves only on entering the background, not on resuming.
            if (pause)
                ProfileMgr.LocalUserProfile.Save();
        }

        private void OnApplicationQuit()
        {
            // 游戏退出时确保本地记录保存
            ProfileMgr.LocalUserProfile.Save();
        }
    }
}
