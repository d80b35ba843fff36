/*
 * Lays out a fleet of display planes on an airport scene, spawns them one per frame, and runs an
 * orbit camera driven by touch drags and pinches. Start builds the plane list, sizes the camera
 * distance range from the formation, places the pivot and camera, then starts the spawn coroutine.
 * Update turns touches into a look angle, a tilt angle and a pinch scroll value. LateUpdate
 * recomputes the distance range from the camera's current position and tilt, then applies
 * rotation, zoom, the spring-back into range and smoothed pivot movement. These steps share the
 * angle, scroll, timing and distance fields.
 */
using UnityEngine;
using System.Collections;
using Dest.Math;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Dravinix{

    /// <summary>
    /// Sits on the base object, whose Y rotation is the look angle; the camera's parent is the
    /// pivot, which carries the tilt, and the camera sits on the pivot's local Z axis at
    /// CameraCurrentDist.
    /// </summary>
    public class AirportViewSys : MonoBehaviour
    {


        //测试用
        [Header("测试飞机列表")]
        public int[] testPlanes = { 101, 101, 101, 101, 301, 301,
        301, 301, 301, 301, 301,
        101, 310, 310, 310 };

        /// <summary>
        /// When left empty, Start uses the first Camera found among the children; that camera must
        /// have a parent, because the parent becomes the pivot.
        /// </summary>
        public Camera Cam;              //摄像机




        /// <summary>
        /// Also seeds the pivot target, so the pivot stays put until SetPivot or SetPivotX changes
        /// the target.
        /// </summary>
        [SpaceAttribute(20)]
        public Vector3 PivotInitPosition = Vector3.zero;        //摄像机Pivot的初始位置
        public int initLookAngle = 180;
        /// <summary>
        /// Becomes the starting tilt; only HandleInput clamps tilt to TiltNormal, so a value
        /// outside that range stays until the first drag.
        /// </summary>
        public float initPivotEulerX;


        /// <summary>
        /// Sentinel for "no finger is tracked"; a single-finger drag can start only while the id
        /// holds this value.
        /// </summary>
        const int InvalidFingerIdx = -999999;
        private int _singleFingerId = InvalidFingerIdx;


        /// <summary>
        /// True while no finger is down; ZoomReturn pulls the distance back into range only while
        /// this is set.
        /// </summary>
        private bool _fingerUp = true;

        /// <summary>
        /// A touch that begins inside any of these screen rectangles does not start a drag.
        /// </summary>
        private readonly List<UnityEngine.Rect> _uiRects = new List<Rect>();
        /// <summary>
        /// Scroll values whose size is at or below this count as no scroll, both for zooming and
        /// for refreshing the spring-back timer.
        /// </summary>
        const float StopScrollValue = 0.0001f;

        Transform _baseTrans;

        // camera states
        private float _cameraOriginalDist;
        Transform _camTrans;

        // mouse input
        Vector2 _lastScreenPosition;

        //time
        float _lastStopScrollTime;


        // view input
        float _lookAngle;
        Transform _pivot;

        /// <summary>
        /// Pinch amount in inches for the current frame; only its sign matters to ZoomCamera.
        /// </summary>
        float _scrollWheel;                     //鼠标滚轮
        float _tiltAngle;                       //仰角

        /// <summary>
        /// Clamped to the extreme range on every LateUpdate, then eased back into the configured
        /// range once fingers are up.
        /// </summary>
        public float CameraCurrentDist;

        /// <summary>
        /// Used when Screen.dpi reports 0; converts pixel deltas to inches so drag and pinch feel
        /// similar across screens.
        /// </summary>
        public float DPI = 326;
        public Vector2 FinalInput;
        [HideInInspector]
        public float FollowSpeed = 9999;
        /// <summary>
        /// Fraction of the gap that FinalInput closes on each move: starting from zero with a
        /// target of (0.1, 0), one move gives (0.01, 0).
        /// </summary>
        public float LerpScale = 0.1f;
        [Header("锁定X方向滑动")]
        public bool LockX;
        [Header("锁定Y方向滑动")]
        public bool LockY;

        public float NormalFOV = 30;

        /// <summary>
        /// Tilt limits in degrees; HandleInput also uses them to scale tilt into 0..1 when slowing
        /// horizontal turning.
        /// </summary>
        public Threshold TiltNormal = new Threshold
        {
            Min = 0,
            Max = 20
        };
        [SpaceAttribute(20)]
        [Header("滑动速度")]
        public Vector2 TurnSpeed = new Vector2(70, 70);


        /// <summary>
        /// Seconds that must pass after the last pinch activity before the distance springs back.
        /// </summary>
        [Header("手指抬起多久之后做弹回")]
        public float ZoomReturnDelay = 1.0f;

        /// <summary>
        /// Fraction of the remaining gap closed on each LateUpdate while springing back.
        /// </summary>
        public float ZoomReturnSmoothing = 0.4f;

        /// <summary>
        /// Units per second; the pinch size does not change the rate, only its direction.
        /// </summary>
        public float ZoomSpeed = 10;

        /// <summary>
        /// InitViewData overwrites both limits in Start, and UpdateViewRange overwrites them every
        /// LateUpdate.
        /// </summary>
        [Header("基础相机近端距离")]
        public float cfgMinCamDis = 150;

        [Header("基础相机远端距离")]
        public float cfgMaxCamDis = 280;

        private float CurMinCamDis { get { return cfgMinCamDis; } }
        private float CurMaxCamDis { get { return cfgMaxCamDis; } }

        /// <summary>
        /// The hard zoom limits allow going past the soft range before ZoomReturn pulls back: with
        /// 150 and 280 they are 145 and 280 + 130 * 0.2 = 306.
        /// </summary>
        private float ExtremeMinCamDis { get { return CurMinCamDis - 5; } }
        private float ExtremeMaxCamDis { get { return CurMaxCamDis + (CurMaxCamDis - CurMinCamDis) * 0.2f; } }

        /// <summary>
        /// With no GameEnv singleton, single-finger and mouse starts skip the EventSystem UI check.
        /// </summary>
        private bool IsDebugMode
        {
            get { return !MonoSingleton<GameEnv>.Exist(); }
        }

        /// <summary>
        /// Filled by InitPlaneData and arranged before InitViewData and CreatePlanes read it.
        /// </summary>
        private List<PlaneArrangementInfo> planeInfoList;


        // update
        void Start()
        {
            #region testcase
            // InitPlaneData must run first because InitViewData measures the list it fills; the
            // range set here uses the camera where the scene placed it and is recomputed every
            // LateUpdate.
            InitPlaneData();
            InitViewData();
            #endregion

            _baseTrans = transform;
            // Clears any scene yaw so the look angle alone sets the heading.
            _baseTrans.rotation = Quaternion.identity;

            if (Cam == null)
                Cam = GetComponentInChildren<Camera>();

            _camTrans = Cam.transform;

            _pivot = _camTrans.parent;
            _pivot.localPosition = PivotInitPosition;
            // The SmoothDamp target starts at the current spot, so the pivot does not drift at
            // startup.
            _pivotPosition = _pivot.localPosition;
            _pivot.localEulerAngles = new Vector3(initPivotEulerX, 0, 0);

            //初始化相机
            float dis = (cfgMinCamDis + cfgMaxCamDis) * 0.5f;

            // Starts halfway between the limits, for example (150 + 280) / 2 = 215; ZoomCamera
            // then keeps the camera on the pivot's -Z side at CameraCurrentDist.
            _camTrans.localPosition = new Vector3(0, 0, dis);
            _camTrans.localRotation = Quaternion.identity;
            Cam.fieldOfView = NormalFOV;
            _cameraOriginalDist = Mathf.Abs(dis);
            CameraCurrentDist = _cameraOriginalDist;

            //视角初始化
            _lookAngle = initLookAngle;
            _tiltAngle = initPivotEulerX;

            // Screen.dpi returns 0 when the device does not report it, so the default is kept.
            if (Screen.dpi > 0)
                DPI = Screen.dpi;
            //创建飞机
            StartCoroutine(CreatePlanes());
        }

        /// <summary>
        /// Returns the fleet from AirportFleet when a UserProfile exists; otherwise builds one
        /// entry per testPlanes id with every other field left at its default.
        /// </summary>
        List<PlaneArrangementInfo> GetDisplaySeatList()
        {
            if (Singleton<UserProfile>.Exist())
                return AirportFleet.DisplayPlanes();

            var ret = new List<PlaneArrangementInfo>();

            for (var idx = 0; idx < testPlanes.Length; ++idx)
            {
                var info = new PlaneArrangementInfo();
                info.planeId = testPlanes[idx];
                ret.Add(info);
            }

            return ret;
        }

        private void InitPlaneData()
        {
            planeInfoList = GetDisplaySeatList();
            // CreatePlanes later reads each entry's position, so the arrangement step must run
            // before any plane is spawned.
            AirportPlanesArrangement.ArrangementPlanes(planeInfoList);
        }

        // 初始化相机视角
        private void InitViewData()
        {
            // For a formation 200 long: base 100, minimum 110, maximum 130; UpdateViewRange then
            // replaces these at once.
            viewPhalanxLength = AirportPlanesArrangement.CalcPhalanxLength(planeInfoList);
            var viewBaseDis = viewPhalanxLength * 0.5f;

            cfgMinCamDis = viewBaseDis + viewBaseDis* 0.1f;
            cfgMaxCamDis = cfgMinCamDis + viewBaseDis * 0.2f;

            UpdateViewRange();
        }

        /// <summary>
        /// Spawns one plane per frame under the object named PlanesRoot, which must exist. Each
        /// plane gets its arranged position plus a per-plane offset, a flat shadow sprite, engines,
        /// two copies of each of two missile types, and for team fleets an owner-panel entry.
        /// </summary>
        private IEnumerator CreatePlanes()
        {
            var cfg = CfgDataCollection.GetPlaneMiscCfgData(true);
            var rootTransform = GameObject.Find("PlanesRoot").transform;

            for (int i = 0; i < planeInfoList.Count; ++i)
            {
                // Waiting before each plane spreads prefab loading over frames; the first plane
                // appears after one frame.
                yield return Yielders.EndOfFrame;

                var info = planeInfoList[i];
                var planeId = info.planeId;

                var prefabPath = cfg.GetPlanePrefabName(planeId);
                var prefab = Loader.PlayerPlanePrefabLoader(prefabPath);
                var planeObj = GameObject.Instantiate(prefab, rootTransform) as GameObject;

                var planeKeeper = planeObj.GetComponent<PlayerPlanePrefabHierarchyKeeper>();
                planeKeeper.SetUp(info.planeId, info.coatId, false, false, false,true);

                var planeDisplayPos = cfg.GetPlaneDisplayPosition_Airport(planeId);

                planeObj.transform.position = info.position + planeDisplayPos;
                var planeDisplayRot = CfgDataCollection.GetPlaneMiscCfgData(true).GetPlaneDisplayRotation(planeId);

                //转向
                planeDisplayRot.y = 0f;
                planeObj.transform.eulerAngles = planeDisplayRot;
                planeObj.transform.localScale = Vector3.one;

                //阴影
                var shadowGo = new GameObject("shadow_" + planeId);
                var pos = planeObj.transform.position + cfg.GetPlaneShadowPosition_Airport(planeId);

                // The shadow sits at a fixed height of 0.1 whatever the plane's height.
                pos.y = 0.1f;

                shadowGo.transform.position = pos;

                shadowGo.transform.localScale =
                    Vector3.one * cfg.GetPlaneShadowScale_Airport(planeId);

                // A 90 degree turn about X lays the sprite flat in the XZ plane.
                shadowGo.transform.eulerAngles =
                    new Vector3(90, 0, 180);

                // Parenting after world placement keeps the shadow's world pose and makes it
                // follow the plane.
                shadowGo.transform.parent = planeObj.transform;

                var sr = shadowGo.AddComponent<SpriteRenderer>();
                var texPath = cfg.GetPlaneShadowTexture(planeId);

                sr.sprite =
                    Loader.ShadowSpriteLoader(texPath);

                AppearanceControl.EquipEngineInBattlefield(planeId, planeObj.transform);

                // Each weapon id is mapped to a name, then to a prefab path for this plane, and
                // two instances go to the keeper.
                int[] backMissileTypes = { 11, 31 };

                foreach (var missileId in backMissileTypes)
                {
                    var missileStr = CfgDataCollection.GetPlaneMiscCfgData(true).GetWeaponId2Name(missileId);
                    var missilePath = cfg.GetMissilePrefabPathWithPlaneName(planeId, missileStr);
                    var missileObj = Loader.MissilePrefabLoader(missilePath);

                    planeKeeper.SetMissile(missileId, new GameObject[] {
                        GameObject.Instantiate(missileObj),
                        GameObject.Instantiate(missileObj)
                });
                }

                // Only player-team and other-team fleets get an entry in the owner panel.
                if (AirportFleet.FleetOwner == AirportFleetOwner.PlayerTeam || AirportFleet.FleetOwner == AirportFleetOwner.OtherTeam)
                    MonoSingleton<PlaneOwnerPanel>.Inst.AddItem(planeObj, info);


            }
        }

        /// <summary>
        /// Target that the pivot eases toward in LateUpdate.
        /// </summary>
        private Vector3 _pivotPosition;

        /// <summary>
        /// All range updates go through the V11 calculation.
        /// </summary>
        private void UpdateViewRange()
        {
            UpdateViewRange_V11();
        }

        // 相机视角半径通过提前算出的队形大小确定，以机队中心为相机中心，确定相机远近最大最小距离
        private float viewPhalanxLength;
        public float aaaaaDisplayAngle;
        /// <summary>
        /// Treats the formation as a rectangle centred on world origin and casts a ray from origin
        /// toward the camera's X/Z. With half width 30 and half length 40 (diagonal 50) and the
        /// camera on the Z axis, the hit is at 40, pushed to 40 + 10 * 0.382 = 43.82, giving a
        /// minimum of 48.2 and a maximum of 56.96.
        /// </summary>
        private void UpdateViewRange_V1()
        {
            // 得到机队半长（半高度）
            var phalanxLength = viewPhalanxLength * 0.5f;
            // 得到跑道半宽
            var runwayHalfWidth = AirportPlanesArrangement.RunwayWidth * 0.5f;

            // 得到机队的对角线长度
            var phalanxDiagonalLength = Mathf.Sqrt(
                phalanxLength * phalanxLength + runwayHalfWidth * runwayHalfWidth);

            // 相机到机队中心的X轴
            var camToPhalanxX = ((Component)Cam).transform.position.x;
            // 相机到机队中心的Z轴
            var camToPhalanxZ = ((Component)Cam).transform.position.z;

            // 相机到机队中心的二维位置向量（相机必看向队中央）
            var camToPhanlanxRay2 = new Ray2(
                Vector2.zero, new Vector2(camToPhalanxX, camToPhalanxZ));

            // 机队编队包围矩形
            var phalanxRect = new Dest.Math.Box2(
                Vector2.zero,
                Vector2.right,
                Vector2.up,
                new Vector2(runwayHalfWidth, phalanxLength));

            Ray2Box2Intr phalanxIntr;
            // 需要相机距中心距离
            var findRet = Dest.Math.Intersection.FindRay2Box2(
                ref camToPhanlanxRay2, ref phalanxRect, out phalanxIntr);

            // Without a hit, half the formation length is used.
            var findVis = phalanxLength;
            if (findRet)
            {
                var curToCenter = (phalanxIntr.Point1 - Vector2.zero);
                var mag = curToCenter.magnitude;

                findVis = mag;

                // 促使 findVis 远离机队中心
                findVis += (phalanxDiagonalLength - findVis) * 0.382f;
            }

            cfgMinCamDis = findVis + findVis * 0.1f;
            cfgMaxCamDis = cfgMinCamDis + findVis * 0.2f;
        }
        #region 算法修改 计算相机与当前视角中心点到视线与跑道中线的距离

        /// <summary>
        /// Same ray and rectangle test, but the hit distance grows with tilt. With half width 30,
        /// half length 40 and the camera on the Z axis, tilt 0 gives 40 (range 40 to 60); tilt 20
        /// degrees adds 0.342 * 50 * 0.2 = 3.42 and 0.342 * 40 * 1.8 = 24.62, giving about 68.04
        /// (range 68.04 to 102.06).
        /// </summary>
        private void UpdateViewRange_V11()
        {
            // 得到机队半长（半高度）
            var phalanxLength = viewPhalanxLength * 0.5f;
            // 得到跑道半宽
            var runwayHalfWidth = AirportPlanesArrangement.RunwayWidth * 0.5f;

            // 得到机队的对角线长度
            var phalanxDiagonalLength = Mathf.Sqrt(
                phalanxLength * phalanxLength + runwayHalfWidth * runwayHalfWidth);

            // 相机到机队中心的X轴
            var camToPhalanxX = ((Component)Cam).transform.position.x;
            // 相机到机队中心的Z轴
            var camToPhalanxZ = ((Component)Cam).transform.position.z;

            // 相机到机队中心的二维位置向量（相机必看向队中央）
            var camToPhanlanxRay2 = new Ray2(
                Vector2.zero, new Vector2(camToPhalanxX, camToPhalanxZ));

            // 机队编队包围矩形
            var phalanxRect = new Dest.Math.Box2(
                Vector2.zero,
                Vector2.right,
                Vector2.up,
                new Vector2(runwayHalfWidth, phalanxLength));

            Ray2Box2Intr phalanxIntr;
            // 需要相机距中心距离
            var findRet = Dest.Math.Intersection.FindRay2Box2(
                ref camToPhanlanxRay2, ref phalanxRect, out phalanxIntr);

            var findVis = phalanxLength;
            if (findRet)
            {
                var curToCenter = (phalanxIntr.Point1 - Vector2.zero);
                var mag = curToCenter.magnitude;
                findVis = mag;
                // The hit lies inside the rectangle, so mag never exceeds the diagonal and this
                // term is never negative.
                findVis += Mathf.Sin(_tiltAngle * Mathf.Deg2Rad) * phalanxDiagonalLength * (1 - mag / phalanxDiagonalLength); // tan(tiltAngle) * (cross2(lookAtDir, phalanxCenter))
                findVis += Mathf.Sin(_tiltAngle * Mathf.Deg2Rad) * mag * 1.8f;
                // HandleInput reads this to slow horizontal turning; it changes only when the ray
                // hits.
                lastViewBaseDis = mag;
            }

            // Caps the minimum at 500, so the maximum is at most 750.
            findVis = Mathf.Min(findVis,500);

            cfgMinCamDis = findVis;
            cfgMaxCamDis = cfgMinCamDis + findVis * 0.5f;


        }

        #endregion

        //独立于上面版本测试用

        #region 算法改进 用相机的当前视角计算
        private void UpdateViewRange_V2()
        {
            // Measures the camera's signed angle from +Z in the XZ plane, then finds a distance
            // along that direction from the half length L and half width H. At angle 0, MR is 0,
            // sqrMR is 2L², R is L√2, r_sqr is 0, so findVis is L√2.
            var camerPos = ((Component)Cam).transform.position;
            var camXOZdist = camerPos.z;

            var camX = -camerPos.x;

            float cosL = 0;
            float MR = 0;
            float sqrMR = 0;
            float R = 0;

            float r_sqr = 0;
            cosL = Mathf.Acos(camXOZdist / Mathf.Sqrt(camerPos.x * camerPos.x + camerPos.z * camerPos.z));
            if (camX < 0)
                cosL = -cosL;
            aaaaaDisplayAngle = Mathf.Rad2Deg * cosL;


            L = viewPhalanxLength * 0.5f;
            H = AirportPlanesArrangement.RunwayWidth * 0.5f;


            MR = Mathf.Tan(cosL);
            sqrMR = 2 * L * L / (1 + MR * MR * 2 * L * L / ( 2 * H * H));
            R = Mathf.Sqrt(sqrMR);
            r_sqr = Mathf.Abs(MR) * R;

            if (aaaaaDisplayAngle > 90 || aaaaaDisplayAngle < -90)
                R *= -1;

            if (aaaaaDisplayAngle < 0)
                r_sqr *= -1;

            var findVis = Mathf.Sqrt(R * R + r_sqr * r_sqr);


            cfgMinCamDis = findVis;
            cfgMaxCamDis = cfgMinCamDis + findVis * 0.2f;

            // The maximum is never below half the formation length.
            if(cfgMaxCamDis < L)
                cfgMaxCamDis = L;
        }

        #endregion


        /// <summary>
        /// Same calculation as V2, with no floor on the maximum.
        /// </summary>
        private void UpdateViewRange_V3()
        {
            var camerPos = ((Component)Cam).transform.position;
            var camXOZdist = camerPos.z;

            var camX = -camerPos.x;

            float cosL = 0;
            float MR = 0;
            float sqrMR = 0;
            float R = 0;

            float r_sqr = 0;
            cosL = Mathf.Acos(camXOZdist / Mathf.Sqrt(camerPos.x * camerPos.x + camerPos.z * camerPos.z));
            if (camX < 0)
                cosL = -cosL;
            aaaaaDisplayAngle = Mathf.Rad2Deg * cosL;


            L = viewPhalanxLength * 0.5f;
            H = AirportPlanesArrangement.RunwayWidth * 0.5f;


            MR = Mathf.Tan(cosL);
            sqrMR = 2 * L * L / (1 + MR * MR * 2 * L * L / (2 * H * H));
            R = Mathf.Sqrt(sqrMR);
            r_sqr = Mathf.Abs(MR) * R;

            if (aaaaaDisplayAngle > 90 || aaaaaDisplayAngle < -90)
                R *= -1;

            if (aaaaaDisplayAngle < 0)
                r_sqr *= -1;

            var findVis = Mathf.Sqrt(R * R + r_sqr * r_sqr);


            cfgMinCamDis = findVis;
            cfgMaxCamDis = cfgMinCamDis + findVis * 0.2f;
        }


        //相机与视角中心的距离
        public float H;
        public float L;

        /// <summary>
        /// SmoothDamp state; it has to persist between frames for the pivot easing to stay
        /// continuous.
        /// </summary>
        private Vector3 velocity = Vector3.zero;
        public  float PivotMoveSmoothTime = 0.2f;
        private float lastViewBaseDis;                // 摄像机到重心距离


        /// <summary>
        /// Finger positions from the previous pinch frame, compared against the current ones to get
        /// the pinch change.
        /// </summary>
        private UnityEngine.Vector2 _oldPosition1;
        private UnityEngine.Vector2 _oldPosition2;





        // update
        public void Update()
        {
            InputTouch();
        }


        // update at end
        void LateUpdate()
        {
            // The range is refreshed first so the zoom clamp and spring-back in this frame use the
            // current limits.
            UpdateViewRange();          // 根据队形半径/摄像机朝向 更新视角范围
            HandleRotate();             // 转换摄像机朝向
            ZoomCamera();               // 处理相机缩放
            ZoomReturn();               // 缩放归位处理
            _pivot.localPosition = Vector3.SmoothDamp(_pivot.localPosition, _pivotPosition, ref velocity, PivotMoveSmoothTime);
            DrawArea();
        }

        void DrawArea()
        {
        }

        //handle input
        void InputTouch()
        {
            // With no touches, the drag is released and _fingerUp lets ZoomReturn run.
            int fingerCount = Input.touchCount;
            // oops, we dun have any touch, register finger up
            if (fingerCount == 0)
            {
                FingerUp();
                return;
            }

            _fingerUp = false;
            // Cleared on every frame that has touches, so zoom moves only on frames where both
            // fingers moved.
            _scrollWheel = 0;
            Touch[] touches = Input.touches;
            var touchCount = touches.Length;
            //单指状态
            if (touchCount == 1)
            {
                foreach (Touch touch in touches)
                {
                    // A drag starts only on a Began touch that is not over a UI object (outside
                    // debug mode) and not in a blocked rectangle.
                    if (_singleFingerId == InvalidFingerIdx)
                    {
                        if (touch.phase == TouchPhase.Began)
                        {
                            if (!IsDebugMode && EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                                continue;
                            var pos = touch.position;
                            if (IsInUIRect(pos))
                                return;
                            _singleFingerId = touch.fingerId;
                            SingleFingerDown(pos);
                        }
                    }
                    else
                    {
                        if (touch.fingerId == _singleFingerId)
                        {
                            if (touch.phase == TouchPhase.Moved
                                    || touch.phase == TouchPhase.Stationary)
                            {
                                SingleFingerMove(touch.position);
                            }

                            else if (touch.phase == TouchPhase.Ended
                                    || touch.phase == TouchPhase.Canceled)
                            {
                                // The final position is applied before release, so the last bit of
                                // motion is not lost.
                                SingleFingerMove(touch.position);
                                SingleFingerUp();
                            }

                            // The tracked finger has been handled, so no further touches are
                            // checked.
                            break;
                        }
                    }
                }

            } //多指状态
            else
            {
                // Two or more fingers cancel any single-finger drag and clear FinalInput.
                SingleFingerUp();

                if (touchCount == 2)
                {
                    if ( !IsDebugMode &&
                        EventSystem.current.IsPointerOverGameObject(touches[0].fingerId) || EventSystem.current.IsPointerOverGameObject(touches[1].fingerId))
                        return;
                    // Positions are seeded only when both fingers begin in the same frame.
                    if (touches[0].phase == TouchPhase.Began && touches[1].phase == TouchPhase.Began)
                    {
                        _oldPosition1 = touches[0].position;
                        _oldPosition2 = touches[1].position;
                    }

                    if ((touches[0].phase == TouchPhase.Moved) && (touches[1].phase == TouchPhase.Moved))
                    {
                        float _newDistance = UnityEngine.Vector2.Distance(touches[0].position, touches[1].position);
                        float _oldDistance = UnityEngine.Vector2.Distance(_oldPosition1, _oldPosition2);

                        // Spreading fingers from 280 to 300 px apart gives 20 / 326 ≈ 0.061, a
                        // positive value that reduces the distance (zoom in).
                        _scrollWheel = _newDistance - _oldDistance;

                        //除以了DPI
                        _scrollWheel /= DPI;

                        _oldPosition1 = touches[0].position;
                        _oldPosition2 = touches[1].position;

                        //故意的失敗判定,在這裡sw為浮點數,(在0.0001~-0.0001)>value~value
                        if (Mathf.Abs(_scrollWheel) > StopScrollValue)
                            _lastStopScrollTime = Time.time;
                    }

                    // Holding or lifting both fingers refreshes the time, so spring-back waits
                    // ZoomReturnDelay after that.
                    if ((touches[0].phase == TouchPhase.Stationary) && (touches[1].phase == TouchPhase.Stationary))
                    {
                        _lastStopScrollTime = Time.time;
                    }

                    if ((touches[0].phase == TouchPhase.Ended) && (touches[1].phase == TouchPhase.Ended))
                    {
                        _lastStopScrollTime = Time.time;
                    }
                }
            }
        }


        //鼠标输入
        void MouseTouch()
        {
            // Mouse version of the touch flow: the wheel sets the scroll value, pressing starts a
            // drag, holding moves it, and releasing applies a final move and ends the drag.
            _scrollWheel = Input.GetAxis("Mouse ScrollWheel");

            if (Mathf.Abs(_scrollWheel) > StopScrollValue)
                _lastStopScrollTime = Time.time;

            if (!IsDebugMode && Input.GetMouseButtonDown(0) && EventSystem.current.IsPointerOverGameObject())
                return;
            if (Input.GetMouseButtonDown(0))
            {
                var pos = (Vector2)Input.mousePosition;
                if (IsInUIRect(pos))
                    return;

                _fingerUp = false;
                SingleFingerDown(pos);
            }

            if (!_fingerUp)
            {
                if (Input.GetMouseButton(0))
                {
                    SingleFingerMove(Input.mousePosition);
                }
                else
                {
                    SingleFingerMove(Input.mousePosition);
                    SingleFingerUp();

                    _fingerUp = true;
                }

            }
        }

        #region 单指状态触控
        //获取手指的起始位置
        void SingleFingerDown(Vector2 screenPosition)
        {
            _lastScreenPosition = screenPosition;
        }


        //手指移动
        void SingleFingerMove(Vector2 screenPosition)
        {
            //通过差值计算手指位置
            Vector2 inputDiff = screenPosition - _lastScreenPosition;
            //把原来位置记录
            _lastScreenPosition = screenPosition;

            if (LockY)
                inputDiff.y = 0;

            if (LockX)
                inputDiff.x = 0;

            // Dividing by DPI turns pixel motion into roughly inches, so drag speed feels the same
            // on different screens. DPI comes from Screen.dpi in Start when the device reports a
            // non-zero value.
            Vector2 desireInput = inputDiff / DPI;

            FinalInput = Vector2.Lerp(FinalInput, desireInput, LerpScale);

            HandleInput(FinalInput);
        }

        //此处为遥感代码
        void HandleInput(Vector2 input)
        {
            // Horizontal turning slows when the camera is far out and the tilt is low. With a
            // runway width of 60 (offset 30) and lastViewBaseDis 45, resistance is 0.5; at tilt 0
            // that gives 1 / 1.5 ≈ 0.67 speed, and at tilt 20 it gives full speed. A view distance
            // at or below the offset gives resistance 1.
            var distOffset = AirportPlanesArrangement.RunwayWidth * 0.5f;

            var resistance = lastViewBaseDis > distOffset ? (lastViewBaseDis - distOffset) / distOffset : 1.0f;

            var target = (_tiltAngle - TiltNormal.Min) / (TiltNormal.Max - TiltNormal.Min);
            resistance = (1.0f-target) * resistance;

            var finalDegree = 1.0f / (1 + resistance);
            finalDegree = Mathf.Clamp01(finalDegree);

            var inputX = input.x * TurnSpeed.x * finalDegree;
            // Vertical input is never slowed.
            var inputY = input.y * TurnSpeed.y;

            _lookAngle += inputX;
            // Dragging upward lowers the tilt.
            _tiltAngle -= inputY;

            _tiltAngle = Mathf.Clamp(_tiltAngle, TiltNormal.Min, TiltNormal.Max);

        }

        //手指抬起
        void SingleFingerUp()
        {
            //标记手指并没存在任何操作并且把手指regenid标记为指针
            FinalInput = Vector2.zero;

            // Releasing the id lets the next Began touch start a new drag.
            _singleFingerId = InvalidFingerIdx;
        }
        #endregion


        #region 多指状态触控
        //多指抬起
        void FingerUp()
        {
            // Called when no fingers remain; it also re-enables the spring-back.
            _fingerUp = true;
            FinalInput = Vector2.zero;

            _singleFingerId = InvalidFingerIdx;
        }
        #endregion



        //视角输入


        void HandleRotate()
        {
            // Pitch goes on the pivot and yaw on the base; the look angle is not bounded, and
            // Euler angles wrap it.
            _pivot.localRotation = Quaternion.Euler(_tiltAngle, 0, 0);
            _baseTrans.localRotation = Quaternion.Euler(0, _lookAngle, 0);
        }


        //缩放归位
        void ZoomReturn()
        {
            //手指抬起
            if (_fingerUp)
            {
                //延迟后开始归位
                if (Time.time - _lastStopScrollTime > ZoomReturnDelay)
                {
                    //进度大于上限平滑到达上限
                    if (CameraCurrentDist > CurMaxCamDis)
                        CameraCurrentDist = Mathf.Lerp(CameraCurrentDist, CurMaxCamDis, ZoomReturnSmoothing);

                    //进度小于下限平滑到达下限
                    if (CameraCurrentDist < CurMinCamDis)
                        CameraCurrentDist = Mathf.Lerp(CameraCurrentDist, CurMinCamDis, ZoomReturnSmoothing);
                }
            }
        }


        //相机缩放
        void ZoomCamera()
        {
            //鼠标滚动有效
            if (Mathf.Abs(_scrollWheel) > StopScrollValue)
                CameraCurrentDist -= Time.deltaTime * Mathf.Sign(_scrollWheel) * ZoomSpeed;

            // Keeps the distance inside the extreme limits on every frame, pinching or not.
            CameraCurrentDist = Mathf.Clamp(CameraCurrentDist, ExtremeMinCamDis, ExtremeMaxCamDis);
            // The camera sits on the pivot's -Z axis, so with identity rotation it faces the
            // pivot.
            _camTrans.localPosition = -Vector3.forward * CameraCurrentDist;
        }

        private bool IsInUIRect(Vector2 screenPosition)
        {
            // Returns true as soon as any rectangle contains the point; an empty list never
            // blocks.
            foreach (var rect in _uiRects)
            {
                if (rect.Contains(screenPosition))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Changes only the target X; the pivot eases there over about PivotMoveSmoothTime in
        /// LateUpdate.
        /// </summary>
        [InspectorButton(default(InspectorDiplayMode), "")]
        public void SetPivotX(float x)
        {
            _pivotPosition.x = x;
        }

        /// <summary>
        /// Replaces the whole target; the pivot moves there smoothly rather than jumping.
        /// </summary>
        [InspectorButton(default(InspectorDiplayMode), "")]
        public void SetPivot(Vector3 position)
        {
            _pivotPosition = position;
        }

    }
}
