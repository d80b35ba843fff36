/*
 * Drives a HUD ring that appears when "ShowDfmRing" is broadcast, follows the player's locked
 * target on screen while a follow timer runs down, and then fades out. Update advances a small
 * state machine held in ringStatus each frame. ChangeStatus is the only place that assigns
 * ringStatus; it also stamps enterStatusTime and resets the SmoothDamp velocities, and Update
 * reads both to time fades and movement. UpdateDfmIn turns the remaining follow fraction into the
 * inner ring's fill, the shiny marker's angle and a red warning colour. Every method first checks
 * its static DelegateBridge and, when one is set, hands the call to it and skips the C# body.
 */
namespace Dravinix
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using XLua;

    public class DfmGuiControl : MonoBehaviour
    {
        public Image dfmInTexture;
        public Image dfmOutTexture;
        public Image shinyImage;
        public Transform shinyAnchor;
        private DfmShinyEffet shinyEffet;
        private DfmShinyEffet circleEffet;
        private Vector3 moveVelocity;
        private Vector3 scaleVelocity;
        /// <summary>
        /// Ring radius in screen pixels. IsTargetInDfmRing counts a target as inside when its
        /// projected point lies closer than this to the screen centre.
        /// </summary>
        private static float dfmRingDis = 300f;
        private static Color NormalColor = UIDataUtils.ConvertColor(0xff, 0xff, 0xff, 0xff);
        /// <summary>
        /// NormalColor is opaque white. RedColor tints the inner ring once less than a quarter of
        /// the follow time remains.
        /// </summary>
        private static Color RedColor = UIDataUtils.ConvertColor(0xff, 40, 40, 0xff);
        private DFMRingStatus ringStatus;
        /// <summary>
        /// Time.time when the current status was entered. The Bringin and Bringout fades measure
        /// their elapsed time from it.
        /// </summary>
        private float enterStatusTime;
        /// <summary>
        /// Total follow time, read from the plane property on Bringin. It is the divisor for the
        /// remaining fraction shown by the inner ring.
        /// </summary>
        private float dfmFollowSustain;
        /// <summary>
        /// Seconds of follow time left. Update counts it down in Bringin, Trace and MoveBack, and
        /// it is zeroed on Idle and on a forced quit.
        /// </summary>
        private float dfmFollowLeftTime;
        private Vector2 centerOfScreen;
        /// <summary>
        /// When this is 1, losing the target in Trace sends the ring back to the centre via
        /// MoveBack instead of broadcasting "DfmExit".
        /// </summary>
        private static int DfmContinuousMode = 0;
        /// <summary>
        /// Static hook slots. Each method below checks its own slot first and, if it is set,
        /// delegates to it instead of running its body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Awake;
        private static DelegateBridge __Hotfix0_Start;
        private static DelegateBridge __Hotfix0_OnDestroy;
        private static DelegateBridge __Hotfix0_AddListener;
        private static DelegateBridge __Hotfix0_RemoveListener;
        private static DelegateBridge __Hotfix0_ChangeStatus;
        private static DelegateBridge __Hotfix0_Update;
        private static DelegateBridge __Hotfix0_OnShowDfmRing;
        private static DelegateBridge __Hotfix0_OnUnShowDfmRing;
        private static DelegateBridge __Hotfix0_OnForceQuitDfm;
        private static DelegateBridge __Hotfix0_UpdateDfmIn;
        private static DelegateBridge __Hotfix0_SetAlpha;
        private static DelegateBridge __Hotfix0_IsTargetInDfmRing;

        public DfmGuiControl()
        {
            this.moveVelocity = Vector3.zero;
            this.scaleVelocity = Vector3.zero;
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
        }

        private void Awake()
        {
            DelegateBridge bridge = __Hotfix0_Awake;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
                return;
            }
            // circleEffet pulses the inner ring texture and shinyEffet pulses the marker image.
            // Both textures start invisible, and the ring starts Idle, which also hides the shiny
            // anchor.
            this.shinyEffet = new DfmShinyEffet(this.shinyImage);
            this.circleEffet = new DfmShinyEffet(this.dfmInTexture);
            this.SetAlpha(this.dfmInTexture, 0f);
            this.SetAlpha(this.dfmOutTexture, 0f);
            this.ChangeStatus(DFMRingStatus.Idle);
        }

        private void AddListener()
        {
            DelegateBridge bridge = __Hotfix0_AddListener;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
                return;
            }
            // These handlers are registered in Start and removed again in OnDestroy.
            Messenger.AddListener("ShowDfmRing", new Messegers.Callback(this.OnShowDfmRing));
            Messenger.AddListener("UnShowDfmRing", new Messegers.Callback(this.OnUnShowDfmRing));
        }

        private void RemoveListener()
        {
            DelegateBridge bridge = __Hotfix0_RemoveListener;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
                return;
            }
            Messenger.RemoveListener("ShowDfmRing", new Messegers.Callback(this.OnShowDfmRing));
            Messenger.RemoveListener("UnShowDfmRing", new Messegers.Callback(this.OnUnShowDfmRing));
        }

        private void ChangeStatus(DFMRingStatus status)
        {
            DelegateBridge bridge = __Hotfix0_ChangeStatus;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp546(this, status);
                return;
            }
            // The low-time pulse started by UpdateDfmIn is reset on entry to Idle, Bringin or
            // Bringout. Trace and MoveBack keep it running while time stays low.
            if ((((status == DFMRingStatus.Idle) || (status == DFMRingStatus.Bringin)) || (status == DFMRingStatus.Bringout)) && this.circleEffet.IsTweening)
            {
                this.circleEffet.Reset();
            }
            // This is recorded before any branch, so a nested ChangeStatus call below overwrites
            // it with its own entry time.
            this.enterStatusTime = Time.time;
            this.ringStatus = status;
            if (status == DFMRingStatus.Idle)
            {
                this.dfmFollowLeftTime = 0f;
            }
            else if (status == DFMRingStatus.Bringin)
            {
                // The ring starts three times larger, at the centre, fully transparent and with a
                // full inner ring. Update then shrinks and fades it in over 0.5 s.
                base.transform.localScale = 3f * Vector3.one;
                base.transform.localPosition = Vector3.zero;
                this.SetAlpha(this.dfmInTexture, 0f);
                this.SetAlpha(this.dfmOutTexture, 0f);
                this.UpdateDfmIn(1f);
                this.dfmInTexture.enabled = true;
                this.dfmOutTexture.enabled = true;
                this.moveVelocity = Vector3.zero;
                this.scaleVelocity = Vector3.zero;
                // Follow time comes from the player's plane. If the keeper is not a
                // PlayerPlaneHierarchyKeeper, the previous sustain and remaining time stay as they
                // were.
                PlayerPlaneHierarchyKeeper inst = BattleContext.PlayerUnitManager.Keeper as PlayerPlaneHierarchyKeeper;
                if (inst != null)
                {
                    this.dfmFollowSustain = (float) inst.PlayerPlaneAction.PlaneProperty.DFMFollowTime;
                    this.dfmFollowLeftTime = this.dfmFollowSustain;
                }
            }
            else if ((status != DFMRingStatus.Trace) && ((status == DFMRingStatus.Bringout) && (this.dfmFollowLeftTime > 0f)))
            {
                this.ChangeStatus(DFMRingStatus.MoveBack);
            }
            // The shiny marker is shown and animated for every status except Idle.
            if (status == DFMRingStatus.Idle)
            {
                this.shinyEffet.StopEffect();
                this.shinyAnchor.gameObject.SetActive(false);
            }
            else
            {
                this.shinyEffet.StartEffect();
                this.shinyAnchor.gameObject.SetActive(true);
            }
            // Velocities are reset last so that every state change starts its SmoothDamp from
            // rest.
            this.moveVelocity = Vector3.zero;
            this.scaleVelocity = Vector3.zero;
        }

        private bool IsTargetInDfmRing(Vector3 targetPosition)
        {
            DelegateBridge bridge = __Hotfix0_IsTargetInDfmRing;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp547(this, targetPosition);
            }
            // The Vector2 conversion drops the screen depth. For example, with a centre of (960,
            // 540) and a target projected at (1200, 540), the distance is 240, which is under 300,
            // so the target is inside.
            Vector3 screenPoint = MonoSingleton<CameraManager>.Inst.CurrentCamera.WorldToScreenPoint(targetPosition);
            float distance = Vector2.Distance(screenPoint, this.centerOfScreen);
            return (distance < dfmRingDis);
        }

        private void OnDestroy()
        {
            DelegateBridge bridge = __Hotfix0_OnDestroy;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                // Unregisters the two message handlers added in Start.
                this.RemoveListener();
            }
        }

        private void OnForceQuitDfm()
        {
            DelegateBridge bridge = __Hotfix0_OnForceQuitDfm;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else if ((this.ringStatus != DFMRingStatus.Idle) && (this.ringStatus != DFMRingStatus.Bringout))
            {
                // The quit is ignored when the ring is already Idle or fading out, so the fade is
                // not restarted. Zeroing the follow time keeps ChangeStatus from turning this
                // Bringout into MoveBack.
                this.dfmFollowLeftTime = 0f;
                this.ChangeStatus(DFMRingStatus.Bringout);
            }
        }

        private void OnShowDfmRing()
        {
            DelegateBridge bridge = __Hotfix0_OnShowDfmRing;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                // Every show message restarts the bring-in, even in the middle of a trace, and
                // reloads the follow time.
                this.ChangeStatus(DFMRingStatus.Bringin);
            }
        }

        private void OnUnShowDfmRing()
        {
            DelegateBridge bridge = __Hotfix0_OnUnShowDfmRing;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                // Hiding the ring goes through the same path as a forced quit.
                this.OnForceQuitDfm();
            }
        }

        private void SetAlpha(Image image, float alpha)
        {
            DelegateBridge bridge = __Hotfix0_SetAlpha;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp291(this, image, alpha);
            }
            else if (image != null)
            {
                // Only alpha changes and RGB is kept, so a red inner ring stays red while it
                // fades.
                Color color = image.color;
                color.a = alpha;
                image.color = color;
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
                this.AddListener();
                // Computed once here, so IsTargetInDfmRing keeps using the screen size from Start.
                this.centerOfScreen = new Vector2(((float) Screen.width) * 0.5f, ((float) Screen.height) * 0.5f);
            }
        }

        private void Update()
        {
            DelegateBridge bridge = __Hotfix0_Update;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else if (this.ringStatus == DFMRingStatus.Bringin)
            {
                // Over 0.5 s, alpha rises from 0 to 1 and scale falls from 3 to 0.9. For example,
                // at 0.25 s the ratio is 0.5, giving alpha 0.5 and scale 1.95. After that, both
                // textures are set opaque and the ring switches to Trace.
                float alpha = 0f;
                float duration = 0.5f;
                float scale = 3f;
                float elapsed = Time.time - this.enterStatusTime;
                if (elapsed < duration)
                {
                    float ratio = elapsed / duration;
                    alpha = Mathf.Clamp01(ratio);
                    this.SetAlpha(this.dfmInTexture, alpha);
                    this.SetAlpha(this.dfmOutTexture, alpha);
                    scale = Mathf.Lerp(scale, 0.9f, ratio);
                    base.transform.localScale = scale * Vector3.one;
                }
                else
                {
                    this.SetAlpha(this.dfmInTexture, 1f);
                    this.SetAlpha(this.dfmOutTexture, 1f);
                    this.ChangeStatus(DFMRingStatus.Trace);
                }
                // The follow timer already runs during the bring-in, so the inner ring starts
                // draining before tracking begins.
                this.dfmFollowLeftTime -= Time.deltaTime;
                float dfmLeftVal = Mathf.Clamp01(this.dfmFollowLeftTime / this.dfmFollowSustain);
                this.UpdateDfmIn(dfmLeftVal);
            }
            else if (this.ringStatus == DFMRingStatus.Trace)
            {
                this.dfmFollowLeftTime -= Time.deltaTime;
                // Trace ends in Bringout when the state machine reports None, when the player
                // keeper is missing, or when the follow time is used up.
                if (DFMStateMachine.dfmStateEnum != global::DfmStateEnum.None)
                {
                    PlayerPlaneHierarchyKeeper inst = BattleContext.PlayerUnitManager.Keeper as PlayerPlaneHierarchyKeeper;
                    if (inst == null)
                    {
                        this.ChangeStatus(DFMRingStatus.Bringout);
                    }
                    else if (this.dfmFollowLeftTime > 0f)
                    {
                        float leftRatio = Mathf.Clamp01(this.dfmFollowLeftTime / this.dfmFollowSustain);
                        this.UpdateDfmIn(leftRatio);
                        Transform lockedTarget = inst.PlayerPlaneAction.LockedTarget;
                        // The ring follows the target only while the target projects within
                        // dfmRingDis of the screen centre.
                        if ((lockedTarget != null) && this.IsTargetInDfmRing(lockedTarget.position))
                        {
                            Vector3 planePosition = inst.Root.position;
                            Vector3 targetPosition = lockedTarget.position;
                            Vector3 offset = targetPosition - planePosition;
                            float distance = offset.magnitude;
                            // Nearer targets give a bigger ring. Distance 650 gives 1.2 − 600/3000
                            // = 1.0, and distance 1850 gives 0.6. Anything nearer than 650 clamps
                            // to 1, and anything beyond 1850 clamps to 0.6.
                            float targetScale = 1.2f - ((distance - 50f) / 3000f);
                            targetScale = Mathf.Clamp(targetScale, 0.6f, 1f);
                            base.transform.localScale = Vector3.SmoothDamp(base.transform.localScale, Vector3.one * targetScale, ref this.scaleVelocity, 1f);
                            Vector3 screenPoint = MonoSingleton<CameraManager>.Inst.CurrentCamera.WorldToScreenPoint(targetPosition);
                            // For a target behind the camera (z ≤ 0), the ring's position is left
                            // unchanged while its scale still eases.
                            if (screenPoint.z > 0f)
                            {
                                Vector3 screenPosition = MonoSingleton<ScreenHelper>.Inst.ScreenToUISpace(screenPoint);
                                base.transform.localPosition = Vector3.SmoothDamp(base.transform.localPosition, screenPosition, ref this.moveVelocity, 0.8f);
                            }
                        }
                        else if (DfmContinuousMode == 1)
                        {
                            // In continuous mode, a lost target sends the ring back to the centre,
                            // where it keeps its remaining time and may resume Trace.
                            this.ChangeStatus(DFMRingStatus.MoveBack);
                        }
                        else
                        {
                            // Otherwise, "DfmExit" is broadcast and this frame leaves ringStatus
                            // unchanged.
                            Messenger.Broadcast("DfmExit", MessengerMode.DONT_REQUIRE_LISTENER);
                        }
                    }
                    else
                    {
                        this.ChangeStatus(DFMRingStatus.Bringout);
                    }
                }
                else
                {
                    this.ChangeStatus(DFMRingStatus.Bringout);
                }
            }
            else if (this.ringStatus == DFMRingStatus.Bringout)
            {
                // Over 0.2 s, alpha falls from 1 to 0 while scale eases toward 2; at 0.1 s, for
                // example, alpha is 0.5. Afterwards both textures are disabled and the ring goes
                // Idle.
                float elapsed = Time.time - this.enterStatusTime;
                float duration = 0.2f;
                if (elapsed < duration)
                {
                    float ratio = Mathf.Clamp01(elapsed / duration);
                    float alpha = Mathf.Clamp01(1f - ratio);
                    this.SetAlpha(this.dfmInTexture, alpha);
                    this.SetAlpha(this.dfmOutTexture, alpha);
                    base.transform.localScale = Vector3.SmoothDamp(base.transform.localScale, Vector3.one * 2f, ref this.scaleVelocity, 0.2f);
                }
                else
                {
                    this.SetAlpha(this.dfmInTexture, 0f);
                    this.SetAlpha(this.dfmOutTexture, 0f);
                    this.dfmInTexture.enabled = false;
                    this.dfmOutTexture.enabled = false;
                    this.ChangeStatus(DFMRingStatus.Idle);
                }
            }
            else if (this.ringStatus == DFMRingStatus.MoveBack)
            {
                // The ring eases back to the centre and to normal scale while the follow timer
                // keeps running. It returns to Trace as soon as the plane reports CanDFM, or goes
                // to Bringout once the time is gone.
                base.transform.localPosition = Vector3.SmoothDamp(base.transform.localPosition, Vector3.zero, ref this.moveVelocity, 0.2f);
                base.transform.localScale = Vector3.SmoothDamp(base.transform.localScale, Vector3.one, ref this.scaleVelocity, 0.2f);
                this.dfmFollowLeftTime -= Time.deltaTime;
                if (this.dfmFollowLeftTime > 0f)
                {
                    float leftRatio = Mathf.Clamp01(this.dfmFollowLeftTime / this.dfmFollowSustain);
                    this.UpdateDfmIn(leftRatio);
                    PlayerPlaneHierarchyKeeper keeper = BattleContext.PlayerUnitManager.Keeper as PlayerPlaneHierarchyKeeper;
                    if ((keeper != null) && keeper.PlayerPlaneAction.CanDFM())
                    {
                        this.ChangeStatus(DFMRingStatus.Trace);
                    }
                }
                else
                {
                    this.ChangeStatus(DFMRingStatus.Bringout);
                }
            }
        }

        private void UpdateDfmIn(float val)
        {
            DelegateBridge bridge = __Hotfix0_UpdateDfmIn;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp84(this, val);
            }
            else
            {
                // val is the remaining fraction. It sets the radial fill and turns the shiny
                // marker to val × 360°, so 0.5 puts the marker at 180°.
                this.dfmInTexture.fillAmount = val;
                this.shinyAnchor.localEulerAngles = new Vector3(0f, 0f, Mathf.Clamp01(val) * 360f);
                // The current alpha is read first so that the colour swap below keeps the fade
                // level.
                float alpha = this.dfmInTexture.color.a;
                Color color = NormalColor;
                // Below a quarter, the inner ring turns red and the circle pulse is started if it
                // is not already running. At 0.25 or above, the ring goes back to white and any
                // running pulse is reset.
                if (val < 0.25f)
                {
                    color = RedColor;
                    if (!this.circleEffet.IsTweening)
                    {
                        this.circleEffet.StartEffect();
                    }
                }
                else if (this.circleEffet.IsTweening)
                {
                    this.circleEffet.Reset();
                }
                color.a = alpha;
                this.dfmInTexture.color = color;
            }
        }
    }
}
