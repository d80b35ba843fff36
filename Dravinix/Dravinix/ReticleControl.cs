/*
 * Places and orients the aiming reticle on the HUD canvas each frame from the player's plane, and
 * animates a separate DFM marker when the plane's CanDFM result changes. Update projects two fixed
 * points in the plane's LayerX space through the current camera. It maps them into this
 * RectTransform's space with the HUD camera, hiding any point that falls behind the camera.
 * LateUpdate then rolls the reticle and centre with the plane, counter-rolls the level bar against
 * the camera, and calls RotateAim. RotateAim starts a half-second coroutine only when CanDFM
 * changes. The keeper and plane action are looked up on first use and cached.
 */
namespace Dravinix
{
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;
    using XLua;

    public class ReticleControl : MonoBehaviour
    {
        /// <summary>
        /// Cached in Start and passed as the canvas camera when screen points are converted into
        /// this rect's local space.
        /// </summary>
        private Camera _hudCamera;
        public RectTransform AimLevelTrans;
        public RectTransform AimReticleTrans;
        public Image AimDFM;
        public RectTransform AimCenter;
        /// <summary>
        /// The last CanDFM value seen. RotateAim compares against it so that the transition
        /// coroutine starts only on a change.
        /// </summary>
        private bool _lastCanDFM;
        private RectTransform myRect;
        public Vector3 Pos1;
        public Vector3 Pos2;
        private PlayerPlaneHierarchyKeeper _keeper;
        private PlayerPlaneAction _planeAction;
        /// <summary>
        /// An off-screen spot used to hide an element by moving it rather than disabling it.
        /// </summary>
        private static readonly Vector3 InvisablePoint = new Vector3(0f, -1000f, 0f);
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Start;
        private static DelegateBridge __Hotfix0_Update;
        private static DelegateBridge __Hotfix0_LateUpdate;
        private static DelegateBridge __Hotfix0_RotateAim;
        private static DelegateBridge __Hotfix0_RotateAim_Real;

        public ReticleControl()
        {
            // Points along local z in LayerX space. Pos1 (900) positions the reticle and Pos2
            // (135) positions the aim centre.
            this.Pos1 = new Vector3(0f, 0f, 900f);
            this.Pos2 = new Vector3(0f, 0f, 135f);
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
        }

        private void LateUpdate()
        {
            DelegateBridge bridge = __Hotfix0_LateUpdate;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else if ((this._keeper != null) && (MonoSingleton<CameraManager>.Inst.CurrentCamera != null))
            {
                float x = 0f;
                float y = 0f;
                // Reticle roll is the sum of the two plane rotation rolls, so 10° plus 20° gives
                // 30°. The level bar then takes the negated camera roll in world space, cancelling
                // the camera's roll.
                float z = this._keeper.FighterRotate.localEulerAngles.z;
                Vector3 localEulerAngles = this._keeper.AeroRotate.localEulerAngles;
                Vector3 reticleAngles = new Vector3(x, y, z + localEulerAngles.z);
                this.AimReticleTrans.localEulerAngles = reticleAngles;
                this.AimCenter.transform.localEulerAngles = reticleAngles;
                RectTransform aimLevelTrans = this.AimLevelTrans;
                float levelX = 0f;
                float levelY = 0f;
                localEulerAngles = MonoSingleton<CameraManager>.Inst.CurrentCamera.transform.eulerAngles;
                aimLevelTrans.eulerAngles = new Vector3(levelX, levelY, -localEulerAngles.z);
                // Runs once per frame, and only while a keeper and a current camera exist.
                this.RotateAim();
            }
        }

        private void RotateAim()
        {
            DelegateBridge bridge = __Hotfix0_RotateAim;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else if (!ProfileMgr.LocalUserProfile.IsOpenDFM)
            {
                // With DFM switched off in the profile, the last value is forced to false. Turning
                // DFM back on while CanDFM is true then triggers the show animation.
                this._lastCanDFM = false;
            }
            else
            {
                if (this._planeAction == null)
                {
                    this._planeAction = BattleContext.PlayerUnitManager.Action as PlayerPlaneAction;
                }
                if (this._planeAction != null)
                {
                    bool flag = this._planeAction.CanDFM();
                    if (this._lastCanDFM != flag)
                    {
                        // Stopping any running transition first lets a quick flip reverse the
                        // animation instead of running two at once.
                        base.StopAllCoroutines();
                        base.StartCoroutine(this.RotateAim_Real(flag));
                    }
                    this._lastCanDFM = flag;
                }
            }
        }

        private IEnumerator RotateAim_Real(bool canDFM)
        {
            DelegateBridge bridge = __Hotfix0_RotateAim_Real;
            if (bridge != null)
            {
                // The hook may supply its own enumerator. Otherwise the routine below is returned
                // unstarted and runs once StartCoroutine drives it.
                return bridge.__Gen_Delegate_Imp459(this, canDFM);
            }
            return this.RotateAimRoutine(canDFM);
        }

        private IEnumerator RotateAimRoutine(bool canDFM)
        {
            float duration = 0.5f;
            float timer = 0f;
            float fromAngle = 0f;
            float toAngle = -90f;
            // Showing rotates from 0° to −90°, fades alpha in and shrinks scale from 2 to 1.
            // Hiding rotates from 90° to 0°, fades out and grows scale from 1 to 2, then disables
            // the image.
            if (!canDFM)
            {
                fromAngle = 90f;
                toAngle = 0f;
            }
            // The image is enabled only when DFM is on in the profile, but the animation runs
            // either way.
            this.AimDFM.enabled = ProfileMgr.LocalUserProfile.IsOpenDFM;
            while (timer < duration)
            {
                timer += Time.deltaTime;
                // Clamping makes the last step land exactly on ratio 1. With 0.2 s frames, for
                // example, the timer goes 0.2, 0.4, 0.5, so the transition takes three frames.
                timer = Mathf.Clamp(timer, 0f, duration);
                float timeRatio = timer / duration;
                this.AimDFM.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.LerpAngle(fromAngle, toAngle, timeRatio));
                if (canDFM)
                {
                    Color color = this.AimDFM.color;
                    color.a = Mathf.Lerp(0f, 1f, timeRatio);
                    this.AimDFM.color = color;
                    this.AimDFM.transform.localScale = Vector3.Lerp(Vector3.one * 2f, Vector3.one, timeRatio);
                }
                else
                {
                    Color color2 = this.AimDFM.color;
                    color2.a = Mathf.Lerp(1f, 0f, timeRatio);
                    this.AimDFM.color = color2;
                    this.AimDFM.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 2f, timeRatio);
                }
                yield return null;
            }
            if (!canDFM)
            {
                this.AimDFM.enabled = false;
            }
        }

        private void Start()
        {
            DelegateBridge bridge = __Hotfix0_Start;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                this._hudCamera = MonoSingleton<CameraManager>.Inst.HUDCamera;
                base.transform.position = Vector3.zero;
                this.AimDFM.enabled = false;
                // The marker stays hidden until the first CanDFM change. This rect is cached for
                // the screen-to-local conversions in Update.
                this.myRect = base.GetComponent<RectTransform>();
            }
        }

        private void Update()
        {
            DelegateBridge bridge = __Hotfix0_Update;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else if (((BattleContext.PlayerUnitManager != null) && BattleContext.PlayerUnitManager.IsAlive) && (MonoSingleton<CameraManager>.Inst.CurrentCamera && !MonoSingleton<BattleManager>.Inst.IsInMovie))
            {
                // Runs only while the player unit is alive, a current camera exists and no movie
                // is playing; otherwise the whole rect is moved to InvisablePoint.
                base.transform.localPosition = Vector3.zero;
                if (this._keeper == null)
                {
                    this._keeper = BattleContext.PlayerUnitManager.Keeper as PlayerPlaneHierarchyKeeper;
                }
                if (this._keeper != null)
                {
                    Vector3 reticleWorld = this._keeper.LayerX.TransformPoint(this.Pos1);
                    Vector3 reticleScreen = MonoSingleton<CameraManager>.Inst.CurrentCamera.WorldToScreenPoint(reticleWorld);
                    // WorldToScreenPoint gives z ≤ 0 for a point behind the camera, and that point
                    // is hidden. z is zeroed before the 2D conversion.
                    if (reticleScreen.z > 0f)
                    {
                        reticleScreen.z = 0f;
                        Vector2 reticleLocal;
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.myRect, reticleScreen, this._hudCamera, out reticleLocal);
                        this.AimReticleTrans.anchoredPosition = reticleLocal;
                    }
                    else
                    {
                        this.AimReticleTrans.anchoredPosition3D = InvisablePoint;
                    }
                    Vector3 centerWorld = this._keeper.LayerX.TransformPoint(this.Pos2);
                    Vector3 centerScreen = MonoSingleton<CameraManager>.Inst.CurrentCamera.WorldToScreenPoint(centerWorld);
                    if (centerScreen.z > 0f)
                    {
                        centerScreen.z = 0f;
                        Vector2 centerLocal;
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.myRect, centerScreen, this._hudCamera, out centerLocal);
                        // Outside the SecCam view, the centre sits 22 units higher than its
                        // projected point.
                        if (!MonoSingleton<CameraManager>.Inst.IsCurCam(CameraType.SecCam))
                        {
                            centerLocal.y += 22f;
                        }
                        this.AimCenter.anchoredPosition = centerLocal;
                    }
                    else
                    {
                        this.AimCenter.anchoredPosition3D = InvisablePoint;
                    }
                }
            }
            else
            {
                this.myRect.anchoredPosition3D = InvisablePoint;
            }
        }
    }
}
