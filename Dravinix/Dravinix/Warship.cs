/*
 * Runs one enemy warship as a group of child turret units. Awake collects the cannon and missile
 * battery components and subscribes to the "UnitDestroy" message. Init must then be called to
 * build one unit per configured battery, register the ship with the target-rect, radar and minimap
 * singletons, and start a half-second radar check. That check switches between a single ship
 * marker and per-turret markers according to the player's distance. When the last child unit is
 * destroyed, the ship broadcasts its own destruction, swaps to the destroyed material, sinks in
 * Update and finally destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class Warship : MonoBehaviour
    {
        /// <summary>
        /// Filled in Awake and read by InitCannonBattery, so Init depends on Awake having run
        /// first.
        /// </summary>
        private CannonBatteryControl[] cannonAiArr;
        private MissileBatteryControl[] missileAiArr;
        /// <summary>
        /// Holds the turret units built by Init. OnUnitDestroy removes entries, and the list
        /// becoming empty is what destroys the ship; SwitchDisplayRadar walks it to show or hide
        /// each turret's marker.
        /// </summary>
        private List<UnitManager> childrenUnitList = new List<UnitManager>();

        // 战舰代号
        private string warshipCode;

        public const string MSG_WarshipDestroy = "WarshipDestroy";

        /// <summary>
        /// Seconds between the last turret dying and the start of sinking.
        /// </summary>
        [SerializeField]
        private float sinkDelay=2;
        [SerializeField]
        private float sinkSpeed=3;
        /// <summary>
        /// Distance the hull sinks before removal; DelaySinking divides it by sinkSpeed to get the
        /// sinking time.
        /// </summary>
        [SerializeField]
        private float height=20;
        /// <summary>
        /// Set by DelaySinking; it drives Update's downward motion and stops DetectRadar from
        /// switching markers.
        /// </summary>
        bool sinking=false;
        float disappearTime=0;

        [SerializeField]
        GameObject waterWave;

        
        /// <summary>
        /// ShipRadar shows one marker for the whole ship, UnitRadar shows one per turret, and
        /// AllHide shows none.
        /// </summary>
        enum DisplayRadar
        {
            None,
            ShipRadar,
            UnitRadar,
            AllHide,
        }

        private string nickName;
        public string NickName
        {
            get
            {
                return nickName;
            }

            private set
            {
                nickName = value;
            }
        }

        /// <summary>
        /// Does nothing when the requested mode equals displayRadar. Otherwise it sets the ship
        /// rect and every live child's rect from TargetRectMgr; children without a rect are
        /// skipped.
        /// </summary>
        void SwitchDisplayRadar(DisplayRadar radarType)
        {
            if (radarType != displayRadar)
            {
                if (radarType == DisplayRadar.AllHide)
                {
                    shipTargetRect.SetVisiable(false);
                    foreach (UnitManager unit in childrenUnitList)
                    {
                        if (unit != null)
                        {
                            TargetRect tr = MonoSingleton<TargetRectMgr>.Inst.GetTargetRect(unit.HashCode);
                            if (tr != null)
                            {
                                tr.SetVisiable(false);
                            }
                        }
                    }
                }
                else
                {
                    // ShipRadar makes visiable true, which shows the ship rect and hides the
                    // turret rects; UnitRadar does the reverse.
                    bool visiable = radarType == DisplayRadar.ShipRadar;
                    shipTargetRect.SetVisiable(visiable);
                    foreach (UnitManager unit in childrenUnitList)
                    {
                        if (unit != null)
                        {
                            TargetRect tr = MonoSingleton<TargetRectMgr>.Inst.GetTargetRect(unit.HashCode);
                            if (tr != null)
                            {
                                tr.SetVisiable(!visiable);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 探测玩家，然后显示出不同类型的雷达
        /// </summary>
        //小于该距离时，显示炮台雷达
        readonly float switchRadarDisSqr = 1.6e+07f;
        /// <summary>
        /// Called every 0.5 s through InvokeRepeating from Init, so this is where the marker mode
        /// is chosen.
        /// </summary>
        void DetectRadar()
        {
            // In the naval lab mode, markers stay hidden until the enemy NPCs have been created.
            if (BattleContext.GameMode == GameMode.LABS_NAVAL_BATTLE && !NavalBattleController.IsCreatedEnemyNPC)
            {
                SwitchDisplayRadar(DisplayRadar.AllHide);
                return;
            }

            if (MonoSingleton<BattleManager>.Inst.IsInMovie)
            {
                SwitchDisplayRadar(DisplayRadar.AllHide);
                return;
            }

            if (!sinking && BattleContext.Player != null)
            {
                // Compares squared distances to avoid a square root. 1.6e7 is 4000 squared, so a
                // player 5000 units away gets the ship marker and one 3000 units away gets the
                // turret markers.
                var delta = Vector3.SqrMagnitude(BattleContext.Player.transform.position - this.transform.position);
                if (delta > switchRadarDisSqr)
                {
                    SwitchDisplayRadar(DisplayRadar.ShipRadar);
                }
                else
                {
                    SwitchDisplayRadar(DisplayRadar.UnitRadar);
                }

            }
        }


        /// <summary>
        /// GetComponentsInChildren also finds batteries on child objects, so each turret must sit
        /// under this ship.
        /// </summary>
        void Awake()
        {
            cannonAiArr = this.GetComponentsInChildren<CannonBatteryControl>();
            missileAiArr = this.GetComponentsInChildren<MissileBatteryControl>();

            Messenger<UnitManager>.AddListener("UnitDestroy", OnUnitDestroy);
        }

        void OnDestroy()
        {
            // Unsubscribing here stops the messenger from calling OnUnitDestroy on a ship that has
            // been destroyed.
            Messenger<UnitManager>.RemoveListener("UnitDestroy", OnUnitDestroy);
        }

        void Update()
        {
            if (sinking)
            {
                // Moves the hull down by sinkSpeed units per second of frame time.
                transform.Translate(  
              -Vector3.up * sinkSpeed  * Time.deltaTime);
                if(Time.realtimeSinceStartup > disappearTime)
                {
                    // Clearing sinking afterwards stops the translation for the rest of the frame
                    // in which the destroy is pending.
                    GameObject.Destroy(gameObject);
                    sinking = false;
                }
            }
        }


        private bool isAlive;
        public bool IsAlive
        {
            get
            {
                return isAlive;
            }

            private set
            {
                isAlive = value;
            }
        }

        private DisplayRadar displayRadar;
        /// <summary>
        /// Builds the turret units and registers the ship; expects Awake to have filled the battery
        /// arrays. NickName is looked up from the warship code and copied into every turret's unit
        /// data.
        /// </summary>
        public void Init(string warshipCode, int cannonLev, int missileLev)
        {
            this.warshipCode = warshipCode;
            childTargetRectList.Clear();

            NickName = LanguageManager.GetValue(warshipCode);

            InitCannonBattery(cannonLev);
            InitMissileBattery(missileLev);
            // Stays true until OnUnitDestroy removes the last turret.
            this.IsAlive = true;
            shipTargetRect = MonoSingleton<TargetRectMgr>.Inst.RegisterShip(this);
            MonoSingleton<Radar>.Inst.RegisterShip(this);
            // After these registrations, Init starts DetectRadar immediately and repeats it every
            // 0.5 s.
            MonoSingleton<MiniMapManager>.Inst.RegisterShip(this);
            //触发器:探测玩家，显示相应类型的雷达
            InvokeRepeating("DetectRadar", 0, 0.5f);
        }

        //target blip UI
        ShipTargetRect shipTargetRect;

        List<TargetRect> childTargetRectList = new List<TargetRect>();
        // 初始化 炮台
        void InitCannonBattery(int grade)
        {
            // The configured amount caps how many batteries become live units. For example, with
            // an amount of 2 and three batteries found, the first two in component order are built
            // and the third is deactivated.
            int cannonAmount = CfgDataCollection.GetLabWeaponAttrCfgData().GetCannonAmount(warshipCode);
            int index = 0;
            if (cannonAiArr != null)
            {
                foreach (CannonBatteryControl ai in cannonAiArr)
                {
                    if (index < cannonAmount)
                    {
                        Camp campID = Camp.Red;
                        this.gameObject.name += "_" + gameObject.GetInstanceID();
                        UnitProperty up;
                        CannonProperty cp;
                        PropertyCfg.ConfigWarshipCannonBattery(grade, out up, out cp);

                        // Each turret gets a fresh hash code from HashCodeMgr and starts with HP
                        // equal to the configured UnitProperty HP.
                        Dictionary<byte, object> unitData = new Dictionary<byte, object>
                        {
                            {207, HashCodeMgr.GetHashCode()}, //hashCode
                            {102, grade},
                            {110, (byte)1},
                            {119, UnitType.CannonBattery },
                            {37, campID },
                            {134, up},
                            {135, cp },
                            {105, up.HP.ToFloat()},
                            {7, this.NickName },
                        };
                        CannonBatteryHierarchyKeeper keeper = ai.GetComponent<CannonBatteryHierarchyKeeper>();
                        // The unit is built before it is added to the list, so only built turrets
                        // count toward destroying the ship.
                        keeper.UnitManager.BuildUnit(unitData);
                        childrenUnitList.Add(keeper.UnitManager);

                    }
                    else
                    {
                        // Surplus batteries are disabled rather than destroyed, so they produce no
                        // unit and are never tracked.
                        ai.gameObject.SetActive(false);
                    }
                    index += 1;
                }
            }
        }
        // 初始化 导弹台
        void InitMissileBattery(int grade)
        {
            // Follows the same cap-and-deactivate scheme as the cannons, with the missile amount
            // and missile properties.
            int missileAmount = CfgDataCollection.GetLabWeaponAttrCfgData().GetMissileAmount(warshipCode);
            int index = 0;
            if (missileAiArr != null)
            {
                foreach (MissileBatteryControl ai in missileAiArr)
                {
                    if (index < missileAmount)
                    {
                        Camp campID = Camp.Red;
                        this.gameObject.name += "_" + gameObject.GetInstanceID();
                        UnitProperty up;
                        MissileProperty mp;
                        PropertyCfg.ConfigWarshipMissileBattery(grade, out up, out mp,
                            CfgDataCollection.GetMissileColliderSizeCfgData(), CfgDataCollection.GetPlaneCommonAttrCfgData(), CfgDataCollection.GetWeaponAttrCfgData(),BattleContext.GameMode);
                        Dictionary<byte, object> unitData = new Dictionary<byte, object>
                        {
                            {207, HashCodeMgr.GetHashCode()}, //hashCode
                            {102, grade},
                            {110, (byte)1},
                            {119, UnitType.MissileBattery },
                            {37, campID },
                            {134, up},
                            {136, mp },
                            {105, up.HP.ToFloat()},
                            {7, this.NickName },
                        };
                        MissileBatteryHierarchyKeeper keeper = ai.GetComponent<MissileBatteryHierarchyKeeper>();
                        keeper.UnitManager.BuildUnit(unitData);
                        childrenUnitList.Add(keeper.UnitManager);
                    }
                    else
                    {
                        ai.gameObject.SetActive(false);
                    }
                    index += 1;
                }
            }
        }

        void OnUnitDestroy(UnitManager unitManager)
        {
            // Remove returns false for units this ship does not own, so messages about other
            // ships' units are ignored. The destruction sequence runs only when the removal
            // empties the list, so a ship that built no turrets never reaches it.
            if (childrenUnitList.Remove(unitManager) && childrenUnitList.Count == 0)
            {
                Messenger<Warship, UnitManager>.Broadcast(MSG_WarshipDestroy, this, unitManager);
                Messenger<Transform>.Broadcast("RemoveWarshipFromGroup", this.transform);

                // Sinking starts sinkDelay seconds later, while the material swap, sound and
                // explosion happen at once.
                Invoke("DelaySinking", sinkDelay);
                ChangeToDestroyMaterial();

                UnitsAudioHelper.PlayClip("PlayerPlane_exp", this.transform.position);
                MonoSingleton<ExplosionManager>.Inst.BoatExplosion(this.transform.position, this.transform.rotation);

                IsAlive = false;
            }
        }
        /// <summary>
        /// With height 20 and sinkSpeed 3, the ship is removed about 6.67 s after sinking starts,
        /// having dropped roughly 20 units.
        /// </summary>
        private void DelaySinking()
        {
            sinking = true;
            disappearTime = Time.realtimeSinceStartup + height / sinkSpeed;
        }

        public Material DestroyMat;
        /// <summary>
        /// Hides the water wave, if one is assigned, and gives every renderer in the hierarchy
        /// DestroyMat.
        /// </summary>
        void ChangeToDestroyMaterial()
        {
            if (waterWave != null)
            {
                waterWave.SetActive(false);
            }
            var renderers = this.gameObject.GetComponentsInChildren<Renderer>();
            for (var i = 0; i < renderers.Length; i++)
            {
                renderers[i].material = DestroyMat;
            }
        }
    }
}
