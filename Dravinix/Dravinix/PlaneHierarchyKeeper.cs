/*
 * Manages the swappable visual parts of a plane unit built from a layered prefab: muzzle flashes,
 * wheels, the flying sound, the missile models on the wing pylons, and the engine flames. Most
 * pylon and fuel-tank transforms are read through PrefabHierarchyKeeper. BuildUnit starts the
 * flying sound before the base build runs, and DestroyUnit and ResetUnit stop it. The three
 * Assembly methods compare the requested ids with cached ids, replace instances only when an id
 * differs, and parent each new instance under a muzzle or pylon. Engine flames are created once on
 * first display and only toggled afterwards.
 */
using UnityEngine;
using Carrier = System.Collections.Generic.Dictionary<byte, object>;
using System.Collections.Generic;

namespace Dravinix
{
    //使用这个类，不使用直接 UnitHierarchyKeeper
    //战机模型按分层价值预制件方式可以提高性能
    public abstract class PlaneHierarchyKeeper : UnitHierarchyKeeper
    {
        //枪口火焰 支持换皮
        public Transform GunFire;
        //枪口火焰 2 支持换皮
        public Transform GunFire2;

        //飞机轮子，目前只有高级飞具有轮子，用于需要隐藏飞机轮子时使用
        public Transform Wheel;

        //飞行声音
        public AudioSource FlyAudioSource;

        //预制体中各个父节点引用
        public PlanePrefabHierarchyKeeper PrefabHierarchyKeeper;

        /// <summary>
        /// These cached ids start at 0 and are the keys the Assembly methods compare against to
        /// skip rebuilding. For example, AssemblyGunFire(0, 0) on a fresh instance matches both
        /// cached zeros and does nothing.
        /// </summary>
        [ShowInInspector(color: AttributeColor.Yellow)]
        protected int CannonId;

        [ShowInInspector(color: AttributeColor.Yellow)]
        protected int MissileAirId;

        [ShowInInspector(color: AttributeColor.Yellow)]
        protected int MissileGrId;

        [ShowInInspector(color: AttributeColor.Yellow)]
        protected int PlaneId;     

        //左空导弹
        public GameObject[] LeftMissileModes = new GameObject[2];

        //右空导弹
        public GameObject[] RightMissileModes = new GameObject[2];

        //机翼挂架 
        public Transform[] LeftMissiles
        {
            // Returns null when no prefab keeper is assigned. SetMissileModeVisible,
            // AssemblyMissile and AssemblyMissileGr index this result directly, so they need
            // PrefabHierarchyKeeper to be set.
            get { return PrefabHierarchyKeeper == null ? null : PrefabHierarchyKeeper.LeftMissiles; }
        }

        public Transform[] RightMissiles
        {
            get { return PrefabHierarchyKeeper == null ? null : PrefabHierarchyKeeper.RightMissiles; }
        }

        public void SetMissileModeVisible(bool visible ,int index ,bool isLeft)
        {
            Transform modelTransform = null ;
            if (isLeft)
            {
                // An index past the end yields null, so nothing changes. For example, with two
                // pylons, index 2 is ignored.
                modelTransform = LeftMissiles.Length>index ? LeftMissiles[index] : null ;
            }
            else
            {
                modelTransform = RightMissiles.Length > index ? RightMissiles[index] : null;
            }

            // This compares with activeInHierarchy rather than activeSelf. If an ancestor is
            // inactive and visible is true, SetActive(true) is still called.
            if (modelTransform != null && modelTransform.gameObject.activeInHierarchy != visible)
            {
                modelTransform.gameObject.SetActive(visible);
            }
        }

        //左前副油箱
        public Transform TL
        {
            // Unlike LeftMissiles, these tank, flag and muzzle accessors read
            // PrefabHierarchyKeeper without a null check, so they need it assigned.
            get { return PrefabHierarchyKeeper.TL; }
        }

        //右前副油箱
        public Transform TR
        {
            get { return PrefabHierarchyKeeper.TR; }
        }

        //底座 大副油箱
        public Transform SP
        {
            get { return PrefabHierarchyKeeper.SP; }
        }

        //机号牌
        public Transform Flag
        {
            get { return PrefabHierarchyKeeper.Flag; }
        }

        //机火口

        public Transform CannonGun
        {
            get { return PrefabHierarchyKeeper.CannonGun; }
        }

        public Transform CannonGun2
        {
            get { return PrefabHierarchyKeeper.CannonGun2; }
        }



        public override void BuildUnit(Carrier parameters, bool revive)
        {
            // The sound starts before the base build runs.
            PlayFlySound();
            base.BuildUnit(parameters, revive);
        }

        private void PlayFlySound()
        {
            // Plays only when an AudioSource exists and the local sound setting is on.
            if (FlyAudioSource != null && ProfileMgr.LocalSettings.SoundOn)
                FlyAudioSource.Play();
        }

        public override void DestroyUnit()
        {
            // A built unit has its sound stopped and its object destroyed or hidden. An unbuilt
            // one only has RootObj deactivated. The base teardown runs in both cases.
            if (IsBuild)
            {
                StopFlySound();                
                DestroyOrHideGameObject();
            }
            else
            {
                RootObj.SetActive(false);
            }
            
            base.DestroyUnit();
        }     

        public override void ResetUnit()
        {
            // The base reset runs first, then the flying sound is stopped.
            base.ResetUnit();
            StopFlySound();
        }

        public void StopFlySound()
        {
            if (FlyAudioSource != null)
                FlyAudioSource.Stop();
        }

        /// <summary>
        /// 开关机枪口火
        /// </summary>
        /// <param name="enable"></param>
        public void SwithGunFire(bool enable)
        {
            // Each flash is toggled on its own, skipped when absent, and SetActive is called only
            // when activeSelf differs from the request.
            if (GunFire != null && GunFire.gameObject.activeSelf != enable)
                GunFire.gameObject.SetActive(enable);
            if (GunFire2 != null && GunFire2.gameObject.activeSelf != enable)
                GunFire2.gameObject.SetActive(enable);
        }

        /// <summary>
        /// 换机枪皮
        /// </summary>
        /// <param name="cannonId">炮皮Id</param>
        public void AssemblyGunFire(int cannonId, int planeId)
        {
            // The flash is rebuilt when either the cannon id or the plane id differs from the
            // cached value. Only CannonId is updated here.
            if (CannonId != cannonId || PlaneId != planeId)
            {
                CannonId = cannonId;
                // The config maps the cannon id to the prefab name used for both muzzles.
                GunFireCfgData gunFireCfgData = Loader.ScriptableConfigLoader<GunFireCfgData>("GunFireCfgData");
                string gunFire = gunFireCfgData.GetGunFire(cannonId);

                // 销毁之前的枪口火
                if (GunFire != null)
                    Destroy(GunFire.gameObject);

                // 创建新的皮
                GameObject gunFireObj = Instantiate(Loader.GameEctPrefabLoader(gunFire));
                // The new instance replaces the field reference. It is parented under CannonGun
                // with zero local offset and rotation so it sits exactly at the muzzle.
                this.GunFire = gunFireObj.transform;

                // 设置枪口火皮的位置信息
                this.GunFire.parent = CannonGun;
                this.GunFire.localPosition = Vector3.zero;
                this.GunFire.localRotation = Quaternion.identity;

                // A second flash from the same prefab is built only for planes that expose a
                // CannonGun2.
                if (CannonGun2 != null)
                {
                    if (GunFire2 != null)
                        Destroy(GunFire2.gameObject);

                    // 创建新的皮
                    GameObject gunFireObj2 = Instantiate(Loader.GameEctPrefabLoader(gunFire));
                    GunFire2 = gunFireObj2.transform;

                    // 设置枪口火皮的位置信息
                    GunFire2.parent = CannonGun2;
                    GunFire2.localPosition = Vector3.zero;
                    GunFire2.localRotation = Quaternion.identity;
                }
            }

            
        }

        /// <summary>
        /// 换空对空导弹皮
        /// </summary>
        /// <param name="missileId">空空导弹Id</param>
		/// <param name="planeId">飞机的Id</param>
        public void AssemblyMissile(int missileId, int planeId ,bool isAI = false)
        {
            // Slot 0 of each models array holds the air-to-air missile model, and slot 1 holds the
            // ground-attack missile model.
            if (MissileAirId != missileId || planeId != PlaneId) 
            {
                // The id is cached before the pylon check. When the pylons are missing, a later
                // call with the same id and plane id is skipped.
                MissileAirId = missileId;
                // The weapon name is both the instance name given by CreatMissileMode and the key
                // used below to decide whether an existing model can be kept.
                string missileWeaponName = CfgDataCollection.GetPlaneMiscCfgData(true).GetWeaponId2Name(missileId);
                // Nothing is built unless both slot-0 pylons exist.
                if (LeftMissiles[0] != null && RightMissiles[0] != null)
                {
                    // A model whose name differs from the requested weapon is destroyed, and a
                    // matching one is kept. For example, if the left model is named "A", the right
                    // is named "B", and "A" is requested, only the right model is destroyed.
                    if (LeftMissileModes[0] != null && LeftMissileModes[0].name != missileWeaponName)
                    {
                        GameObject.Destroy(LeftMissileModes[0]);
                        LeftMissileModes[0] = null;
                    }
                    if (RightMissileModes[0] != null && RightMissileModes[0].name != missileWeaponName)
                    {
                        GameObject.Destroy(RightMissileModes[0]);
                        RightMissileModes[0] = null;
                    }

                    // If either slot is empty, both slots receive fresh instances of the same
                    // prefab.
                    if (LeftMissileModes[0] == null ||
                        RightMissileModes[0] == null)
                    {
                        // The prefab path depends on this unit's UnitId as well as the weapon
                        // name.
                        string missilePath = CfgDataCollection.GetPlaneMiscCfgData(true).GetMissilePrefabPathWithPlaneName(UnitId, missileWeaponName);
                        GameObject missilePrefab = Loader.MissilePrefabLoader(missilePath);
                        LeftMissileModes[0] = CreatMissileMode(missileWeaponName, missilePrefab);
                        RightMissileModes[0] = CreatMissileMode(missileWeaponName, missilePrefab);
                        // For AI planes, shadows are turned off only on the first Renderer found
                        // under each model.
                        if (isAI)
                        {
                            Renderer mainRenderer = LeftMissileModes[0].GetComponentInChildren<Renderer>();
                            if (mainRenderer != null)
                            {
                                mainRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                                mainRenderer.receiveShadows = false;
                            }

                            mainRenderer = RightMissileModes[0].GetComponentInChildren<Renderer>();
                            if (mainRenderer != null)
                            {
                                mainRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                                mainRenderer.receiveShadows = false;
                            }
                        }                                
                    }

                    // The left and right models are handed to the prefab keeper together with the
                    // missile id.
                    PrefabHierarchyKeeper.SetMissile(missileId, 
                        new GameObject[] { LeftMissileModes[0], RightMissileModes[0] });
                }
            }            
        }

        /// <summary>
        /// 换地空导弹皮
        /// </summary>
        /// <param name="missileGrId">地空导弹Id</param>
		/// <param name="planeId">飞机的Id</param>
        public void AssemblyMissileGr(int missileGrId, int planeId, bool isAI = false)
        {
            // This follows the same pattern as AssemblyMissile, but uses slot 1 and the
            // MissileGrId cache.
            if (MissileGrId != missileGrId || planeId != PlaneId)
            {
                MissileGrId = missileGrId;

                // A missileGrId of 0 or less skips building and leaves any existing ground-attack
                // models as they are, though the id is still cached.
                if (LeftMissiles[1] != null && RightMissiles[1] != null && missileGrId > 0)
                {

                    string missileWeaponName = CfgDataCollection.GetPlaneMiscCfgData(true).GetWeaponId2Name(missileGrId);
                    if (LeftMissileModes[1] != null && LeftMissileModes[1].name != missileWeaponName)
                    {
                        GameObject.Destroy(LeftMissileModes[1]);
                        LeftMissileModes[1] = null;
                    }
                    if (RightMissileModes[1] != null && RightMissileModes[1].name != missileWeaponName)
                    {
                        GameObject.Destroy(RightMissileModes[1]);
                        RightMissileModes[1] = null;
                    }

                    if (LeftMissileModes[1] == null ||
                        RightMissileModes[1] == null)
                    {
                        string missilePath = CfgDataCollection.GetPlaneMiscCfgData(true).GetMissilePrefabPathWithPlaneName(UnitId, missileWeaponName);
                        GameObject missilePrefab = Loader.MissilePrefabLoader(missilePath);
                        LeftMissileModes[1] = CreatMissileMode(missileWeaponName, missilePrefab);
                        RightMissileModes[1] = CreatMissileMode(missileWeaponName, missilePrefab);

                        if (isAI)
                        {
                            Renderer mainRenderer = LeftMissileModes[1].GetComponentInChildren<Renderer>();
                            if (mainRenderer != null)
                            {
                                mainRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                                mainRenderer.receiveShadows = false;
                            }

                            mainRenderer = RightMissileModes[1].GetComponentInChildren<Renderer>();
                            if (mainRenderer != null)
                            {
                                mainRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                                mainRenderer.receiveShadows = false;
                            }
                        }
                    }

                    PrefabHierarchyKeeper.SetMissile(missileGrId, 
                        new GameObject[] { LeftMissileModes[1], RightMissileModes[1] });
                }
            }           
        }

        /// <summary>
        /// Naming the instance after the weapon lets the name comparisons in the Assembly methods
        /// recognise it on later calls.
        /// </summary>
        private static GameObject CreatMissileMode(string missileName ,GameObject prefab)
        {
            GameObject missile = GameObject.Instantiate<GameObject>(prefab);
            missile.name = missileName;
            return missile;
        }

        protected override void OnValidate()
        {
            base.OnValidate();
            // Runs when the component is validated in the editor, and reassigns FlyAudioSource
            // from an AudioSource on the same GameObject, replacing any value set by hand.
            FlyAudioSource = this.GetComponent<AudioSource>();
        }

        protected void ShowWheel(bool shown)
        {
            // Planes without a wheel transform are skipped.
            if (Wheel != null)
            {
                Wheel.gameObject.SetActive(shown);
            }
        }

		/// <summary>
		/// 分离导弹
		/// </summary>
		public void DetachMissile() 
		{
            // DetachChildren unparents every missile model under each pylon so the models stay in
            // the scene on their own. Null pylon arrays and null entries are skipped.
            if(LeftMissiles != null)
            {
                foreach (Transform trans in LeftMissiles)
                {
                    if (trans != null)
                    {
                        trans.DetachChildren();
                    }
                }
            }

            if (RightMissiles != null)
            {
                foreach(Transform trans in RightMissiles)
                {
                    if (trans != null)
                    {
                        trans.DetachChildren();
                    }
                }
            }			
		}

        /// <summary>
        /// Remembers the last player-plane flag given to DisplayEngineFlame so that
        /// ClearPlaneEngineFlame and DisplayCurrentPlaneEngineFlame can reuse it.
        /// </summary>
        bool isCurrenPlayerPlane = false;
        protected List<GameObject> engineFlameObjList;
        public void ClearPlaneEngineFlame()
        {            
            // Hides the current flames, then drops the list so that the next display request
            // equips them again through AppearanceControl.
            DisplayEngineFlame(false, PlaneId, isCurrenPlayerPlane);
            engineFlameObjList = null;
        }

        public void DisplayCurrentPlaneEngineFlame(bool display)
        {
            // Uses the cached PlaneId and flag, so it only toggles flames already equipped or
            // equips them for PlaneId.
            DisplayEngineFlame(display, PlaneId, isCurrenPlayerPlane);
        }

        public void DisplayEngineFlame(bool display, int planeId, bool isCurrenPlayerPlane)
        {
            if(PrefabHierarchyKeeper != null && PrefabHierarchyKeeper.PlaneMaterialLoader != null)
            {
                // The renderer toggle runs on every call, before any flame handling.
                PrefabHierarchyKeeper.PlaneMaterialLoader.SetAIRenderer(display);
            }            

            this.isCurrenPlayerPlane = isCurrenPlayerPlane;
            // Flames are equipped only when displaying and no list exists. The planeId matters
            // only then: a later call with another id reuses the existing flames.
            if (display && engineFlameObjList == null)
            {
                engineFlameObjList = AppearanceControl.EquipEngineInBattlefield(planeId, Model);

                // Only the current player's plane marks its flame components with the owner flag.
                if (isCurrenPlayerPlane && engineFlameObjList != null)
                {
                    foreach(GameObject obj in engineFlameObjList)
                    {
                        IEngineFlame engineFlame = obj.GetComponent<IEngineFlame>();
                        if (engineFlame != null)
                        {
                            engineFlame.SetPlaneOwner(isCurrenPlayerPlane);
                        }
                    }
                }
            }

            // Every non-null flame object is then shown or hidden to match display.
            if (engineFlameObjList != null)
            {
                foreach(GameObject gameObject in engineFlameObjList)
                {
                    if (gameObject != null)
                    {
                        gameObject.SetActive(display);
                    }
                }                 
            }           
        }
    }
}
