/*
 * Unity component that watches the player's plane during a fight and records control-guide task
 * progress in FightCtrlTaskReportor. Aerobatic messages add counts at once, split by maneuver type
 * and by whether the plane is below or above two altitude thresholds. Every half second a check
 * sorts altitude and scaled speed into eight conditions and times how long each holds without a
 * break. When a condition ends, its length in seconds is kept only if it beats the stored value.
 * Start resets the reporter, so records from earlier fights are dropped when this component
 * starts.
 */
using UnityEngine;

namespace Dravinix
{
    public class FightCtrlTaskDetector : MonoBehaviour
    {
        //飞机操作引导上报

        private const float CheckInterval = 0.5f;

        private float nextCheckTime;

        //观察加载过来的数值
        private static float Altitude_10 = 15f;
        /// <summary>
        /// Heights are compared with the position's y value: below Altitude_10 counts as low and
        /// above Altitude_4000 as high.
        /// </summary>
        private static float Altitude_4000 = 3995f;
        /// <summary>
        /// Set in Start from the misc config key PlaneSpeedDisplayScale, and multiplied with the
        /// raw plane speed before the km/h thresholds are applied.
        /// </summary>
        private float planeSpeedDisplayScale = 1f;

        /// <summary>
        /// Time.time at which each timed condition began holding; 0 means the condition is not
        /// active.
        /// </summary>
        private float t507Time, t508Time, t509Time, t510Time, t517Time, t518Time, t519Time, t520Time;


        void Start()
        {
            // The first check runs half a second after start.
            nextCheckTime = Time.time + CheckInterval;
            FightCtrlTaskReportor.Reset();
            planeSpeedDisplayScale = (CfgDataCollection.GetMiscCfgData(true)).Get<float>("PlaneSpeedDisplayScale", 0);
            AddListener();
        }

        void Update()
        {
            if (Time.time > nextCheckTime)
            {
                // The next deadline is measured from now, not from the previous deadline, so
                // missed checks are never made up.
                nextCheckTime = Time.time + CheckInterval;
                Check();
            }
        }

        void OnDestroy()
        {
            RemoveListener();
        }

        private void AddListener()
        {
            Messenger<AerobaticType>.AddListener("StartAerobatic", OnStartAerobatic);
        }

        private void RemoveListener()
        {
            Messenger<AerobaticType>.RemoveListener("StartAerobatic", OnStartAerobatic);
        }

        private void OnStartAerobatic(AerobaticType aerobaticType)
        {
            bool player = false;
            Vector3 pos = Vector3.zero;
            // Altitude records need a player manager; without one only the general aerobatic
            // counts below are added. Unlike Check, this does not test whether the player is
            // alive.
            if (BattleContext.PlayerUnitManager != null)
            {
                player = true;
                pos = BattleContext.PlayerPosition;
            }
            // Every aerobatic counts toward 521, whatever its type.
            FightCtrlTaskReportor.AddRecord(521, 1);
            if ((aerobaticType == AerobaticType.RollLeft) || (aerobaticType == AerobaticType.RollRight))
            {
                FightCtrlTaskReportor.AddRecord(501, 1);
                FightCtrlTaskReportor.AddRecord(504, 1);
                if (player)
                {
                    if (pos.y < Altitude_10) FightCtrlTaskReportor.AddRecord(511, 1);
                    if (pos.y > Altitude_4000) FightCtrlTaskReportor.AddRecord(514, 1);
                }
            }
            else if (aerobaticType == AerobaticType.FlipFlop)
            {
                FightCtrlTaskReportor.AddRecord(502, 1);
                FightCtrlTaskReportor.AddRecord(505, 1);
                if (player)
                {
                    if (pos.y < Altitude_10) FightCtrlTaskReportor.AddRecord(513, 1);
                    if (pos.y > Altitude_4000) FightCtrlTaskReportor.AddRecord(516, 1);
                }
            }
            else if (aerobaticType == AerobaticType.Climbout)
            {
                FightCtrlTaskReportor.AddRecord(503, 1);
                FightCtrlTaskReportor.AddRecord(506, 1);
                if (player)
                {
                    if (pos.y < Altitude_10) FightCtrlTaskReportor.AddRecord(512, 1);
                    if (pos.y > Altitude_4000) FightCtrlTaskReportor.AddRecord(515, 1);
                }
            }
        }

        private void Check()
        {
            // While paused or during the entry animation no sample is taken, so active timers are
            // neither started nor stopped.
            if (TimeEx.IsPaused) return;
            if (EnterAnimMgr.IsAnimPlaying) return;

            bool player = false;
            Vector3 pos = Vector3.zero;
            UnitManager pl = BattleContext.PlayerUnitManager;
            // A missing or dead player makes all eight conditions false, which closes any running
            // timers below.
            if ((pl != null) && pl.IsAlive)
            {
                player = true;
                pos = BattleContext.PlayerPosition;
            }

            bool t507 = false; // 高度 4000 以上
            bool t508 = false; // 高度 10m 以下
            bool t509 = false; // 速度 2000 km/h 以上
            bool t510 = false; // 速度 600 km/h 以下 
            bool t517 = false; // 高度 10m 以下 & 速度 2000 km/h 以上
            bool t518 = false; // 高度 10m 以下 & 速度 600 km/h 以下
            bool t519 = false; // 高度 4000 以上 & 速度 2000 km/h 以上
            bool t520 = false; // 高度 4000 以上 & 速度 600 km/h 以下
            if (player)
            {
                float speed = pl.GetSpeed();
                // The thresholds compare the scaled value; with a scale of 3.6, a speed of 170
                // gives 612, which is above 600, so t510 is false.
                float kphSpeed = planeSpeedDisplayScale * speed; //taskDetail 600KM/h = 166m/s  2000KM/h = 556m/s
                t507 = pos.y > Altitude_4000;
                t508 = pos.y < Altitude_10;
                t509 = kphSpeed > 2000;
                t510 = kphSpeed < 600;

                // The combined conditions do not replace the single ones, so a low, fast plane
                // meets 508, 509 and 517 at once.
                t517 = (pos.y < Altitude_10) && (kphSpeed > 2000);
                t518 = (pos.y < Altitude_10) && (kphSpeed < 600);
                t519 = (pos.y > Altitude_4000) && (kphSpeed > 2000);
                t520 = (pos.y > Altitude_4000) && (kphSpeed < 600);
            }
            RecordTaskTime(t507, 507, ref t507Time);
            RecordTaskTime(t508, 508, ref t508Time);
            RecordTaskTime(t509, 509, ref t509Time);
            RecordTaskTime(t510, 510, ref t510Time);
            RecordTaskTime(t517, 517, ref t517Time);
            RecordTaskTime(t518, 518, ref t518Time);
            RecordTaskTime(t519, 519, ref t519Time);
            RecordTaskTime(t520, 520, ref t520Time);
        }

        /// <summary>
        /// On the first satisfied check the start time is stored, and later satisfied checks change
        /// nothing. On the first unsatisfied check the elapsed seconds are rounded up and kept only
        /// if larger than the stored value, then the timer returns to 0; e.g. entered at 10.2 and
        /// left at 13.7 gives 4. A condition still holding when checks stop is never written to the
        /// reporter.
        /// </summary>
        void RecordTaskTime(bool taskSatisfy, int taskId, ref float enterTaskTime)
        {
            if (taskSatisfy)
            {
                if (enterTaskTime <= 0)
                {
                    enterTaskTime = Time.time;
                }
            }
            else
            {
                if (enterTaskTime > 0)
                {
                    int time = Mathf.CeilToInt(Time.time - enterTaskTime);
                    FightCtrlTaskReportor.OverrideRecordIfGreater(taskId, time);
                }
                enterTaskTime = 0;
            }
        }

    }
}
