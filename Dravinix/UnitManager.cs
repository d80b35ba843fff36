using System;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

/// <summary>
/// The battle unit on a game object: its identity (hash code, camp, type, name) and the links to
/// its action and hierarchy keeper. BuildUnit fills it from the unit's parameter dictionary.
/// </summary>
public class UnitManager : MonoBehaviour
{
    public UnitActionBase unitAction;
    public UnitHierarchyKeeper Keeper;
    public MissileTarget targetManager;

    public int HashCode { get; private set; }
    public Camp Camp { get; private set; }
    public Dravinix.UnitType UnitType { get; private set; }
    public UnitManType UnitManType { get; private set; }
    public string NickName { get; private set; }
    public int UnitFlag { get; private set; }
    public bool CaptureFlag { get; set; }

    public UnitActionBase Action
    {
        get { return unitAction; }
    }

    public bool IsAlive
    {
        get { return unitAction != null && unitAction.IsAlive; }
    }

    /// <summary>
    /// The local player's own unit.
    /// </summary>
    public bool IsMyself
    {
        get { return HashCodeMgr.IsPlayer(HashCode); }
    }

    public bool IsCurrentPlayer
    {
        get { return BattleContext.IsCurrentPlayer(HashCode); }
    }

    /// <summary>
    /// A unit with no player behind it, simulated by the master client.
    /// </summary>
    public bool IsVirtual
    {
        get { return UnitManType == UnitManType.Npc; }
    }

    /// <summary>
    /// Online, a unit that another client simulates and this one only mirrors.
    /// </summary>
    public bool IsMirror
    {
        get
        {
            if (!BattleContext.IsOnlineMode)
                return false;
            return IsVirtual ? !BattleContext.IsMasterClient : !IsMyself;
        }
    }

    /// <summary>
    /// The player's plane while its speed-up is on; any other plane while it flies above its
    /// normal speed.
    /// </summary>
    public bool IsSpeedUp()
    {
        var player = unitAction as PlayerPlaneAction;
        if (player != null)
            return player.InSpeedUp;
        var plane = unitAction as PlaneActionBase;
        return plane != null && plane.GetSpeed() > (float)plane.PlaneProperty.NormalSpeed;
    }

    private void Awake()
    {
        if (unitAction == null)
            unitAction = GetComponent<UnitActionBase>();
        if (Keeper == null)
            Keeper = GetComponent<UnitHierarchyKeeper>();
    }

    /// <summary>
    /// Reads the unit's identity, hands the parameters to the action and the keeper, places the
    /// unit and registers it with the battle.
    /// </summary>
    public void BuildUnit(Dictionary<byte, object> parameters)
    {
        Awake();
        HashCode = Convert.ToInt32(parameters[(byte)HashCodeMgr.NetEventParam.Index.HashCode]);
        UnitType = (Dravinix.UnitType)Convert.ToByte(parameters[(byte)HashCodeMgr.NetEventParam.Index.UnitType]);
        Camp = (Camp)Convert.ToByte(parameters[(byte)HashCodeMgr.NetEventParam.Index.CampId]);
        object value;
        if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.ControlType, out value))
            UnitManType = (UnitManType)Convert.ToByte(value);
        if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.UnitName, out value))
            NickName = value as string;
        if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.UnitFlag, out value))
            UnitFlag = Convert.ToInt32(value);

        if (Keeper != null)
        {
            if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.Position, out value))
                Keeper.Root.position = (Vector3)value;
            if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.EulerAngles, out value))
                Keeper.Root.eulerAngles = (Vector3)value;
        }

        unitAction.InitUnitAction(this, parameters);
        if (Keeper != null)
            Keeper.BuildUnit(parameters, false);
        unitAction.BuildUnit(parameters, false);

        var control = GetComponent<AIControl>();
        if (control != null)
            control.InitOnBuild();

        BattleContext.AddUnit(this);
        Messenger<UnitManager>.Broadcast("UnitInit", this);
    }

    /// <summary>
    /// Kills the unit: one with no life left leaves the battle's units first, as the listeners of
    /// its destruction count what is left; the action reports the result and the keeper removes
    /// or hides the model.
    /// </summary>
    public void DestroyUnit(Dictionary<byte, object> parameters)
    {
        var control = GetComponent<AIControl>();
        if (control != null)
            control.ClearOnDestroy();
        if (unitAction.LifeCount <= 0)
            BattleContext.RemoveUnit(this);
        unitAction.DestroyUnit();
        if (Keeper != null)
            Keeper.DestroyUnit();
    }

    /// <summary>
    /// Removes a unit that the mission script takes away, without counting it as a kill.
    /// </summary>
    public void DestroyByMission()
    {
        Messenger<UnitManager>.Broadcast("AIDestroyByMission", this);
        BattleContext.RemoveUnit(this);
        Destroy(Keeper != null ? Keeper.RootObj : gameObject);
    }

    /// <summary>
    /// Damage from the scene (crashes, triggers) that no unit dealt.
    /// </summary>
    public void ApplyDamage(string attackerName, float damage, DamageSource damageSource = DamageSource.Unknown)
    {
        if (!IsAlive)
            return;
        float damageReduce;
        unitAction.ApplyDamage(0, damage, (Dravinix.DamageSource)damageSource, out damageReduce);
        if (!IsAlive)
        {
            unitAction.LifeCount--;
            DestroyUnit(null);
        }
    }

    public float GetSpeed()
    {
        var planeAction = unitAction as PlaneActionBase;
        return planeAction != null ? planeAction.GetSpeed() : 0f;
    }

    public float GetHpRate()
    {
        return unitAction.GetHpProgress();
    }
}
