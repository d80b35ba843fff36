/*
 * Kills the owning fighter when it touches water, terrain or a virtual trigger, tunnels through
 * terrain or water between frames, or drops below the map's minimum height; on the flag layer, it
 * runs the flag return, capture and capture-complete rules instead. Collision and trigger
 * callbacks both route into CollisionCheck, and Update adds the per-frame linecast and height
 * checks. Each lethal path ends in ApplyDamage, which sends one damage event through
 * Game.CloudContainer. When online, ApplyDamage also kills the unit locally and caches the event.
 */
using Photon;
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    public class FighterOnTrigger : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Lowest allowed height for the current terrain, read once in Start; Update calls
        /// ApplyDamage whenever the fighter is below it.
        /// </summary>
        private float _minY;
        private UnitManager _unitManager;
        /// <summary>
        /// Position from the previous Update; Vector3.zero is the sentinel for "nothing recorded
        /// yet".
        /// </summary>
        private Vector3 _lastPosition = Vector3.zero;

        public bool AntiPenetration = true; // 开启射线检测的反穿模机制

        /// <summary>
        /// One dictionary reused by every ApplyDamage call: keys are overwritten in place, and the
        /// same instance goes to CloudContainer and to the event cache.
        /// </summary>
        private Dictionary<byte, object> _applyDamageParameters = new Dictionary<byte, object>();

        /// <summary>
        /// Incremented before each send, so the first damage event carries 1; the event is cached
        /// under this number.
        /// </summary>
        private int _uniqIndex = 0;

        private void Start()
        {
            // GetComponentInParent also checks this object; if nothing is found, _unitManager
            // stays null and every handler below does nothing.
            _unitManager = GetComponentInParent<UnitManager>();
            TerrainName tn = MonoSingletonAC<GameRoomMgr>.Inst.TerrainName;
            var cfg = CfgDataCollection.GetTerrainBoundaryCfgData(true);
            _minY = cfg.GetMinHeight(tn);
        }

        private void OnCollisionEnter(Collision other)
        {
            // Only units whose IsMirror is false react to contacts.
            if (_unitManager != null && !_unitManager.IsMirror)
            {
                GameObject go = other.gameObject;
                CollisionCheck(go);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (_unitManager != null && !_unitManager.IsMirror)
            {
                GameObject go = other.gameObject;
                CollisionCheck(go);
            }
        }

        private void CollisionCheck(GameObject go)
        {
            if (_unitManager != null)
            {
                int layer = go.layer;
                // Water, terrain and virtual-trigger contacts all count as lethal and send the
                // same damage event.
                if (layer == LayerMgr.Layer_Water || layer == LayerMgr.Layer_Terrain)
                {
                    ApplyDamage();
                }
                else if (layer == LayerMgr.Layer_VirtualTrigger)
                {
                    ApplyDamage();
                }
                else if (layer == LayerMgr.Layer_Flag)
                {
                    FlagHierarchyKeeper flagKeeper = go.GetComponent<FlagHierarchyKeeper>();
                    if (flagKeeper != null)
                    {
                        // Only Idle and AtTheBase flags are handled; touching a flag in any other
                        // status, such as Moving, does nothing.
                        switch (flagKeeper.BattleFlag.flagStatus)
                        {
                            case BattleFlagStatus.Idle:
                                // Touching an idle flag of your own camp returns it; an idle enemy
                                // flag is picked up.
                                if (flagKeeper.BattleFlag.camp == _unitManager.Camp)
                                {
                                    Dictionary<byte, object> eventData = new Dictionary<byte, object>
                                    {
                                        { (byte)ParameterCode.HashCode, _unitManager.HashCode },
                                        { (byte)ParameterCode.Position, _unitManager.Keeper.Model.position }
                                    };
                                    Game.CloudContainer.ReturnFlag(eventData);

                                    // The local flag state changes right after the event is sent,
                                    // so a second contact sees the new status instead of sending
                                    // the same event again.
                                    flagKeeper.BattleFlag.flagStatus = BattleFlagStatus.AtTheBase;
                                    flagKeeper.BattleFlag.hashCode = 0;
                                }
                                else
                                {
                                    Dictionary<byte, object> eventData = new Dictionary<byte, object>
                                    {
                                        { (byte)ParameterCode.HashCode, _unitManager.HashCode },
                                        { (byte)ParameterCode.Position, _unitManager.Keeper.Model.position }
                                    };
                                    Game.CloudContainer.CaptureFlag(eventData);

                                    flagKeeper.BattleFlag.flagStatus = BattleFlagStatus.Moving;
                                    flagKeeper.BattleFlag.hashCode = _unitManager.HashCode;
                                }
                                break;
                            case BattleFlagStatus.AtTheBase:
                                // An enemy flag at its base is picked up; at your own base, a unit
                                // with CaptureFlag set reports completion once and then clears the
                                // flag.
                                if (flagKeeper.BattleFlag.camp != _unitManager.Camp)
                                {
                                    Dictionary<byte, object> eventData = new Dictionary<byte, object>
                                    {
                                        { (byte)ParameterCode.HashCode, _unitManager.HashCode },
                                        { (byte)ParameterCode.Position, _unitManager.Keeper.Model.position }
                                    };
                                    Game.CloudContainer.CaptureFlag(eventData);

                                    flagKeeper.BattleFlag.flagStatus = BattleFlagStatus.Moving;
                                    flagKeeper.BattleFlag.hashCode = _unitManager.HashCode;
                                }
                                else
                                {
                                    if (_unitManager.CaptureFlag)
                                    {
                                        Dictionary<byte, object> eventData = new Dictionary<byte, object>
                                        {
                                            { (byte)ParameterCode.HashCode, _unitManager.HashCode },
                                            { (byte)ParameterCode.Position, _unitManager.Keeper.Model.position }
                                        };
                                        Game.CloudContainer.CompletedCaptureFlag(eventData);
                                        _unitManager.CaptureFlag = false;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 射线检测
        /// </summary>
        /// <returns>检测到和障碍物发生碰撞</returns>
        private bool RaycastCheck()
        {
            // After an enable, the first call only records the position and reports no hit; a
            // fighter standing exactly at the origin is also treated as having no record.
            if (_lastPosition != Vector3.zero)
            {
                // Catches terrain or water crossed between two frames that the collision callbacks
                // can miss at high speed, e.g. a move from y=3 to y=-2 across ground at y=0 within
                // one frame.
                bool hit = Physics.Linecast(_lastPosition, transform.position, LayerMgr.LayerMask_Terrain | LayerMgr.LayerMask_Water);
                // The position is stored whether or not there was a hit, so the next check starts
                // from here.
                _lastPosition = transform.position;
                return hit;
            }
            else
            {
                _lastPosition = transform.position;
                return false;
            }
        }

        private void OnDisable()
        {
            // Resetting the sentinel keeps the first Update after a re-enable from linecasting
            // from the old position.
            _lastPosition = Vector3.zero;
        }

        private void Update()
        {
            if (!BattleManager.Exist())
            {
                return;
            }
            if (_unitManager != null && !_unitManager.IsMirror)
            {
                if (AntiPenetration && RaycastCheck())
                {
                    ApplyDamage();
                    // Returning here means a frame that both tunnels and ends below _minY sends
                    // only one damage event.
                    return;
                }
                Vector3 pos = transform.position;
                if (pos.y < _minY)
                {
                    ApplyDamage();
                }
            }
        }

        public void ApplyDamage()
        {
            if (_unitManager != null && !_unitManager.IsMirror)
            {
                _applyDamageParameters[(byte)ParameterCode.HashCode] = _unitManager.HashCode;
                _applyDamageParameters[(byte)ParameterCode.HitType] = (byte)HitType.MeleeAttackAura;
                // float.MaxValue exceeds any finite HP, so the event is lethal.
                _applyDamageParameters[(byte)ParameterCode.Damage] = float.MaxValue;
                _applyDamageParameters[(byte)ParameterCode.AttackType] = 0;
                _applyDamageParameters[(byte)ParameterCode.SendTime] = Time.realtimeSinceStartup;
                _applyDamageParameters[(byte)ParameterCode.ServerTimestamp] = PhotonNetwork.ServerTimestamp;

                // DieCount is added only online, and only when BattlefieldMgr knows this unit's
                // hash code.
                if (!PhotonNetwork.offlineMode)
                {
                    Unit unit = MonoSingleton<BattlefieldMgr>.Inst.GetUnit(_unitManager.HashCode);
                    if (unit != null)
                    {
                        _applyDamageParameters[(byte)ParameterCode.DieCount] = unit.DieCount;
                    }
                }
                _applyDamageParameters[(byte)ParameterCode.Position] = _unitManager.Keeper.Model.position;
                _applyDamageParameters[(byte)ParameterCode.Rotation] = _unitManager.Keeper.Model.eulerAngles;
                _uniqIndex++;
                _applyDamageParameters[(byte)ParameterCode.UniqIndex] = _uniqIndex;
                _applyDamageParameters[(byte)ParameterCode.Important] = true;

                Game.CloudContainer.ApplyDamage(_applyDamageParameters);
                // Online, the death is also applied locally (HP zero, one life spent,
                // DestroyUnit), and the event is cached under _uniqIndex.
                if (!PhotonNetwork.offlineMode)
                {
                    _unitManager.Action.LastAttackHashCode = 0;
                    _unitManager.Action.HP = 0;
                    _unitManager.Action.LifeCount--;
                    _unitManager.DestroyUnit(null);

                    MonoSingletonAC<CachedEventMgr>.Inst.Cache(Photon.EventCode.ApplyDamage,
                        _uniqIndex, _applyDamageParameters);
                }
            }
        }
    }
}
