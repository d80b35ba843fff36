using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Dravinix;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The battle: AI planes (both AI kinds), units, camps and damage, AI lock range, flight.
    [Collection("Engine")]
    public class BattleTests
    {
        const int OldAi = 11201, StableAi = 20001;

        // The battle scene's start: a fresh battle of a mode without its own offline controller.
        static void StartBattle()
        {
            if (BattleManager.Exist()) Object.DestroyImmediate(BattleManager.Inst.gameObject);
            BattleContext.GameMode = GameMode.TUTORIAL;
            Assert.NotNull(BattleManager.Inst);
            // The AI bounds checks count their first hold from game time 0; a battle starts later.
            while (Time.time < 7f) EngineLoop.RunFrame();
        }

        static void EndBattle()
        {
            foreach (UnitManager unit in BattleContext.GetAllUnits().ToArray())
                if (unit != null) Object.DestroyImmediate(unit.gameObject);
            Object.DestroyImmediate(BattleManager.Inst.gameObject);
            BattleContext.Clear();
        }

        static void LoadAiConfig(string moveStates)
        {
            CfgDataCollection.GetAIPlaneAttrCfgData(false).LoadConfig("{\"" + OldAi + "\":{\"Attr\":{\"54\":2000,\"10\":30}},\"" + StableAi + "\":{\"Attr\":{}}}");
            ((ITextCfgData)CfgDataCollection.GetAIActionParaCfgData(false)).LoadConfig("{\"" + OldAi + "\":\"3,5,0,0,1,0\"}");
            ((AIMoveStateParamCfgData)CfgDataCollection.GetAIMoveStateParamCfgData(false)).Load("{\"states\":{" + moveStates + "}}");
        }

        // A unit built the way GameObjectCreator builds one: its objects, then UnitManager.BuildUnit.
        static UnitManager Build<TKeeper, TAction>(Camp camp, Vector3 position, float yaw, int aiId = 0)
            where TKeeper : UnitHierarchyKeeper where TAction : UnitActionBase
        {
            GameObject go = new GameObject(typeof(TAction).Name);
            TKeeper keeper = go.AddComponent<TKeeper>();
            UnitManager unit = go.AddComponent<UnitManager>();
            go.AddComponent<TAction>();
            keeper.Root = keeper.Model = go.transform;
            keeper.UnitManager = unit;
            if (aiId != 0)
                go.AddComponent<AIControl>().UnitManager = unit;
            var parameters = new Dictionary<byte, object>
            {
                [(byte)HashCodeMgr.NetEventParam.Index.HashCode] = HashCodeMgr.GetHashCode(),
                [(byte)HashCodeMgr.NetEventParam.Index.UnitType] = (byte)Dravinix.UnitType.Plane,
                [(byte)HashCodeMgr.NetEventParam.Index.CampId] = camp,
                [(byte)HashCodeMgr.NetEventParam.Index.ControlType] = (byte)UnitManType.Npc,
                [(byte)HashCodeMgr.NetEventParam.Index.Position] = position,
                [(byte)HashCodeMgr.NetEventParam.Index.EulerAngles] = new Vector3(0, yaw, 0),
                [(byte)HashCodeMgr.NetEventParam.Index.AiType] = aiId,
                [(byte)HashCodeMgr.NetEventParam.Index.PlaneProperty] = new Dravinix.PlaneProperty { HP = 100, MinSpeed = 100, NormalSpeed = 200, MaxSpeed = 300, RotateSpeed = 40 },
                [(byte)HashCodeMgr.NetEventParam.Index.CannonProperty] = new CannonProperty { Distance = 800 },
                [(byte)HashCodeMgr.NetEventParam.Index.MissileProperty] = new Dravinix.MissileProperty { LockDistance = 2000, ReloadTime = 5 },
            };
            unit.BuildUnit(parameters);
            return unit;
        }

        static UnitManager BuildAi(Camp camp, Vector3 position, float yaw, int aiId)
        {
            return Build<AIPlaneHierarchyKeeper, AIPlaneAction>(camp, position, yaw, aiId);
        }

        static T Entity<T>(UnitManager plane) where T : class
        {
            return typeof(AIControl).GetField("iEntity", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plane.GetComponent<AIControl>()) as T;
        }

        static string MoveState(string type, float minDis, float maxDis, string area = null)
        {
            return "\"" + type + "\":{\"minDis\":" + minDis + ",\"maxDis\":" + maxDis + (area == null ? "" : ",\"area\":" + area)
                + ",\"minHeight\":0,\"maxHeight\":10000,\"sustains\":[30],\"prob\":\"1\"}";
        }

        // The older AI picks its move state by the distance to its target, the area it
        // sits in as the target sees it, and whether it faces the target (cross moves need that).
        [Fact]
        public void OldAiPicksMoveStateByDistanceAndAngle()
        {
            StartBattle();
            LoadAiConfig(string.Join(",",
                MoveState("far_top", 2000, 100000),
                MoveState("near_leftCircle", 0, 1000, "[2,3]"),
                MoveState("near_rightCircle", 0, 1000, "[6,7]"),
                MoveState("etc_leftCross", 0, 1000)));
            UnitManager ai = BuildAi(Camp.Red, new Vector3(0, 1000, 0), 0, OldAi);
            AIEntity entity = Entity<AIEntity>(ai);
            UnitManager enemy = BuildAi(Camp.Blue, new Vector3(0, 1000, 3000), 0, OldAi);
            entity.targetTransform = enemy.transform;

            AIUtilities.ChangeStateByDistance(entity);
            Assert.IsType<AIMs_far>(entity.sm.getCurrentState());

            // 500 to the target's right, flying away from it: a circle, never a cross.
            ai.transform.position = new Vector3(500, 1000, 3000);
            ai.transform.rotation = Quaternion.Euler(0, 90, 0);
            AIUtilities.ChangeStateByDistance(entity);
            Assert.IsType<AIMs_near_leftCircle>(entity.sm.getCurrentState());
            ai.transform.position = new Vector3(-500, 1000, 3000);
            ai.transform.rotation = Quaternion.Euler(0, -90, 0);
            AIUtilities.ChangeStateByDistance(entity);
            Assert.IsType<AIMs_near_rightCircle>(entity.sm.getCurrentState());
            // Ahead of the target (area 8), no circle fits; facing the target a cross does.
            ai.transform.position = new Vector3(0, 1000, 3500);
            ai.transform.rotation = Quaternion.Euler(0, 180, 0);
            AIUtilities.ChangeStateByDistance(entity);
            Assert.IsType<AIMs_etc_leftCross>(entity.sm.getCurrentState());
            EndBattle();
        }

        // The stable AI (ids above 20000) lets its state picker choose among the states whose
        // target need, areas (plane seen from the target, target seen from the plane) and distance
        // band (cannon range, missile lock range) fit, weighted by the AI's behaviour level.
        [Fact]
        public void StableAiPicksStateByBandAndArea()
        {
            StartBattle();
            LoadAiConfig(MoveState("far_top", 0, 100000));
            ((ITextCfgData)CfgDataCollection.GetAiBehaviourParamCfgData(false)).LoadConfig("{\"-1\":\"behaviourLevel,searchTargetSucProb,releaseDecoyProb,dodgeMissileProb,doubleMissileProb,fireMissileProb\",\"" + StableAi + "\":\"2,1,0,0,0,0\"}");
            ((ITextCfgData)CfgDataCollection.GetAIStateArgCfgData(false)).LoadConfig("{\"prob\":{\"NoTargetFreeFly\":\"1\",\"FarTrace\":\"1\",\"MidFreeFly\":\"0,1\",\"NearFaceRush\":\"0,1,0\"}}");
            UnitManager ai = BuildAi(Camp.Red, new Vector3(0, 1000, 0), 0, StableAi);
            AIStatePicker picker = Entity<AIPlaneEntity>(ai).MajorStateMachine.StatePicker;
            Assert.Equal(AIPlaneStateType.NoTargetFreeFly, picker.PickAIStateType());

            UnitManager enemy = BuildAi(Camp.Blue, new Vector3(0, 1000, 3000), 180, StableAi);
            Entity<AIPlaneEntity>(ai).SetAttackTarget(enemy);
            Assert.Equal(AIPlaneStateType.FarTrace, picker.PickAIStateType());
            enemy.transform.position = new Vector3(0, 1000, 1500);
            Assert.Equal(AIPlaneStateType.MidFreeFly, picker.PickAIStateType());
            enemy.transform.position = new Vector3(0, 1000, 500);
            Assert.Equal(AIPlaneStateType.NearFaceRush, picker.PickAIStateType());
            // Behind the target the face rush no longer fits; a blocked state waits for its end time.
            enemy.transform.rotation = Quaternion.identity;
            Assert.NotEqual(AIPlaneStateType.NearFaceRush, picker.PickAIStateType());
            enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
            Entity<AIPlaneEntity>(ai).BlockStates[AIPlaneStateType.NearFaceRush] = Time.time + 0.05f;
            Assert.NotEqual(AIPlaneStateType.NearFaceRush, picker.PickAIStateType());
            EngineLoop.RunFrames(2);
            Assert.Equal(AIPlaneStateType.NearFaceRush, picker.PickAIStateType());
            // Each state reads the weight of the AI's own level: a first candidate with only one
            // level listed leaves the level of the states after it as it is.
            ((ITextCfgData)CfgDataCollection.GetAIStateArgCfgData(false)).LoadConfig("{\"prob\":{\"FarFreeFly\":\"0\",\"FarTrace\":\"0,1\"}}");
            enemy.transform.position = new Vector3(0, 1000, 3000);
            Assert.Equal(AIPlaneStateType.FarTrace, picker.PickAIStateType());
            EndBattle();
        }

        // The older AI searches its target and attacks once it sees it: inside the missile lock
        // range (AI config) and the reaction cone off its nose; the cannon when it is close.
        [Fact]
        public void OldAiAttacksTargetInLockRangeAndCone()
        {
            StartBattle();
            LoadAiConfig(MoveState("far_top", 0, 100000));
            Assert.IsType<MissileFireState>(FirstAttack(new Vector3(0, 1000, 1800)));
            Assert.IsType<CannonFireState>(FirstAttack(new Vector3(0, 1000, 1000)));
            Assert.IsType<SearchTargetState>(FirstAttack(new Vector3(0, 1000, 2500)));
            Assert.IsType<SearchTargetState>(FirstAttack(new Vector3(1000, 1000, 1000)));
            EndBattle();
        }

        // The AI's state once its first search wait (up to 8 s) is over, with a still target.
        static State FirstAttack(Vector3 targetPosition)
        {
            UnitManager ai = BuildAi(Camp.Red, new Vector3(0, 1000, 0), 0, OldAi);
            UnitManager target = Build<AIPlaneHierarchyKeeper, AIPlaneAction>(Camp.Blue, targetPosition, 0);
            EngineLoop.RunFrame();
            Assert.IsType<SearchTargetState>(Entity<AIEntity>(ai).sm.getCurrentState());
            ai.transform.position = new Vector3(0, 1000, 0);
            EngineLoop.FrameStep = 9f;
            EngineLoop.RunFrame();
            EngineLoop.FrameStep = 1f / 30f;
            State state = Entity<AIEntity>(ai).sm.getCurrentState();
            Object.DestroyImmediate(ai.gameObject);
            Object.DestroyImmediate(target.gameObject);
            return state;
        }

        // The flight parts that the player prefab's FlyController holds.
        static FlyController AddFlyController(GameObject go)
        {
            FlyController fly = go.AddComponent<FlyController>();
            fly.inputSystem = new InputSystemEF { inputAcceleration = new InputAcceleration() };
            fly.flySystem = new FlySystem();
            fly.balanceSystem = new BalanceSystem();
            fly.pilotSystem = new AutoPilotSystem();
            fly.powerSystem = new PowerSystem();
            fly.followSystem = new CameraFollowSystem();
            fly.aeroManager = new AeroManager();
            fly.flyParams = new FlyParams();
            fly.horizRollArgs = new HorizRollArgs();
            fly.flipFlopArgs = new FlipFlopArgs();
            fly.climboutArgs = new ClimboutArgs();
            return fly;
        }

        // Another player's cannon burst, as the room hands it on, fires for the time it names and
        // then stops, whatever the time between its shots.
        [Fact]
        public void RemoteCannonBurstStopsAfterItsDuration()
        {
            StartBattle();
            // A player of the room is an NPC plane without its AI control, as GameObjectCreator makes it.
            UnitManager plane = Build<AIPlaneHierarchyKeeper, AIPlaneAction>(Camp.Red, Vector3.zero, 0);
            var action = plane.GetComponent<AIPlaneAction>();
            action.CannonProperty.SparkInterval = 0.5f;
            action.CannonFire(new Dictionary<byte, object>
            {
                [(byte)ParameterCode.FireId] = 1,
                [(byte)ParameterCode.CannonFireDuration] = 1f,
                [(byte)ParameterCode.IsFiring] = true,
            });
            var pressed = typeof(MirrorActionBase).GetField("IsRemoteCannonPressed", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 60; i++) EngineLoop.RunFrame();
            Assert.False((bool)pressed.GetValue(action));
            Object.DestroyImmediate(plane.gameObject);
        }

        // A full yaw swings the camera aside; near the centre it moves no faster than the block
        // speed.
        [Fact]
        public void CameraSwingsAsideAtTheBlockSpeedNearTheCentre()
        {
            FlyController fly = AddFlyController(new GameObject("Player"));
            fly.cameraTrans = new GameObject("Camera").transform;
            fly.cameraMaxPositionX = 30;
            fly.followSystem.Init(fly);
            EngineLoop.RunFrame();
            fly.followSystem.CameraFollow(new Vector2(0, 1), PowerState.Normal);
            Assert.InRange(fly.cameraTrans.localPosition.x, 0.001f, fly.flyParams.cameraPositionXBlockSpeed * Time.deltaTime);
            Object.DestroyImmediate(fly.cameraTrans.gameObject);
            Object.DestroyImmediate(fly.gameObject);
        }

        // GameObjectCreator builds the player's plane: the "Player" rig (made here with the parts
        // its keeper's OnValidate finds), then UnitManager.BuildUnit with the player's plane and
        // weapons. The build starts its flight (the flight tables, then the flight script's
        // ResetFlyParams in Lua), its energy fills and its missile locker takes the missiles.
        // No prefab loads here, so the rig is given its model's mounts by hand.
        [Fact]
        public void PlayerPlaneBuiltFliesAndLocks()
        {
            StartBattle();
            DataTests.LoadBundles(("encrypted/script", "luaScript_FlyArgsSetter.txt", "function ResetFlyParams(fly) fly.flyParams.sensitivity = 3 return 0 end"),
                ("encrypted/configfile", "FlyParams.txt", "{\"sensitivity\":\"2\",\"planeMaxSpeed\":\"250\"}"), ("encrypted/configfile", "HorizRollArgs.txt", "{}"),
                ("encrypted/configfile", "FlipFlopArgs.txt", "{}"), ("encrypted/configfile", "ClimboutArgs.txt", "{}"));
            var before = new HashSet<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>());
            GameObject go = new GameObject("Player");
            System.Func<Transform, string, Transform> child = (parent, name) =>
            {
                Transform t = new GameObject(name).transform;
                t.SetParent(parent, false);
                return t;
            };
            Transform layerX = child(child(child(child(go.transform, "Fighter"), "FighterRotate"), "AeroRotate"), "LayerX");
            child(layerX, "EccentricWheel");
            child(layerX, "Master");
            child(child(go.transform, "CameraOffset"), "CameraAero");
            child(go.transform, "CameraOffsetTemp");
            child(go.transform, "PlayerTemp");
            GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            go.AddComponent<AudioSource>();
            FlyController fly = AddFlyController(go);
            fly.aero = go.AddComponent<AeroController>();
            go.AddComponent<ExecuteOrder>();
            go.AddComponent<DFMStateMachine>();
            TargetLockerManager locker = go.AddComponent<TargetLockerManager>();
            go.AddComponent<PlayerEnterAnimTrigger>().enabled = false;
            var keeper = go.AddComponent<PlayerPlaneHierarchyKeeper>();
            UnitManager unit = go.AddComponent<UnitManager>();
            var action = go.AddComponent<PlayerPlaneAction>();
            typeof(PlayerPlaneHierarchyKeeper).GetMethod("OnValidate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(keeper, null);
            fly.Keeper = keeper;
            keeper.PrefabHierarchyKeeper = child(layerX, "Model").gameObject.AddComponent<PlayerPlanePrefabHierarchyKeeper>();
            var missile = new Dravinix.MissileProperty { Id = 13, LockDistance = 2000, LockTime = 1, ReloadTime = 5 };
            var cannon = new CannonProperty { Id = 23, HotTime = 4, ColdTime = 2 };
            var decoy = new DecoyProperty { Id = 43 };
            var plane = new Dravinix.PlaneProperty { Id = 101, HP = 100, NormalSpeed = 200, RotateSpeed = 40, MaxEnergy = 100, EnergyAddPerSec = 50 };
            var parameters = new Dictionary<byte, object>
            {
                [(byte)HashCodeMgr.NetEventParam.Index.HashCode] = HashCodeMgr.PlayerHashCode,
                [(byte)HashCodeMgr.NetEventParam.Index.UnitType] = (byte)Dravinix.UnitType.Plane,
                [(byte)HashCodeMgr.NetEventParam.Index.CampId] = Camp.Blue,
                [(byte)HashCodeMgr.NetEventParam.Index.ControlType] = (byte)UnitManType.Player,
                [(byte)HashCodeMgr.NetEventParam.Index.Position] = new Vector3(0, 1000, 0),
                [(byte)HashCodeMgr.NetEventParam.Index.EulerAngles] = Vector3.zero,
                [(byte)HashCodeMgr.NetEventParam.Index.PlaneProperty] = plane,
                [(byte)HashCodeMgr.NetEventParam.Index.MissileProperty] = missile,
                [(byte)HashCodeMgr.NetEventParam.Index.MissileGrProperty] = missile,
                [(byte)HashCodeMgr.NetEventParam.Index.CannonProperty] = cannon,
                [(byte)HashCodeMgr.NetEventParam.Index.DecoyProperty] = decoy,
                [(byte)HashCodeMgr.NetEventParam.Index.FreeMissileProperty] = missile,
                [(byte)HashCodeMgr.NetEventParam.Index.FreeMissileGrProperty] = missile,
                [(byte)HashCodeMgr.NetEventParam.Index.FreeCannonProperty] = cannon,
                [(byte)HashCodeMgr.NetEventParam.Index.FreeDecoyProperty] = decoy,
            };
            unit.BuildUnit(parameters);

            Assert.Equal(200f, (float)fly.planeSpeed);
            Assert.Equal(250f, (float)fly.flyParams.planeMaxSpeed);
            Assert.Equal(3f, fly.flyParams.sensitivity);
            Assert.NotNull(fly.speedingEffect);
            Assert.Same(action, locker.playerPlaneAction);
            Assert.Empty(locker.GetAirTargets());
            Assert.Equal(0f, action.GetEnergyProgress());
            EngineLoop.RunFrames(30);
            Assert.Equal(0.5f, action.GetEnergyProgress(), 1);
            // The plane and the HUD, scene data and managers that its start took up.
            foreach (var mb in Object.FindObjectsOfType<MonoBehaviour>())
                if (mb && !before.Contains(mb)) Object.DestroyImmediate(mb.gameObject);
            Object.DestroyImmediate(camera);
            DataTests.UnloadBundles();
            EndBattle();
        }

        // The player's flight as ExecuteOrder drives it each frame: the brake slows the plane to
        // its minimum speed and no lower, letting go eases it back to normal; a boost needs energy
        // and without any falls back to normal power.
        [Fact]
        public void FlightBrakesToMinimumAndBoostNeedsEnergy()
        {
            StartBattle();
            GameObject go = new GameObject("Player");
            var keeper = go.AddComponent<PlayerPlaneHierarchyKeeper>();
            go.AddComponent<PlayerPlaneAction>().enabled = keeper.enabled = false;
            FlyController fly = keeper.FlyController = AddFlyController(go);
            fly.Keeper = keeper;
            fly.modelTrans = fly.modelAeroTrans = new GameObject("Fighter").transform;
            fly.cameraParentTrans = new GameObject("CameraOffset").transform;
            fly.cameraTrans = fly.cameraAeroTrans = new GameObject("Camera").transform;
            fly.modelTrans.SetParent(go.transform, false);
            fly.cameraParentTrans.SetParent(go.transform, false);
            fly.cameraTrans.SetParent(fly.cameraParentTrans, false);
            fly.flyParams = new FlyParams { planeMinSpeed = 150, planeSpeed = 180, planeMaxSpeed = 220 };
            fly.DoStart();
            System.Func<float> TwoSeconds = () =>
            {
                float slowest = float.MaxValue;
                for (int i = 0; i < 60; i++)
                {
                    EngineLoop.RunFrame();
                    fly.DoUpdate();
                    slowest = Mathf.Min(slowest, fly.powerSystem.currentSpeed);
                }
                return slowest;
            };

            Messenger<bool>.Broadcast("DownSpeedAction", true);
            Assert.Equal(150f, TwoSeconds(), 2);
            Assert.Equal(150f, (float)fly.powerSystem.currentSpeed, 2);
            Messenger<bool>.Broadcast("DownSpeedAction", false);
            TwoSeconds();
            Assert.Equal(180f, (float)fly.powerSystem.currentSpeed, 0);
            Assert.True(go.transform.position.z > 500f);

            Messenger<bool>.Broadcast("UpSpeedAction", true);
            TwoSeconds();
            Assert.Equal(PowerState.Normal, fly.powerState);
            Assert.Equal(180f, (float)fly.powerSystem.currentSpeed, 0);
            Object.DestroyImmediate(go);
            Object.DestroyImmediate(TextManager.Inst.gameObject);
            EndBattle();
        }

        // Each frame the AI control runs the AI, which takes the nearest unit of another camp as
        // its target, and flies the plane forward at the AI's speed. Without camps (melee) every
        // other unit is an enemy.
        [Fact]
        public void AiTargetsNearestEnemyCampAndFliesOn()
        {
            StartBattle();
            LoadAiConfig(MoveState("far_top", 0, 100000));
            UnitManager ai = BuildAi(Camp.Red, new Vector3(0, 1000, 0), 0, OldAi);
            UnitManager mate = BuildAi(Camp.Red, new Vector3(0, 1000, 300), 0, OldAi);
            UnitManager enemy = BuildAi(Camp.Blue, new Vector3(0, 1000, 3000), 0, OldAi);
            AIEntity entity = Entity<AIEntity>(ai);
            EngineLoop.RunFrame();
            Assert.Same(enemy.transform, entity.targetTransform);
            Assert.True(ai.transform.position.z > 0);
            Assert.Equal(ai.transform.position.z / Time.deltaTime, entity.CurrentSpeed, 1);

            BattleContext.GameMode = GameMode.SCUFFLE;
            EngineLoop.RunFrame();
            Assert.Same(mate.transform, entity.targetTransform);
            EndBattle();
        }

        // Damage from the scene: the unit loses HP, and at zero it dies: the result goes out,
        // the battle forgets it and its object goes; a dead unit takes no more damage.
        [Fact]
        public void UnitTakesDamageAndDiesAtZero()
        {
            StartBattle();
            LoadAiConfig(MoveState("far_top", 0, 100000));
            UnitManager unit = BuildAi(Camp.Blue, new Vector3(0, 1000, 0), 0, OldAi);
            var results = new List<int>();
            Messegers.Callback<int, int> onResult = (attacker, suffer) => results.Add(suffer);
            Messenger<int, int>.AddListener("ApplyResult", onResult);
            try
            {
                unit.ApplyDamage("", 60f);
                Assert.True(unit.IsAlive);
                Assert.Equal(0.4f, unit.GetHpRate(), 3);
                Assert.Empty(results);

                unit.ApplyDamage("", 40f);
                Assert.False(unit.IsAlive);
                Assert.Equal(new[] { unit.HashCode }, results);
                Assert.DoesNotContain(unit, BattleContext.GetAllUnits());
                unit.ApplyDamage("", 40f);
                Assert.Equal(0f, (float)unit.Action.HP);
                Assert.Single(results);
                EngineLoop.RunFrame();
                Assert.True(unit == null);
            }
            finally { Messenger<int, int>.RemoveListener("ApplyResult", onResult); }
            EndBattle();
        }

        // The game from the login on, as the start and the host set it up (the app's shipped data and
        // scenes, the RPC stand-in with the record of that name): play runs with the server's answers
        // and a way to run frames until a condition holds.
        internal static void FromTheLogin(string record, System.Action<ConcurrentQueue<(JsonRPCParam call, JsonRPCResult answer)>, System.Func<System.Func<bool>, bool>> play)
        {
            string assets = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../../Assets"));
            string streaming = Path.Combine(assets, "StreamingAssets");
            var files = Directory.GetFiles(streaming, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith("ServerConfig.asset.json"))
                .Select(f => (Path.GetRelativePath(streaming, Path.GetDirectoryName(f)).Replace('\\', '/'), Path.GetFileName(f), File.ReadAllText(f))).ToArray();
            // The build's config, as the app ships it.
            JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(assets, "Resources/ScriptableObjects/GameConfig/GameConfig.asset.json")), GameFramework.GameConfig.Current);
            string url = "http://127.0.0.1:" + DataTests.FreePort() + "/rpc";
            using var server = new GameServer.RpcServer(url, Path.Combine(System.AppContext.BaseDirectory, record));
            DataTests.BeginRpc(url, files);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(GA.GAHelper).TypeHandle);
            // The tables that the game keeps for the whole run, read afresh from these bundles.
            foreach (var table in typeof(CfgDataCollection).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) table.SetValue(null, null);
            foreach (var table in typeof(MatchFactorCalc).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                table.SetValue(null, typeof(CfgDataCollection).GetMethods().First(m => table.FieldType.IsAssignableFrom(m.ReturnType)).Invoke(null, new object[] { true }));
            var answers = new ConcurrentQueue<(JsonRPCParam call, JsonRPCResult answer)>();
            System.Action<JsonRPCParam, JsonRPCResult> seen = (call, answer) => answers.Enqueue((call, answer));
            AsyncJsonRPC.ResultProcesser += seen;
            Random.InitState(16);
            System.Func<System.Func<bool>, bool> runUntil = done =>
            {
                for (int i = 0; i < 20000 && !done(); i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(i % 100 == 0 ? 1 : 0); }
                return done();
            };
            try
            {
                // What the start (Level0 and its scene, Level1) sets up: the page loader, the music, Photon.
                PageMgr.PageLoader = Loader.UIPrefabLoader;
                new GameObject("BGMController", typeof(AudioSource), typeof(DontDestroy), typeof(BGMController));
                new GameObject("PhotonPlugin", typeof(Photon.PhotonPlugin));
                Host.Scenes.Register(assets);
                var login = Client.Request(new JsonRPCParam("Login"), null);
                Assert.True(runUntil(() => login.IsCompleted));
                play(answers, runUntil);
            }
            finally
            {
                AsyncJsonRPC.ResultProcesser -= seen;
                EngineLoop.Acceleration = Vector3.zero;
                EngineLoop.RegisterScene("Empty", () => { });
                UnityEngine.SceneManagement.SceneManager.LoadScene("Empty");
                EngineLoop.RunFrame();
                foreach (var keep in new MonoBehaviour[] { Object.FindObjectOfType<Photon.PhotonPlugin>(), Object.FindObjectOfType<Photon.GameRoomMgr>(),
                    Object.FindObjectOfType<PageCache>(), Object.FindObjectOfType<BGMController>(), Object.FindObjectOfType<Dravinix.TutorialMgr>(), Object.FindObjectOfType<TempData>() })
                    if (keep) Object.DestroyImmediate(keep.gameObject);
                PhotonNetwork.LeaveRoom();
                PhotonNetwork.offlineMode = false;
                TimeEx.ResumeTime();
                BattleContext.Clear();
                foreach (var table in typeof(CfgDataCollection).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) table.SetValue(null, null);
                UserProfile.Inst.id = 0;
                ProfileMgr.Reset();
                DataTests.EndRpc();
            }
        }

        // A career mission from its battle scene on, as the game plays it: the mission's
        // offline room brings up Level3 and Level4, the player's missiles fired from the HUD bring
        // the boss down (the hit applied on this machine), the mission ends as won and its result
        // goes to the game server, whose answer the game takes: it reaches an achievement and raises the
        // level, which unlocks a plane, so the achievement, the new plane and the level-up pages show.
        [Fact]
        public void CareerMissionFromLevel4SendsItsResult()
        {
            FromTheLogin("levelup.json", (answers, runUntil) =>
            {
                BattleContext.MissionIndex = 1;
                Photon.PhotonHelper.OfflineMode(GameMode.BOSS, TerrainName.HD, new Dictionary<byte, object> { [153] = 1 });
                Assert.True(runUntil(() => PageMgr.IsPageActice("HUDPage")));

                var hud = (VelviVo.HUDPage)PageMgr.GetPage("HUDPage");
                var status = (BattleStatus_Career)BattleStatusMgr.BattleStatus;
                // The player fires as soon as the HUD's missile is locked on and ready.
                var locker = Object.FindObjectOfType<TargetLockerManager>();
                for (int frame = 0; frame < 6000 && !BattleManager.Inst.IsFinished; frame++)
                {
                    if (locker.GetAirTargets().Count > 0 && hud.MissileReloaded)
                        hud.ClickMissile();
                    EngineLoop.RunFrame();
                }
                Assert.Equal(Dravinix.GameResult.Win, status.gameResult);
                Assert.Equal(new[] { 11301 }, status.npcPlaneList);
                // The result is posted as its page shows, and its answer comes in real time: frames at a player's
                // pace leave it the time that it has before the new plane and the level are checked.
                for (int i = 0; i < 1000 && !answers.Any(a => a.call.Method == "HandleGameResult"); i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(10); }
                var sent = answers.First(a => a.call.Method == "HandleGameResult");
                Assert.True(sent.answer.Success);
                Assert.Contains("\"#win\":1", (string)sent.call.Values[0]);
                Assert.True(PageMgr.IsPageActice("GameOver_Career"));
                // The mission's one subtask (its victory) is met: a star, and the page says so.
                Assert.Equal(1, BattleStatusMgr.BattleResult.TryGetInt("newStar"));
                Assert.Equal(LanguageManager.GetValue("Result_CareerComplete"), ((VelviVo.GameOver_Career)PageMgr.GetPage("GameOver_Career")).Title);
                Assert.Equal(LanguageManager.GetValue("AchievementName_Exp"), ((PopPage_Achieve)PageMgr.GetPage("PopPage_Achieve", null, false)).Achi);
                Assert.True(runUntil(() => PageMgr.IsPageActice("PopPage_PlaneUnlock")));
                var unlock = (VelviVo.PopPage_PlaneUnlock)PageMgr.GetPage("PopPage_PlaneUnlock");
                Assert.Equal(103.GetPlaneName(), unlock.PlaneName);
                unlock.OnTapClose();
                Assert.True(runUntil(() => PageMgr.IsPageActice("LevelUpPage")));
                Assert.Equal(2, ((VelviVo.LevelUpPage)PageMgr.GetPage("LevelUpPage")).Level);
                ((VelviVo.LevelUpPage)PageMgr.GetPage("LevelUpPage")).OnTapQuit();
                Assert.True(runUntil(() => !MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.IsWaitingPageFinish));
            });
        }

        // A finger that swipes across the screen that way, a frame each step.
        static void Swipe(Vector2 direction)
        {
            foreach (var (phase, step) in new[] { (TouchPhase.Began, 0f), (TouchPhase.Moved, 150f), (TouchPhase.Ended, 300f) })
            {
                EngineLoop.Touches = new[] { new Touch { phase = phase, position = new Vector2(400, 300) + direction * step } };
                EngineLoop.RunFrame();
            }
            EngineLoop.Touches = new Touch[0];
        }

        // The fight tutorial as a new player's login starts it: the tutorial battle takes
        // the player through its steps by the device's tilt, the HUD's weapons and swipes; once its
        // enemy is down the stage is learned, the game server is told and the player goes on to the
        // hangar.
        [Fact]
        public void FightTutorialOfANewPlayerIsLearnedAndGoesOnToTheHangar()
        {
            FromTheLogin("newplayer.json", (answers, runUntil) =>
            {
                System.Func<Dravinix.FightTutorialState, bool> reach = state => runUntil(() => TutorialController.CurFTState == state);
                EngineLoop.Acceleration = new Vector3(0, 0, -1);
                MonoSingletonAC<Dravinix.TutorialMgr>.Inst.LearnHowToFight();
                Assert.True(reach(Dravinix.FightTutorialState.s01_DialogWelcome));
                ((VelviVo.ConfirmPage)PageMgr.GetPage("Tutorial_ConfirmDialog")).OnTapCenterBtn();
                Assert.True(reach(Dravinix.FightTutorialState.s03_DialogCompleteCalibrate));
                ((VelviVo.ConfirmPage)PageMgr.GetPage("Tutorial_ConfirmDialog")).OnTapCenterBtn();
                Assert.True(reach(Dravinix.FightTutorialState.s04_LeftTilt));
                EngineLoop.Acceleration = new Vector3(-0.3f, 0, -0.95f);
                Assert.True(reach(Dravinix.FightTutorialState.s05_RightTilt));
                EngineLoop.Acceleration = new Vector3(0.3f, 0, -0.95f);
                Assert.True(reach(Dravinix.FightTutorialState.s07_FireMissile));
                EngineLoop.Acceleration = new Vector3(0, 0, -1);
                var hud = (VelviVo.HUDPage)PageMgr.GetPage("HUDPage");
                hud.ClickMissile();
                Assert.True(reach(Dravinix.FightTutorialState.s08_FireCannon));
                hud.CannonBtnPress();
                EngineLoop.RunFrames(30);
                hud.CannonBtnRelease();
                Assert.True(reach(Dravinix.FightTutorialState.s10_LeftRoll));
                Swipe(Vector2.left);
                Assert.True(reach(Dravinix.FightTutorialState.s11_RightRoll));
                Swipe(Vector2.right);
                Assert.True(reach(Dravinix.FightTutorialState.s17_DownRoll));
                Swipe(Vector2.down);
                Assert.True(reach(Dravinix.FightTutorialState.s14_DialogDestroyEnemy));
                // Back round towards the enemy, firing once locked on.
                Swipe(Vector2.down);
                var locker = Object.FindObjectOfType<TargetLockerManager>();
                Assert.True(runUntil(() =>
                {
                    if (locker.GetAirTargets().Count > 0 && hud.MissileReloaded)
                        hud.ClickMissile();
                    return TutorialController.CurFTState == Dravinix.FightTutorialState.s16_DialogCompleteFight;
                }));
                Assert.True(MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsComplete(Dravinix.TutorialStage.LearnFight));
                Assert.True(runUntil(() => answers.Any(a => a.call.Method == "CompleteTutorialStage" && a.answer.Success)));
                ((VelviVo.ConfirmPage)PageMgr.GetPage("Tutorial_ConfirmDialog")).OnTapRightBtn();
                Assert.True(runUntil(() => PageMgr.IsPageActice("MainPage")));
            });
        }
    }
}
