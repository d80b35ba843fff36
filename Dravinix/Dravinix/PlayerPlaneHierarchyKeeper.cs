/*
 * Sets up and runs the player's plane. In the editor, OnValidate caches the controllers and finds
 * the fixed chain of flight and camera pivot transforms under Root. At build time it loads the
 * plane prefab named in the config under EccentricWheel. It binds that prefab's keeper as Model,
 * then fits missiles, cannon, engine flames, airflow, trails and sonic-boom effects. Each frame it
 * points the cannon transforms along Model and eases the flying sound's volume and pitch toward
 * targets chosen by FlyController's power state. ResetPosition and DestroyUnit use Model, so
 * ResetPosition must not run before BuildUnit has loaded a prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace Dravinix
{
    public class PlayerPlaneHierarchyKeeper : PlaneHierarchyKeeper
    {
        public FlyController FlyController;
        public AeroController AeroController;
        public Transform EccentricWheel;

        public Transform Master;

        public Camera MainCamera;

        public SpeedLineManager SpeedLineManager;
                
        public Transform Fighter;
        public Transform FighterRotate;
        public Transform AeroRotate;
        public Transform LayerX;

        public Transform CameraOffset;
        public Transform CameraAero;

        public Transform PlayerTemp; 
        public Transform CameraOffsetTemp; 

        public TargetLockerManager TargetLockerManager;
        public ExecuteOrder ExecuteOrder;
        public DFMStateMachine DFMStateMachine;
        public PlayerEnterAnimTrigger PlayerEnterAnimTrigger;

        private GameObject _airFlow;

        /// <summary>
        /// SmoothDamp velocity state, carried between frames so the volume and pitch easing stays
        /// continuous.
        /// </summary>
        private float _volumeVelocity;
        private float _pitchVelocity;
        /// <summary>
        /// A value of -1 means "not captured yet". PlayFlyAudio replaces it with the AudioSource's
        /// volume the first time it runs.
        /// </summary>
        private float _orgPlaneVolome = -1;

        public SonicBoom  SonicBoom1
        {
            get; private set;
        }

        public SonicBoom SonicBoom2
        {
            get; private set;
        }

        public PlayerPlaneAction PlayerPlaneAction
        {
            // Direct cast: if UnitManager.Action is not a PlayerPlaneAction, this throws instead
            // of returning null.
            get { return (PlayerPlaneAction) UnitManager.Action; }
        }

        /// <summary>
        /// Loads the plane's prefab as "Model" under EccentricWheel (where ExecuteOrder looks for
        /// it) and fits the plane with the weapons that the build parameters name.
        /// </summary>
        public override void BuildUnit(Dictionary<byte, object> parameters, bool revive)
        {
            // The parameters dictionary must hold the plane, cannon, air-missile and
            // ground-missile property entries. A missing key or a wrong type throws here or in the
            // SetUp call.
            int planeId = ((UnitProperty)parameters[(byte)HashCodeMgr.NetEventParam.Index.PlaneProperty]).Id;
            GameObject prefab = Loader.PlayerPlanePrefabLoader(CfgDataCollection.GetPlaneMiscCfgData(true).GetPlanePrefabName(planeId));
            // If no prefab loads, setup is skipped, Model stays null, and the base call below
            // still marks the unit as built.
            if (prefab != null)
            {
                GameObject model = Instantiate(prefab, EccentricWheel);
                model.name = "Model";
                SetUp(planeId, ((CannonProperty)parameters[(byte)HashCodeMgr.NetEventParam.Index.CannonProperty]).Id,
                    ((MissileProperty)parameters[(byte)HashCodeMgr.NetEventParam.Index.MissileProperty]).Id,
                    ((MissileProperty)parameters[(byte)HashCodeMgr.NetEventParam.Index.MissileGrProperty]).Id,
                    model.GetComponent<PlayerPlanePrefabHierarchyKeeper>());
            }
            base.BuildUnit(parameters, revive);
        }

        private void SetUp(int planeId, int cannonId, int missileAirId, int missileGrId,
            PlayerPlanePrefabHierarchyKeeper keeper)
        {
            // From here on, Model is the loaded prefab's transform, not this object. Later
            // Model-based calls need this assignment.
            PrefabHierarchyKeeper = keeper;
            Model = keeper.transform;
            Wheel = keeper.Wheel;
            ShowWheel(false);

            FlyAudioSource.clip = UnitsAudioHelper.GetAudioClip("PlaneFlySound");
            AssemblyMissile(missileAirId, planeId);
            // Ground missiles are fitted only when the current game mode enables them. The cannon
            // is fitted after the missiles either way.
            if (GameModeHelper.MissileGrEnableMode(BattleContext.GameMode))
            {
                AssemblyMissileGr(missileGrId, planeId);
            }
            AssemblyGunFire(cannonId, planeId);
            ClearPlaneEngineFlame();
            DisplayEngineFlame(true, planeId, true);
            // The airflow effect is equipped only once. Later rebuilds, such as a revive, reuse
            // the instance already stored in _airFlow.
            if (_airFlow == null)
            {
                _airFlow = AppearanceControl.EquipAirFlow(Root);
            }
            AppearanceControl.EquipTrail(Model, true);
            AppearanceControl.EquipWingAirflow(planeId, Model);

            // The first sonic boom attaches to the prefab's SO child, or to Root when SO is
            // missing.
            SonicBoom1 = AppearanceControl.EquipSonicBoombEffect(keeper.SO == null ? Root : keeper.SO);
            // A second, subsidiary boom is created only when SO2 exists. Otherwise SonicBoom2
            // keeps whatever value it already had.
            if (keeper.SO2 != null)
            {
                SonicBoom2 = AppearanceControl.EquipSonicBoombEffect(keeper.SO2);
                SonicBoom2.SetSubsidiary(true);
            }
            else
            {
                keeper.SO2 = null;
            }

            PlaneId = planeId;
            

        }

        private void Update()
        {
            if (CannonGun != null)
            {
                // Runs every frame so each cannon transform faces along the model's current
                // forward, whatever the pivots above it are doing.
                CannonGun.forward = Model.forward;
            }
            if (CannonGun2 != null)
            {
                CannonGun2.forward = Model.forward;
            }
            PlayFlyAudio();
            
        }

        protected override void OnValidate()
        {
            base.OnValidate();

            // Every lookup below assumes this object carries these components. Missing ones are
            // simply stored as null.
            FlyController = GetComponent<FlyController>();
            AeroController = GetComponent<AeroController>();
            
            TargetLockerManager = GetComponent<TargetLockerManager>();
            ExecuteOrder = GetComponent<ExecuteOrder>();
            DFMStateMachine = GetComponent<DFMStateMachine>();

            MainCamera = GetComponentInChildren<Camera>();
            // Transform.Find returns null for a missing child, and the next Find on that result
            // would throw. Root must therefore contain CameraOffset/CameraAero and
            // Fighter/FighterRotate/AeroRotate/LayerX with EccentricWheel and Master under it.
            CameraOffset = Root.Find("CameraOffset");
            CameraAero = CameraOffset.Find("CameraAero");
            CameraOffsetTemp = Root.Find("CameraOffsetTemp");

            PlayerTemp = Root.Find("PlayerTemp");
            Fighter = Root.Find("Fighter");
            FighterRotate = Fighter.Find("FighterRotate");
            AeroRotate = FighterRotate.Find("AeroRotate");
            LayerX = AeroRotate.Find("LayerX");
            EccentricWheel = LayerX.Find("EccentricWheel");
            Master = LayerX.Find("Master");

            SpeedLineManager = GetComponentInChildren<SpeedLineManager>();
            PlayerEnterAnimTrigger = GetComponent<PlayerEnterAnimTrigger>();

            // Clears the value that base OnValidate defaults to this transform, so Model means
            // only the prefab loaded in BuildUnit.
            Model = null;

        }

        /// <summary>
        /// Puts every pivot back to local identity. Model.localRotation is also reset, so this
        /// throws if BuildUnit has not assigned Model.
        /// </summary>
        public void ResetPosition()
        {
            Fighter.localPosition = Vector3.zero;
            Fighter.localRotation = Quaternion.identity;
            FighterRotate.localPosition = Vector3.zero;
            FighterRotate.localRotation = Quaternion.identity;
            AeroRotate.localPosition = Vector3.zero;
            AeroRotate.localRotation = Quaternion.identity;
            CameraAero.localPosition = Vector3.zero;
            CameraAero.localRotation = Quaternion.identity;
            PlayerTemp.localPosition = Vector3.zero;
            PlayerTemp.localRotation = Quaternion.identity;
            CameraOffsetTemp.localPosition = Vector3.zero;
            CameraOffsetTemp.localRotation = Quaternion.identity;

            // CameraOffset is reparented under Root before its local pose is zeroed, so it ends up
            // at Root's origin even if it was moved under another parent.
            CameraOffset.parent = Root;
            CameraOffset.localPosition = Vector3.zero;
            CameraOffset.localRotation = Quaternion.identity;
            
            Model.localRotation = Quaternion.identity;
            LayerX.localPosition = Vector3.zero;
            LayerX.localRotation = Quaternion.identity;
        }

        public override void ResetUnit()
        {
            // The base class hides RootObj first. The screen fade to black is applied after that.
            base.ResetUnit();
            MonoSingletonAC<FadeControl>.Inst.SetToBlack();
        }

        public override void DestroyUnit()
        {
            // The explosion uses the model's position, so it plays only when a prefab was loaded.
            // It happens before the base call clears the build flag.
            if (Model != null)
            {
                MonoSingleton<ExplosionManager>.Inst.PlayerPlaneExplosion(Model.position);
            }
            base.DestroyUnit();
        }

        public void ResetFighter()
        {
            Fighter.localPosition = Vector3.zero;
            Fighter.localRotation = Quaternion.identity;
        }

        
        /// <summary>
        /// Audio easing is skipped when there is no AudioSource, no FlyController, or sound is off
        /// in local settings. In that case the volume and pitch stay as they are.
        /// </summary>
        private void PlayFlyAudio()
        {
            if (FlyAudioSource == null)
            {
                return;
            }

            if (FlyController == null)
            {
                return;
            }

            if (!ProfileMgr.LocalSettings.SoundOn)
            {
                return;
            }

            var power = FlyController.powerState;
            var flyParams = FlyController.flyParams;

            if (_orgPlaneVolome < 0)
            {
                _orgPlaneVolome = FlyAudioSource.volume;
            }

            // SpeedUp eases over the fly params' speedUpTime. SpeedDown eases over 0.3 s, a return
            // from SpeedUp over 0.2 s, and every other state over 0.3 s.
            var speedUpTime = flyParams.speedUpTime;
            float speedDown = 0.3f;
            float speedDown2 = 0.3f;
            float adjustSpeedUp = 0.2f;
            // Example with a captured volume of 0.4: SpeedUp moves toward volume 1.0 and pitch
            // 2.5, SpeedDown toward 0.3 and 0.8, and the other states back to 0.4 and 1.
            if (power == PowerState.SpeedUp)
            {
                FlyAudioSource.volume = Mathf.SmoothDamp(FlyAudioSource.volume, _orgPlaneVolome + 0.6f, ref _volumeVelocity, speedUpTime);
                FlyAudioSource.pitch = Mathf.SmoothDamp(FlyAudioSource.pitch, 2.5f, ref _pitchVelocity, speedUpTime);
            }
            else if (power == PowerState.SpeedDown)
            {
                FlyAudioSource.volume = Mathf.SmoothDamp(FlyAudioSource.volume, _orgPlaneVolome - 0.1f , ref _volumeVelocity, speedDown2);
                FlyAudioSource.pitch = Mathf.SmoothDamp(FlyAudioSource.pitch, 0.8f, ref _pitchVelocity, speedDown2);
            }
            else if (power == PowerState.AdjustFromSpeedUp)
            {
                FlyAudioSource.volume = Mathf.SmoothDamp(FlyAudioSource.volume, _orgPlaneVolome, ref _volumeVelocity, adjustSpeedUp);
                FlyAudioSource.pitch = Mathf.SmoothDamp(FlyAudioSource.pitch, 1, ref _pitchVelocity, adjustSpeedUp);
            }
            else if (power == PowerState.AdjustFromSpeedDown)
            {
                FlyAudioSource.volume = Mathf.SmoothDamp(FlyAudioSource.volume, _orgPlaneVolome, ref _volumeVelocity, speedDown);
                FlyAudioSource.pitch = Mathf.SmoothDamp(FlyAudioSource.pitch, 1, ref _pitchVelocity, speedDown);
            }
            else
            {
                FlyAudioSource.volume = Mathf.SmoothDamp(FlyAudioSource.volume, _orgPlaneVolome, ref _volumeVelocity, speedDown);
                FlyAudioSource.pitch = Mathf.SmoothDamp(FlyAudioSource.pitch, 1, ref _pitchVelocity, speedDown);
            }
        }
    }
}
