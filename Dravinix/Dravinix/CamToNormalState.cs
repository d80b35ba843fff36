/*
 * Blends the temporary camera back onto the main camera. Enter copies the current camera's field
 * of view and shows the temporary camera. It then parents that camera to the main camera and
 * tweens its local position and rotation to zero over 0.8 s. Execute eases the field of view
 * toward the main camera's and hands control back after 2 s, or at once if either camera is
 * missing. A dead or missing player, or a missing camera, ends the state inside Enter.
 */
using UnityEngine;

namespace Dravinix
{
    public class CamToNormalState : CamState
    {
        private static CamToNormalState _instance;

        private Camera tempCamera;

        private Camera mainCamera;

        private float beginTime;

        private float fieldOfViewVelocity;

        public static CamToNormalState GetInstacne()
        {
            if (_instance == null)
            {
                _instance = new CamToNormalState();
            }

            return _instance;
        }

        public override void Enter()
        {
            UnitManager tempUnitManager = BattleContext.PlayerUnitManager;
            if (tempUnitManager == null || tempUnitManager.IsAlive == false)
            {
                machine.ToNormalState();
                return;
            }

            tempCamera = MonoSingleton<CameraManager>.Inst.tempCamera;
            mainCamera = MonoSingleton<CameraManager>.Inst.mainCamera;

            if (tempCamera == null || mainCamera == null)
            {
                machine.ToNormalState();
                return;
            }

            // Copying the current field of view keeps the switch to the temporary camera from
            // jumping in zoom.
            tempCamera.fieldOfView = MonoSingleton<CameraManager>.Inst.CurrentCamera.fieldOfView;

            MonoSingleton<CameraManager>.Inst.ShowTempCamera();

            tempCamera.nearClipPlane = CameraManager.nearClipPlaneForDfm;

            // Under the main camera, a zero local position and rotation match the main camera's
            // own pose, so the tweens end exactly on it.
            tempCamera.transform.parent = mainCamera.transform;

            // Stops tweens still running on this object so they do not fight the new ones.
            iTween.Stop(tempCamera.gameObject);

            iTween.MoveTo(tempCamera.gameObject, iTween.Hash(
                "position", Vector3.zero,
                "islocal", true,
                "time", 0.8f,
                "easetype", iTween.EaseType.easeOutQuad));

            iTween.RotateTo(tempCamera.gameObject, iTween.Hash(
                "rotation", Vector3.zero,
                "islocal", true,
                "time", 0.8f,
                "easetype", iTween.EaseType.easeOutQuad));

            beginTime = Time.time;
        }

        public override void Execute()
        {
            if (tempCamera != null && mainCamera != null)
            {
                float t = Time.time - beginTime;

                if (MonoSingleton<CameraManager>.Inst.mainCamera != null)
                {
                    tempCamera.fieldOfView = Mathf.SmoothDamp(tempCamera.fieldOfView, MonoSingleton<CameraManager>.Inst.mainCamera.fieldOfView, ref fieldOfViewVelocity, 0.5f);
                }

                // Two seconds leaves 1.2 s after the 0.8 s tweens for the field of view to settle.
                if (t > 2f)
                {
                    // Exit does not run here; it runs only when ChangeCamState replaces this
                    // state.
                    machine.ToNormalState();
                }
            }
            else
            {

                machine.ToNormalState();

            }
        }

        public override void Exit()
        {
            // Undoes the near clip plane that Enter set for the transition.
            tempCamera.nearClipPlane = CameraManager.nearClipPlane;

            fieldOfViewVelocity = 0;
        }
    }
}
