/*
 * Runs the free-watch camera, picking which plane to watch when the local player's plane is
 * destroyed or a switch is requested, and feeding blended angles and distances to
 * WatchFightCameraUtil. Unit init and destroy messages rebuild the friend and enemy queues. When
 * the local plane is destroyed, DetermineMove picks targets and a mode and passes them to
 * DoCamMove, which either swaps only the secondary target or re-initialises the util with
 * RecMovePreStatus and CalculateEulerAndDis as callbacks. Those callbacks share the recorded start
 * state, smoothTime and the start and end fields. FixedUpdate retries target selection when
 * targets vanish, drops dead targets and lifts the forced pause, while Update keeps the watched
 * plane's engine flame lit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelviVo;

namespace Dravinix
{
    /// <summary>
    /// 自由视角操作管理
    /// </summary>
    public class WatchFightMgr : MonoSingleton< WatchFightMgr >
    {
        #region 临时变量

        //自由视角摄像机控制工具
        private WatchFightCameraUtil watchUtil;
        
        //当前摄像机变换
        private Transform cameraTf;
        
        //当前摄像机
        private Camera   wacCamera;
        
        /// 当前飞机
        private Transform planeTf;
        
        //当前飞机旁机
        private Transform subPlaneTf;
        
        //Event飞机单位
        private UnitManager planeUnit;

        //主视角目标
        private Transform target1;
        
        //辅助视角目标
        private Transform target2;
        
        //平滑目标
        private Transform target3;

        //记录切换视角前摄像机距离
        private float recordCamDis;
        
        //记录切换视角前摄像机位置
        private Vector3  recordCamPos;
        
        //记录切换视角前摄像机角度
        private Vector3  recordCamEuler;
        
        //记录切换视角前摄像机与飞机距离向量
        private Vector3  recordApartVec;
        
        //目标距离
        private float endDis;
        
        //视角开始距离
        private float startDis;
        
        //移动持续时间 
        private float sustainTime;
        
        //目标角度
        private Vector3 endEuler;
        
        //起始角度
        private Vector3 startEuler;

        //是否开始观战界面
        private bool HideHudWatch;
        
        //当前过渡时间
        private float smoothTime;

        //重新选取等待时间
        private float reSelectTime;

        /// <summary>
        /// Seconds a missing target must persist in FixedUpdate before OnSwitchWatchTarget is
        /// retried; a target lost at t=0 is first replaced on the first fixed step after t=2.
        /// </summary>
        private const float reSelectDuration = 2f;
        
        //录制视角方向状态持续时间
        private const float foucsTime = 0.5f;
        
        //视角切换时间
        private const float switchSubTime = 1.0f;
        
        //视角拉回时间
        private const float watchingBackTime = 1.5f;

        //空中视角默认距离
        private const float defaultAirDis = 40.0f;

        //地面视角默认距离
        private const float defaultGroundDis = 200.0f;
        
        //强制视角暂停时间
        private float pauseTime;
        
        //强制视角暂停持续时间
        private const float PauseDuration = 1.2f;

        //是否是阵营模式 
        private bool IsCampModel;

        //默认视角偏移
        private readonly Vector3 defaultWatchOffset = new Vector3(0, 8, 0);

        //默认视角方向
        private readonly Vector3 defaultWatchEuler = new Vector3(15, 150, 0);
        
        #endregion

        #region 属性

        /// <summary>
        /// Looks the HUD page up by name on first access and caches it in hud; if the lookup yields
        /// null it is tried again on the next access.
        /// </summary>
        public HUDPage HUD
        {
            get
            {
                if (hud == null)
                {
                    hud = PageMgr.GetPage("HUDPage") as HUDPage;
                }

                return hud;
            }
        }

        //默认看上下西东距离
        private float DefaultDis
        {
            // Camera distance for the watched plane: 40 when no unit is known or its target type
            // is Air, 200 for any other target type, so these watches start much further out.
            get
            {
                if (planeUnit == null)
                    return defaultAirDis;
                if(planeUnit.targetManager.targetType == TargetType.Air)
                    return defaultAirDis;
                return defaultGroundDis;
            }
        }

        //记录飞机
        private UnitManager player;
        //录制视角
        private WatchFightMode keepWatchMode;

        //对手飞机
        private Queue<UnitManager> enemysQu = new Queue<UnitManager>();
        //队员飞机
        private Queue<UnitManager> friendsQu = new Queue<UnitManager>();
        //界面展示
        private HUDPage hud;

        //强制视角暂停状态
        private bool ForcePause
        {
            // Reads through to the util's pause flag and reports false until Start has found the
            // util.
            get
            {
                if(watchUtil == null)
                    return false;
                return watchUtil.ForcePause;
            }
            // Every assignment, true or false, restarts the pause timer at zero, so pausing again
            // while paused extends the 1.2 s window; without a util nothing changes, not even
            // pauseTime.
            set
            {
                if (watchUtil != null)
                {
                    pauseTime = 0.0f;
                    watchUtil.ForcePause = value;
                }
            }
        }

        #endregion
        
        public override void Release()
        {
        }

        protected override void Construct()
        {
        }

        private void Start()
        {
            // Camera, transform and util all come from this GameObject, so a WatchFightCameraUtil
            // must sit beside the Camera, as the next lines dereference it.
            cameraTf = transform;
            wacCamera = transform.GetComponent<Camera>();
            watchUtil = transform.GetComponent<WatchFightCameraUtil>();

            // The util's collision queries are answered by CollisionDetection's ray casts against
            // terrain and water.
            watchUtil.collideDetecHandler = CollisionDetection;
        }

        private void OnEnable()
        {
            // Each subscription is paired with a removal in OnDisable, so a disabled manager
            // receives none of these messages.
            Messenger.AddListener("MSG_SwitchWatchCamera", OnSwitchWatchCamera);

            Messenger<UnitManager>.AddListener("UnitInit", OnUnitInit);
            Messenger<UnitManager>.AddListener("UnitDestroy", OnUnitDestroy);
        }

        private void OnDisable()
        {
            Messenger.RemoveListener("MSG_SwitchWatchCamera", OnSwitchWatchCamera);

            Messenger<UnitManager>.RemoveListener("UnitInit", OnUnitInit);
            Messenger<UnitManager>.RemoveListener("UnitDestroy", OnUnitDestroy);
        }

        #region Engine flame

        /// <summary>
        /// 引擎火光显示处理
        /// </summary>
        private void Update()
        {
            CheckTargetEngintFlame();
        }
        
        /// <summary>
        /// 开启自由视角后显示飞机引擎火焰
        /// </summary>
        private void CheckTargetEngintFlame()
        {
            // lastPlaneTf remembers which plane's flame was switched on, so a change of target
            // hides the old flame before showing the new one, and a target that became null only
            // hides.
            if (wacCamera && wacCamera.enabled)
            {
                //飞机目标不同
                if (planeTf != lastPlaneTf)
                {
                    if (lastPlaneTf != null)
                        DisplayEngineFlame(lastPlaneTf, false);
                    if (planeTf != null)
                        DisplayEngineFlame(planeTf, true);
                }
                else if (planeTf == null && lastPlaneTf != null)
                {
                    DisplayEngineFlame(lastPlaneTf, false);
                }
                lastPlaneTf = planeTf;
            }
            else
            {
                //如果记录了飞机目标，观战摄像机关闭，关闭火焰显示
                if (lastPlaneTf != null)
                {
                    // With the watch camera off, the last flame is hidden once and the memory
                    // cleared, so it is not hidden again every frame.
                    DisplayEngineFlame(lastPlaneTf, false);
                    lastPlaneTf = null;
                }
            }
        }

        /// <summary>
        /// Plane whose flame CheckTargetEngintFlame last switched on; null when none is shown.
        /// </summary>
        private Transform lastPlaneTf;

        /// <summary>
        /// 处理引擎火光显示
        /// </summary>
        /// <param name="trans">目标飞机</param>
        /// <param name="display">是否显示</param>
        private void DisplayEngineFlame(Transform trans, bool display)
        {
            if (trans == null)
                return;

            var unit = trans.GetComponent<UnitManager>();
            // The local player's own unit is skipped, as are units whose keeper is not a
            // PlaneHierarchyKeeper.
            if (unit != null && !unit.IsCurrentPlayer)
            {
                var phk = unit.Keeper as PlaneHierarchyKeeper;
                if (phk != null)
                    phk.DisplayCurrentPlaneEngineFlame(display);
            }
        }

        #endregion
        
        #region 执行视角变化逻辑

        /// <summary>
        /// 手动调用视角切换一次
        /// </summary>
        public void ManualExcuteWatching(int lastAttack)
        {
            UnitManager player = null;
            // The switch is announced before a target is chosen; OnSwitchWatchCamera handles this
            // same message.
            Messenger.Broadcast("MSG_SwitchWatchCamera", MessengerMode.DONT_REQUIRE_LISTENER);
            
            // The remembered player is replaced only when the battle's player object is the local
            // player's unit; without a remembered player or its Action, nothing moves.
            if (BattleContext.Player)
                player = BattleContext.Player.GetComponent<UnitManager>();
            if (player && player.IsMyself)
                this.player = player;
            if (this.player == null || this.player.Action == null)
                return;

            // lastAttack is the attacker's hash code, which DetermineMove looks up in
            // BattleContext.
            DetermineMove(lastAttack);
        }

        //开启自由视角事件
        void OnSwitchWatchCamera()
        {
            // The watching HUD is shown only while the watch camera is current and no tutorial
            // runs; HideHudWatch records this so FixedUpdate can undo it once the camera is
            // disabled.
            if (MonoSingleton<CameraManager>.Inst.IsCurCam(CameraType.WatchCam)) //打开观战视角
            {
                if (!MonoSingletonAC<TutorialMgr>.Inst.IsWork) //引导中不打开界面
                {
                    HideHudWatch = true;
                    HUD.InWatching = true;
                }
            }
        }

        /// <summary>
        /// 单位初始化
        /// </summary>
        /// <param name="um"></param>
        private void OnUnitInit(UnitManager um)
        {
            // The local player's unit appearing freezes the watch camera through ForcePause; every
            // unit init rebuilds the target queues.
            if (um && um.IsMyself)
                ForcePause = true;
            InitPlaneQueue();
        }

        /// <summary>
        /// 单位销毁
        /// </summary>
        /// <param name="unit"></param>
        private void OnUnitDestroy(UnitManager unit)
        {
            UnitManager player = null;
            // After game over, destruction messages are ignored and the camera stays as it is.
            if (BattleManager.IsGameOver)
                return;

            if (BattleContext.Player)
                player = BattleContext.Player.GetComponent<UnitManager>();
            if (player && player.IsMyself)
                this.player = player;
            // Queues are rebuilt before any target is chosen; a destroyed unit that is still
            // listed is skipped by GetTarget once it is not alive.
            InitPlaneQueue();

            // Camp mode is re-evaluated on every destruction and stored for OnSwitchWatchTarget.
            IsCampModel = !GameModeHelper.IsNullCampMode(BattleContext.GameMode);

            //目标不是自己
            if (this.player == null || this.player.Action == null ||
                unit.HashCode != this.player.HashCode)
            {
                //如果没有飞机了 而且没有进入观战状态 
                if (this.player == null && !HUD.InLongTimeWatching)
                {
                    // Another unit died: if no local player is known, the HUD enters long-time
                    // watching once, and the camera is not moved.
                    HUD.InLongTimeWatching = true;
                }
                return;
            }
            // The local player's plane died: pause the camera for PauseDuration, then watch toward
            // whoever attacked last.
            ForcePause = true;
            DetermineMove(unit.Action.LastAttackHashCode);

            //显示死亡菜单点击屏蔽面板
            HUD.ResetBtnClickMask();
        }

        /// <summary>
        /// 确认是否特殊情况
        /// </summary>
        /// <returns></returns>
        bool SpecialSituation()
        {
            // Duel and scuffle count as special, so DetermineMove keeps the camera on the attacker
            // whatever the life count.
            if (BattleContext.GameMode == GameMode.DUEL)
                return true;
            
            if(BattleContext.GameMode == GameMode.SCUFFLE)
                return true;
            
            return false;
        }

        /// <summary>
        /// 判断摄像机对应的自动运动
        /// </summary>
        /// <param name="lastAttackHashCode"></param>
        public void DetermineMove(int lastAttackHashCode)
        {
            Transform attackTrans = null, friendTrans = null;
            var watchMode = WatchFightMode.None;
            
            // attacker is null when the hash code matches no unit; the branches below handle that
            // case separately.
            var attacker = BattleContext.GetUnit(lastAttackHashCode);
            var bSepecialSituation = SpecialSituation();
            //非阵营模式 视角转移到攻击方 
            if (bSepecialSituation || (int)player.Action.LifeCount > 0)
            {
                // Lives left, or a special mode: a back-watch on the attacker with long-time
                // watching off; with no attacker the mode is None, and DoCamMove rejects the null
                // target.
                HUD.InLongTimeWatching = false;
                attackTrans = attacker != null ? attacker.transform : null;
                watchMode = WatchFightMode.Watch_Back;
                if (attackTrans == null)
                    watchMode = WatchFightMode.None;
            }
            else
            {
                // No lives left: in camp mode the main target is the next living teammate from
                // friendsQu and the secondary one the next living enemy, in Watch_Sub_Back;
                // otherwise it is the attacker, or the next living enemy when the attacker is
                // unknown.
                HUD.InLongTimeWatching = true;

                //阵营模式 视角转移到队友
                if (IsCampModel)
                {
                    attackTrans = GetTarget(true);
                    friendTrans = GetTarget(false);
                    watchMode = WatchFightMode.Watch_Sub_Back;
                }
                else
                {
                    attackTrans = attacker != null ? attacker.transform : GetTarget(false);
                    watchMode = WatchFightMode.Watch_Back;
                }
            }

            // Stored before DoCamMove, so FixedUpdate keeps retrying in this mode even if the move
            // fails for lack of targets; a successful move overwrites it with the possibly
            // adjusted mode.
            keepWatchMode = watchMode;
            DoCamMove(attackTrans, friendTrans, watchMode);
        }

        private void FixedUpdate()
        {
            //如果未开启 重置状态
            if (wacCamera && !wacCamera.enabled)
            {
                // Camera disabled: hide the watch HUD once if it was shown, and zero both timers
                // so the next session starts fresh.
                if (HideHudWatch)
                {
                    HUD.InWatching = false;
                    HideHudWatch = false;
                }

                pauseTime = 0.0f;
                reSelectTime = 0.0f;
                return;
            }

            //未更改过观察模式，不需要切换
            if (!watchUtil || keepWatchMode == WatchFightMode.None)
                return;

            //随时刷新timer
            if (planeTf == null || (subPlaneTf == null &&
                              (keepWatchMode == WatchFightMode.Watch_Sub_Back ||
                               keepWatchMode == WatchFightMode.Watch_Main_Sub_Target)))
            {
                // The retry timer grows only while the main target is missing, or the secondary
                // one in modes that need it; it is reset only by a successful switch or a disabled
                // camera.
                reSelectTime += Time.deltaTime;
            }

            //超过2s没有目标，重复尝试切换视角
            if (reSelectTime > reSelectDuration)
            {
                // Past 2 s, a switch is attempted on every fixed step until one succeeds, and each
                // attempt may broadcast the no-target notice.
                var isSwitch = OnSwitchWatchTarget(keepWatchMode);
                if (isSwitch)
                    reSelectTime = 0.0f;
            }

            //移除死亡目标
            RemoveDiePlane();
            // Runs after dead targets are dropped and lifts ForcePause once it has lasted long
            // enough.
            WatchBombOneSecond();
        }

        private void WatchBombOneSecond()
        {
            // With no enabled camera the pause timer is held at zero, so a pause only counts while
            // watching.
            if (wacCamera == null || wacCamera && !wacCamera.enabled)
            {
                pauseTime = 0.0f;
                return;
            }

            if (ForcePause)
            {
                // In FixedUpdate, deltaTime is the fixed step, so at 0.02 s the pause lifts after
                // about 60 steps; clearing ForcePause through the property also zeroes pauseTime.
                pauseTime += Time.deltaTime;
            }

            if (pauseTime > PauseDuration)
            {
                ForcePause = false;
            }
        }
        
        //移除死亡目标
        void RemoveDiePlane()
        {
            // Dead targets are cleared both here and in the util, which lets FixedUpdate's retry
            // timer start counting.
            if (planeTf)
            {
                var plane = planeTf.GetComponent<UnitManager>();
                if (plane && !plane.IsAlive)
                {
                    planeTf = null;
                    watchUtil.RemovePlane();
                }                
            }

            if (subPlaneTf)
            {
                var subPlane = subPlaneTf.GetComponent<UnitManager>();
                if (subPlane && !subPlane.IsAlive)
                {
                    subPlaneTf = null;
                    watchUtil.RemoveSubPlane();
                }
            }
        }
        
        /// <summary>
        /// 外调 切换观战目标
        /// </summary>
        /// <returns></returns>
        public bool OnSwitchWatchTarget(WatchFightMode mode)
        {
            var result = false;
            Transform mainTrans = null, subTrans = null;
            
            // Outside the watch camera nothing is switched, and false is returned without a
            // notice.
            if (!MonoSingleton<CameraManager>.Inst.IsCurCam(CameraType.WatchCam))
                return result;
            
            //阵营模式下的目标寻找
            if (IsCampModel)
            {
                UnitManager plane = null;
                // In Watch_Sub_Back, a living teammate that is already the main target stays;
                // otherwise the next living teammate comes from the queue.
                if (mode == WatchFightMode.Watch_Sub_Back)
                {
                    //主目标 = 辅助飞机
                    if (planeTf != null)
                        plane = planeTf.GetComponent<UnitManager>();
                    if (plane != null && BattleContext.IsPlayerTeamate(plane.Camp) && plane.IsAlive)
                    {
                        mainTrans = planeTf;
                    }
                }

                //主目标 == 空，从队列中寻找
                if (mainTrans == null)
                {
                    mainTrans = GetTarget(true);
                }

                // The secondary target is the next living enemy; each GetTarget call rotates the
                // queue, so repeated switches cycle through enemies.
                subTrans = GetTarget(false);
                // Only Watch_Main_Sub_Target raises the notice here; other camp modes with a
                // missing target reach DoCamMove, which returns false silently.
                if (mode == WatchFightMode.Watch_Main_Sub_Target)
                {
                    if (mainTrans == null || subTrans == null)
                    {
                        result = true;
                    }
                }
            }
            //非阵营模式下的目标寻找
            else
            {
                //非阵营无辅助视角
                if (mode == WatchFightMode.Watch_Main_Sub_Target)
                {
                    // Outside camp mode there is no secondary target, so the two-target mode
                    // becomes the single-target one and the main target is the next living enemy.
                    mode = WatchFightMode.Watch_Main_Target;
                }

                mainTrans = GetTarget(false);
                subTrans = null;
                if (mode == WatchFightMode.Watch_Main_Target)
                {
                    if (mainTrans == null)
                        result = true;
                }
            }

            if (result)
            {
                // Broadcast for any listener to show a no-target notice; the switch counts as
                // failed.
                Messenger<string>.Broadcast("MSG_No_Watch_Target", "暂时没有其它可观战目标", MessengerMode.DONT_REQUIRE_LISTENER);
                return false;
            }

            return DoCamMove(mainTrans, subTrans, mode);
        }

        /// <summary>
        /// 具体摄像机运动逻辑
        /// </summary>
        /// <param name="mainTrans"></param>
        /// <param name="subTrans"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private bool DoCamMove(Transform mainTrans, Transform subTrans, WatchFightMode mode)
        {
            // Returns false and changes nothing when the util is absent, when a two-target mode
            // lacks a secondary target, or when there is no main target.
            if (watchUtil == null)
                return false;

            if (mode == WatchFightMode.Watch_Sub_Back ||
                mode == WatchFightMode.Watch_Main_Sub_Target)
            {
                if (subTrans == null)
                    return false;
            }

            if (mainTrans == null)
                return false;

            UnitManager plane = null;
            if (watchUtil.planeTf)
            {
                // If the util already watches the new main target, the two-target mode becomes
                // Watch_Sub_Back.
                plane = watchUtil.planeTf.GetComponent<UnitManager>();
                //阵营模式 要求攻击来源与司令飞机相同 则视角模式调整为 返回
                if (mode == WatchFightMode.Watch_Main_Sub_Target && watchUtil.planeTf == mainTrans)
                {
                    mode = WatchFightMode.Watch_Sub_Back;
                }
            }

            //优先级：自己阵营 > 现有视角 > 攻击目标
            if (plane != null && BattleContext.IsPlayerTeamate(plane.Camp) && mode == WatchFightMode.Watch_Sub_Back)
            {
                // The util already watches a teammate in Watch_Sub_Back, so that teammate stays
                // main and the util only receives the new secondary target.
                mainTrans = watchUtil.planeTf;
                watchUtil.InitSubTarget(subTrans, mode);
                
            }
            //否则，视角切换
            else
            {
                // Otherwise the util is re-initialised with the new targets and both callbacks,
                // which read this manager's fields.
                watchUtil.Init(mainTrans, cameraTf, mode, RecMovePreStatus, CalculateEulerAndDis, subTrans);
                //进入观战，主视角为敌机时，不观察队友飞机
                if (subPlaneTf && mode == WatchFightMode.Watch_Main_Sub_Target)
                {
                    // subPlaneTf still holds the previous secondary target, since it is reassigned
                    // below; if one existed, the stored mode becomes the matching back mode, while
                    // the util keeps the mode it was given.
                    mode = WatchFightMode.Watch_Sub_Back;
                }

                if (subPlaneTf && mode == WatchFightMode.Watch_Main_Target)
                {
                    mode = WatchFightMode.Watch_Back;
                }
            }

            // FixedUpdate, RemoveDiePlane and the per-mode calculations read these fields;
            // planeUnit feeds DefaultDis.
            planeTf = mainTrans;
            subPlaneTf = subTrans;
            keepWatchMode = mode;
            planeUnit = planeTf.GetComponent<UnitManager>();

            return true;
        }

        /// <summary>
        /// 初始化队列
        /// </summary>
        private void InitPlaneQueue()
        {
            // The queues are rebuilt from scratch, so the rotation built up by GetTarget is lost
            // on every unit init or destroy.
            enemysQu.Clear();
            friendsQu.Clear();

            var allUnits = BattleContext.GetAllUnits();
            for (int i = 0; i < allUnits.Count; i++)
            {
                var unit = allUnits[i];
                // Only planes other than the local player's are queued; teammates go to friendsQu
                // and every other camp to enemysQu.
                if(unit.UnitType != UnitType.Plane )
                    continue;

                if (unit.IsMyself)
                    continue;
                
                if (BattleContext.IsPlayerTeamate(unit.Camp))
                {
                    friendsQu.Enqueue(unit);
                }
                else
                {
                    enemysQu.Enqueue(unit);
                }
            }
        }
        
        /// <summary>
        /// 返回有效 观战目标
        /// </summary>
        public Transform GetTarget(bool isTeammate)
        {
            UnitManager target = null;
            // true selects the teammate queue, false the enemy queue.
            var qu = isTeammate ? friendsQu : enemysQu;
            if(qu.Count <= 0)
                return null;

            // Rotates the queue at most once around: each non-null unit moves to the back and the
            // loop stops at the first living one, while null entries are dropped. Example: [A
            // dead, B alive, C] becomes [C, A, B] and B is returned; the next call starts from C.
            for (int i = 0, n = qu.Count; i < n; i++)
            {
                target = qu.Dequeue();
                if (target == null)
                    continue;
                
                qu.Enqueue(target);
                if (target.IsAlive)
                    break;
            }

            // If no living unit turns up, the loop ends on a dead one and null is returned.
            if (target != null && target.IsAlive)
                return target.transform;

            return null;
        }

        /// <summary>
        /// Passed to the util as a callback: outputs an angle, a vector and a distance for the
        /// mode, and returns blend progress from 0 to 1.
        /// </summary>
        private float CalculateEulerAndDis(WatchFightMode mode, out Vector3 euler, out Vector3 vec, out float dis)
        {
            dis = 0.0f;
            vec = Vector3.zero;
            euler = Vector3.zero;

            // Without a watched plane, the manager's target is cleared and, if the util exists,
            // the camera keeps its current angle at DefaultDis, with vec holding its position
            // rather than an offset.
            if (watchUtil == null || watchUtil.planeTf == null)
            {
                planeTf = null;
                if (watchUtil != null && watchUtil.planeTf == null)
                {
                    euler = WatchFightCameraUtil.NormalizeEuler(watchUtil.watchCameraTf.eulerAngles);
                    dis = DefaultDis;
                    vec = watchUtil.watchCameraTf.position;
                }

                return 1.0f;
            }

            //计时开始 轴线方向插值0.5s，插完进入正常观战
            smoothTime += Time.deltaTime;
            
            // smoothTime was set by RecMovePreStatus and has just gained this frame's time; the
            // blend helpers divide it by their own sustainTime.
            float sureLerp = 0.0f;
            switch (mode)
            {
                case WatchFightMode.Turn_To_Enemy:
                    sureLerp = TurnToEnemy(out euler, out vec, out dis);
                    break;
                case WatchFightMode.Watch_Back:
                    // Watch_Back with a secondary target blends toward the two-target framing
                    // while raising the offset; Watch_Sub_Back without one blends back to the main
                    // plane while lowering it.
                    if (subPlaneTf != null)
                        sureLerp = WatchingSubBack(out euler, out vec, out dis, true);
                    else
                        sureLerp = WatchingBack(out euler, out vec, out dis);
                    break;
                case WatchFightMode.Watch_Sub_Back:
                    if (subPlaneTf != null)
                    {
                        sureLerp = WatchingSubBack(out euler, out vec, out dis);
                    }
                    else
                        sureLerp = WatchingBack(out euler, out vec, out dis, true);
                    break;
                case WatchFightMode.Watch_Main_Sub_Target:
                    // The two direct modes jump straight to their final angle and report full
                    // progress.
                    WatchMain2Sub(out euler, out vec, out dis);
                    sureLerp = 1.0f;
                    break;
                case WatchFightMode.Watch_Main_Target:
                    WatchMainTarget(out euler, out vec, out dis);
                    sureLerp = 1.0f;
                    break;
            }

            // Any other mode, None included, returns 0 with zero outputs.
            return sureLerp;
        }

        /// <summary>
        /// 观察主目标 Side出现 
        /// </summary>
        /// <param name="euler"></param>
        private void WatchMainTarget(out Vector3 euler, out Vector3 vec, out float dis)
        {
            // The angle is relative to the plane's heading: (15, 150, 0) is added to its Euler
            // angles, so a plane at yaw 90 gives a camera yaw of 240 before NormalizeEuler.
            euler = WatchFightCameraUtil.NormalizeEuler(defaultWatchEuler + planeTf.eulerAngles);
            dis = DefaultDis;
            vec = Vector3.zero;
        }

        //双目标看向
        private void WatchMain2Sub(out Vector3 euler, out Vector3 vec, out float dis)
        {
            var baseVec = defaultWatchOffset;
            // Aims from a point 8 units above the main plane toward the secondary one, since (sub
            // - main) - offset equals sub - (main + offset). Example: main at the origin and sub
            // at (0,8,100) give the level direction (0,0,100).
            var apartVec = subPlaneTf.position - planeTf.position;
            var finalVec = apartVec - baseVec;

            euler = WatchFightCameraUtil.Vec2Euler(finalVec);
            dis = DefaultDis;
            // vec returns that same raised offset, together with DefaultDis.
            vec = baseVec;
        }
        private float WatchingSubBack(out Vector3 euler, out Vector3 vec, out float dis, bool gradualChange=false)
        {
            float lerp;
            
            // The end framing comes from WatchMain2Sub, and the start angle is read from the
            // camera on each call, so the 1 s blend chases from wherever the camera now is.
            WatchMain2Sub(out euler, out vec, out dis);

            sustainTime = 1.0f;
            startEuler = WatchFightCameraUtil.NormalizeEuler(cameraTf.eulerAngles);
            endEuler = euler;
            
            // Distance runs from the one RecMovePreStatus recorded to DefaultDis.
            startDis = recordCamDis;
            endDis = dis;
            
            // Both ends go through ShortestEuler before GetEulerAndDis blends the Euler components
            // linearly.
            WatchFightCameraUtil.ShortestEuler(ref startEuler, ref endEuler);

            lerp = GetEulerAndDis(WatchFightMode.Watch_Sub_Back, out euler, out dis);
            
            // With gradualChange the offset rises with progress, so lerp 0.5 gives (0,4,0);
            // without it the full (0,8,0) applies at once.
            vec = gradualChange ? defaultWatchOffset * lerp : defaultWatchOffset;
            return lerp;
        }

        //主目标看向
        private float WatchingBack(out Vector3 euler, out Vector3 vec, out float dis, bool gradualChange=false)
        {
            float lerp;
            // Blends over 1.5 s from the recorded camera angle and distance to the plane-relative
            // default angle and DefaultDis; the end angle follows the plane, so it is rebuilt on
            // every call.
            sustainTime = watchingBackTime;
            startEuler = recordCamEuler;
            endEuler = defaultWatchEuler + planeTf.eulerAngles;
            
            startDis = recordCamDis;
            endDis = DefaultDis;
            
            WatchFightCameraUtil.ShortestEuler(ref startEuler, ref endEuler);
            
            lerp = GetEulerAndDis(WatchFightMode.Watch_Back, out euler, out dis);
            
            // gradualChange lowers the offset as progress rises, the reverse of WatchingSubBack:
            // lerp 0.25 gives (0,6,0), and lerp 1 gives zero.
            vec = gradualChange ? defaultWatchOffset * (1-lerp) : Vector3.zero;
            
            return lerp;
        }
        
        //主目标看向
        private float TurnToEnemy(out Vector3 euler, out Vector3 vec, out float dis)
        {
            float lerp;
            // Turns over 0.5 s toward the plane as seen from the recorded camera position, keeping
            // the recorded distance at both ends.
            sustainTime = foucsTime;

            //摄像机看向
            var watchEuler = WatchFightCameraUtil.Vec2Euler(planeTf.position - recordCamPos);

            startEuler = recordCamEuler;
            endEuler = watchEuler;
            
            startDis = recordCamDis;
            endDis = recordCamDis;  //观察距离不变
            
            WatchFightCameraUtil.ShortestEuler(ref startEuler, ref endEuler);
            
            lerp = GetEulerAndDis(WatchFightMode.Turn_To_Enemy, out euler, out dis);
            // vec is the final look direction that Euler2Vec builds at the blended distance.
            vec = WatchFightCameraUtil.Euler2Vec(watchEuler, dis);
            
            dis = 0.0f; //摄像机看向时不移动，平滑阶段无后向摄像机矫正
            
            return lerp;
        }

        /// <summary>
        /// 碰撞探测
        /// </summary>
        /// <param name="startPos"></param>
        /// <param name="disVec"></param>
        /// <returns></returns>
        private Vector3 CollisionDetection(Vector3 startPos, Vector3 disVec)
        {
            // Casts against terrain and water only, along disVec's length, and keeps the nearest
            // hit with positive distance. Example: disVec (0,0,50) with hits at 30 and 20 returns
            // (0,0,20); with no hit the length is unchanged, and a zero disVec returns zero.
            int hideMask = LayerMgr.LayerMask_Terrain | LayerMgr.LayerMask_Water;
            var dis = disVec.magnitude;
            disVec.Normalize();
            var hits = Physics.RaycastAll(startPos, disVec, dis, hideMask);

            if (hits != null)
            {
                for (int i = 0, n = hits.Length; i < n; i++)
                {
                    if (hits[i].distance > 0 && hits[i].distance < dis)
                        dis = hits[i].distance;
                }
            }

            return disVec * dis;
        }

        /// <summary>
        /// 主角角度&距离计算
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="euler"></param>
        /// <param name="dis"></param>
        /// <returns></returns>
        private float GetEulerAndDis(WatchFightMode mode, out Vector3 euler, out float dis)
        {
            // Progress is smoothTime over sustainTime, clamped to 0..1 and reshaped by the mode's
            // curve; Watch_Back at smoothTime 0.75 and sustainTime 1.5 evaluates the curve at 0.5.
            var curve = GetTweenCurve(mode);
            
            var lerp = Mathf.Clamp01(smoothTime / sustainTime);
            lerp = curve.Evaluate(lerp);
            
            // Euler angles are lerped component by component rather than as rotations, which is
            // why callers pass both ends through ShortestEuler first.
            euler = Vector3.Lerp(startEuler, endEuler, lerp);
            dis = Mathf.Lerp(startDis, endDis, lerp);

            return lerp;
        }

        private void RecMovePreStatus(float time, bool recordPos)
        {
            if (watchUtil == null) return;

            // smoothTime restarts at the value the util supplies; with recordPos, the camera's
            // current position, angle and distance to planeTf become the blends' starting point.
            smoothTime = time;

            if (recordPos)
            {
                recordCamPos = cameraTf.position;
                recordCamEuler = cameraTf.eulerAngles;
                recordApartVec = planeTf.position - recordCamPos;
                // When the util has a secondary target, the (0,8,0) offset is added before
                // measuring. Example: a plane 30 units ahead along z gives 30, or about 31.05 with
                // the offset.
                if (watchUtil.subPlaneTf != null)
                {
                    recordApartVec += defaultWatchOffset;
                }

                recordCamDis = recordApartVec.magnitude;
            }
        }
        
        //插值曲线
        private AnimationCurve GetTweenCurve(WatchFightMode watchMode)
        {
            // Turn_To_Enemy and Watch_Back start with slope 3.245 and flatten at the end, so most
            // of the move happens early; Watch_Sub_Back has flat tangents at both ends and eases
            // in and out. Other modes get null, but only these three call GetEulerAndDis.
            AnimationCurve curve = null;
            switch (watchMode)
            {
                case WatchFightMode.Turn_To_Enemy:
                case WatchFightMode.Watch_Back:
                    curve = new AnimationCurve(new Keyframe(0, 0, 3.245f, 3.245f),
                        new Keyframe(1, 1, 0f, 0f));
                    break;
                case WatchFightMode.Watch_Sub_Back:
                    curve = new AnimationCurve(new Keyframe(0, 0, 0f, 0f),
                        new Keyframe(1, 1, 0f, 0f));
                    break;
            }

            return curve;
        }

        #endregion
    }
}
