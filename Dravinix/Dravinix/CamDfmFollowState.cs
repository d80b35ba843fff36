/*
 * Moves a temporary camera with the player while this state is active. Enter attaches the camera
 * under the player's "gunCameraPos" child and records the start time. Execute then runs every
 * frame: it eases the field of view toward 20 while the cannon fires and toward 40 otherwise.
 * After half a second it also slides the camera's local x from the acceleration value plus the
 * state machine's followOffset. Exit restores the near clip plane and clears the smoothing
 * velocities. The one shared instance keeps its fields from one entry to the next.
 */
using UnityEngine;

namespace Dravinix
{
    public class CamDfmFollowState : CamState
    {
        private static CamDfmFollowState _instance;

        private Camera tempCamera;

        private Transform gunCameraPos;

        private float beginTime;

        private DFMStateMachine dfmStateMachine;

        private Vector3 currentAcceleration;

        /// <summary>
        /// Scales the clamped input to local units: the clamp range of ±0.4 times 10 gives at most
        /// ±4 before the cannon push.
        /// </summary>
        private float offset;

        private float fieldOfViewVelocity;

        /// <summary>
        /// SmoothDamp velocities must survive between frames; Exit zeroes them so a new entry
        /// starts from rest.
        /// </summary>
        private Vector3 offsetVelocity;

        public CamDfmFollowState()
        {

			offset=10f;

        }

        public static CamDfmFollowState GetInstacne()
        {
            if (_instance == null)
            {
                _instance = new CamDfmFollowState();
            }

            return _instance;
        }

        public override void Enter()
        {
            // Returning here leaves the fields unset; Execute then retries Enter each frame until
            // the player and target exist.
            if (BattleContext.Player == null || BattleContext.GlobalTarget == null)
                return;
            gunCameraPos = BattleContext.Player.transform.Find("gunCameraPos");
            dfmStateMachine = BattleContext.Player.GetComponent<DFMStateMachine>();

            tempCamera = MonoSingleton<CameraManager>.Inst.tempCamera;
            MonoSingleton<CameraManager>.Inst.ShowTempCamera();
            // Parenting makes the localPosition written in Execute relative to gunCameraPos.
            tempCamera.transform.parent = gunCameraPos;
            beginTime = Time.time;
        }

        public override void Execute()
        {
            if (BattleContext.Player == null || BattleContext.GlobalTarget == null)
                return;

            // Re-entering also resets beginTime, so the half-second wait before any sway starts
            // again.
            if (dfmStateMachine == null || tempCamera == null)
                Enter();

            float t = Time.time - beginTime;

            bool isCannonFiring = dfmStateMachine.playerPlaneAction.IsCannonFiring;
            if (isCannonFiring)
            {
                tempCamera.fieldOfView = Mathf.SmoothDamp(tempCamera.fieldOfView, 20f, ref fieldOfViewVelocity, 0.15f);
            }
            else
            {
                tempCamera.fieldOfView = Mathf.SmoothDamp(tempCamera.fieldOfView, 40f, ref fieldOfViewVelocity, 0.2f);
            }

            // During the first 0.5 s only the zoom changes and the position is left alone.
            if (t<0.5f)
                return;
           
            //获取加速计返回值
            if (ProfileMgr.LocalUserProfile.IsControlPad)
            {
                currentAcceleration = FlightAcceleration.currentAcceleration;
            }
            else
            {
                currentAcceleration = FlightAcceleration.currentAcceleration;
            }
          

            Vector3 FollowOffsetTemp = tempCamera.transform.localPosition;

            // Example: acceleration y 0.3 plus followOffset 0.2 gives 0.5, which is clamped to
            // 0.4, times 10 gives 4.
            float output_y = Mathf.Clamp( (currentAcceleration.y+dfmStateMachine.followOffset),-0.4f,0.4f) * offset;

            if (isCannonFiring)
            {
                // Pushes the value 1.5 further from zero: 4 becomes 5.5 and -2 becomes -3.5, while
                // exactly 0 goes to +1.5.
                output_y += output_y < 0 ? -1.5f:1.5f;
            }

            // Only x is smoothed; y and z keep their current local values.
            FollowOffsetTemp.x = Mathf.SmoothDamp(FollowOffsetTemp.x, output_y, ref offsetVelocity.x, 0.5f);

            tempCamera.transform.localPosition = FollowOffsetTemp;
        }

        public override void Exit()
        {
            if (tempCamera)
            {
                tempCamera.nearClipPlane= CameraManager.nearClipPlane;
            }

            fieldOfViewVelocity = 0;
            offsetVelocity = Vector3.zero;
            dfmStateMachine = null;
        }
    }
}
